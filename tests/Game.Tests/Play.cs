/*
 * A test's game session: a fresh save folder, the player's own host started on it, typed commands,
 * the screen, and the exceptions the game logged on the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public sealed class Play : IDisposable
	{
		public readonly string Folder;
		public readonly List<string> Exceptions = new List<string>();

		public Play(string folder = null)
		{
			Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Console.SetError(TextWriter.Null);
			Application.logMessageReceived += OnLog;
			Player.Host.Start(Folder);
		}

		void OnLog(string text, string stack, LogType type)
		{
			if (type == LogType.Exception) Exceptions.Add(text + "\n" + stack);
		}

		/// <summary>Runs typed commands as the player reads them and returns what they print.</summary>
		public string Do(params string[] lines)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string line in lines) sb.Append(Player.Host.Run(line));
			return sb.ToString();
		}

		public string Show(string under = null) { return Player.Host.Show(under); }

		/// <summary>Plays as a guest into the main scene.</summary>
		public Play Guest()
		{
			Do("click Login youke", "wait 3");
			Assert.Equal("main", Engine.sceneName);
			return this;
		}

		/// <summary>The feed's lines as the screen shows them.</summary>
		public string Feed() { return Show("信息滚动框"); }

		/// <summary>Enters chapter 1 and fights the first NPC of its first room.</summary>
		public void FightFirstNpc()
		{
			Do("click 江湖 openUI", "click 江湖 enter", "wait 1", "click 房间/npc1 OnClick", "wait 0.5", "click NPC信息 fight", "wait 0.1");
			Assert.NotNull(Engine.Find("战斗界面", false));
		}

		public static bool Active(string path) { return Engine.Find(path, true).activeSelf; }
		public static int Int(string key) { return PlayerPrefs.GetInt(key); }
		public static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }

		public void Dispose()
		{
			Player.Host.Stop();
			Application.logMessageReceived -= OnLog;
		}
	}
}
