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
		}
		Engine.Reset();
		if (fresh && Directory.Exists(Data))
		{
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
