using System;
using System.IO;
using KiiCorp.Cloud.Storage;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh device for each test: its own save folder (GAME_DATA_DIR), fresh plug-in services, and the game
/// launched as the host launches it. Steps go through the host's commands; no script may throw.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Debug.Quiet = true;
		Debug.Exceptions.Clear();
		Facebook.ResetForTest();
		Kii.ResetForTest();
		PlayGamesPlatform.ResetForTest();
		Everyplay.ResetForTest();
		RateMe.ResetForTest();
		Scene.Load();
	}

	/// <summary>The game closed and launched again on the same device.</summary>
	protected static void Restart() { Scene.Load(); }

	protected static void Tap(string path) { Assert.Equal("", Commands.Tap(path)); }

	protected static void Wait(float seconds) { Commands.Wait(seconds); }

	protected static GameObject Find(string path)
	{
		GameObject go = Commands.Find(path);
		Assert.True(go != null, "no object " + path);
		return go;
	}

	protected static bool Shown(string path) { return Find(path).activeInHierarchy; }

	protected static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	protected static GameManager Game { get { return GameManager.Instance; } }

	protected static DataManager Data { get { return DataManager.Instance; } }

	/// <summary>From the lobby into a run: the boost panel, its start, and the tutorial's five pages on a first game.</summary>
	protected static void StartRun()
	{
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		Wait(0.5f);
		if (Shown("Tutorial Panel"))
			for (int page = 0; page < 5; page++) Tap("Tutorial Panel/next");
		Wait(1f);
		Assert.True(Game.bGameStart, "the run did not start");
	}

	public void Dispose()
	{
		Assert.Empty(Debug.Exceptions);
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
