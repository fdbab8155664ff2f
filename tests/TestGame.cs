using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>The game as the player starts it, on a fresh data folder, with the server stand-in on a free port.</summary>
	public sealed class TestGame : IDisposable
	{
		public readonly Host Host;
		public readonly string DataFolder;

		/// <summary>The game's static fields as a new process has them: a real run starts with them, so each test does.</summary>
		static readonly Dictionary<FieldInfo, object> fresh = typeof(MainManager).Assembly.GetTypes()
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

		public TestGame(string dataFolder = null, Action<Options> configure = null)
		{
			foreach (var field in fresh) field.Key.SetValue(null, field.Value);
			DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			var options = new Options { DataFolder = DataFolder };
			configure?.Invoke(options);
			Host = new Host(options);
		}

		/// <summary>Boots, taps the title's start button and lets the stage select open; returns the screen.</summary>
		public string OpenStageSelect(Action beforeStart = null)
		{
			Run("wait 3");
			beforeStart?.Invoke();
			return Run("tap Start Button", "wait 4", "show");
		}

		/// <summary>The game scene's board.</summary>
		public static CellManager Board() { return ((Cell)Scenes.BoardCell(0, 0)).GetComponentInParent<CellManager>(); }

		/// <summary>The database as saved (read apart from the game's cached tables).</summary>
		public static MainDatabaseController Database { get { return Host.Find("MainDatabaseController").GetComponent<MainDatabaseController>(); } }

		/// <summary>Gives the blocks of the cells ("x,y") a colour.</summary>
		public static void Paint(CellManager board, Block.Type colour, params string[] cells)
		{
			foreach (var xy in cells.Select(c => c.Split(',').Select(int.Parse).ToArray()))
				board.Map[xy[1], xy[0]].BlockInitialize((int)colour, 1, Block.Special.None);
		}

		/// <summary>Paints the bottom row's first three blocks red and traces them (a move worth 60 points).</summary>
		public void PlayAMove(CellManager board)
		{
			Paint(board, Block.Type.Red, "0,6", "1,6", "2,6");
			Run("trace 0,6 1,6 2,6", "wait 3");
		}

		/// <summary>The user as saved.</summary>
		public static UserDto SavedUser() { return new UserDao(Database).Load()[0]; }

		/// <summary>How many requests to the server's path ("user/register") hold the text.</summary>
		public int Requests(string path, string text = "")
		{
			return Host.Server.Log.Count(l => l.Contains("/rest/" + path + " ") && l.Contains(text));
		}

		/// <summary>Writes a stage's result as the game's clear does.</summary>
		public static void Clear(int stageId, int stars)
		{
			var stage = MainDatabaseController.Stage.LoadStageFromStageId(stageId);
			stage.table.ClearCount = 1;
			stage.table.StarCount = stars;
			MainDatabaseController.Stage.Update(stage);
		}

		/// <summary>Adds the master row of a stage past the shipped ones (they end at 16).</summary>
		public static void AddStage(int stageId)
		{
			Database.Execute("insert into mst_stage (id, world, no) values (?, ?, ?)", stageId, (stageId - 1) / 15 + 1, stageId);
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
