using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does, with its own data folder: each test starts it anew, fresh or on
/// the saved data of the run before.
/// </summary>
static class Game
{
	static readonly string Data = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));

	static Game()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Data);
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	public static void Start(bool fresh)
	{
		if (CSharpRoot.Instance != null)
		{
			// One process runs many games: the screens' controllers are let go as a new process would.
			UIManager.CloseAllUI();
			Host.Quit();
			// So is the fight mode: one set by a test without its fight scene (no Init) would make
			// the next SetCarbon/SetLabelFightInfotmation fail in its OnDestroy.
			typeof(FightManager).GetField("mFightMode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(FightManager.GetInstance(), null);
		}
		Engine.Reset();
		if (fresh && Directory.Exists(Data))
		{
			// The last run's unsaved writes die with it, as with a new process: left queued, they
			// would reopen the deleted database empty, fail there and keep it locked.
			typeof(DBUserInfoManager).GetField("mLocalDBInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			Directory.Delete(Data, true);
			Engine.Reset();
		}
		Host.Boot();
	}

	/// <summary>
	/// A new player's first login: on to the main city.
	/// </summary>
	public static void StartInMainCity()
	{
		Start(true);
		Do("tap UI Root/Camera/loginui/StartBtn");
		Do("wait 6");
	}

	public static void Do(string command)
	{
		Host.Command(command, TextWriter.Null);
	}

	public static string Screen()
	{
		StringWriter output = new StringWriter();
		Host.Command("screen", output);
		return output.ToString();
	}
}
