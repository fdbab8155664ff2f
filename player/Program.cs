// The start program: boots the game on a data folder and runs the commands read from standard input, one a line.
// Options: --data DIR (data folder, default ./run), --country CC (device country, default JP),
// --server URL (the game's server; default: a server stand-in started here on a free loopback port),
// --db-version N (the shipped database's version, default 11), --apps A,B (other apps installed on the device),
// --seed N (fixes the seed of the random numbers for a repeatable run; default: from the clock).
using System;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var options = new Options();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--data": options.DataFolder = args[i + 1]; break;
					case "--country": options.Country = args[i + 1]; break;
					case "--server": options.Server = args[i + 1]; break;
					case "--db-version": options.DatabaseVersion = int.Parse(args[i + 1]); break;
					case "--apps": options.Apps = args[i + 1].Split(','); break;
					case "--seed": options.Seed = int.Parse(args[i + 1]); break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			UnityEngine.Debug.Out = Environment.GetEnvironmentVariable("PLAYER_LOG") == "1" ? Console.Error : null;
			using (var host = new Host(options))
			{
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				{
					try { Console.Write(host.Run(line)); }
					catch (ArgumentException e) { Console.WriteLine(e.Message); }
				}
			}
			return 0;
		}
	}
}
