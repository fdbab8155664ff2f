// Stands in for the game's server, as a program: GameServer [PORT [LOGFILE]].
// PORT 0 or none takes a free port; the log goes to LOGFILE (appended) or to stdout. Runs until Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServer {

	public static class Program {

		public static void Main(string[] args) {
			var server = new Server();
			if (args.Length > 1) {
				server.Output = new StreamWriter(args[1], true);
			} else {
				server.Output = Console.Out;
			}

			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => {
				e.Cancel = true;
				quit.Set();
			};

			var port = server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
			Console.WriteLine("listening http://127.0.0.1:" + port + "/");
			quit.WaitOne();

			server.Stop();
			server.Output.Flush();
		}
	}
}
