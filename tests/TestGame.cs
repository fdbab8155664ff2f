using System;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>The game as the player starts it, on a fresh data folder, with the server stand-in on a free port.</summary>
	public sealed class TestGame : IDisposable
	{
		public readonly Host Host;
		public readonly string DataFolder;

		public TestGame(string dataFolder = null, Action<Options> configure = null)
		{
			DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			var options = new Options { DataFolder = DataFolder };
			configure?.Invoke(options);
			Host = new Host(options);
		}

		/// <summary>Runs commands, one a line; returns what they print.</summary>
		public string Run(params string[] lines)
		{
			string output = "";
			foreach (var line in lines) output += Host.Run(line);
			return output;
		}

		public void Dispose()
		{
			Host.Dispose();
		}
	}
}
