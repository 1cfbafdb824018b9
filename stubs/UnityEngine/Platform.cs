// Stand-in for Unity's platform classes: Time (1/60 s a frame, scaled), Screen (480x800), Input (set
// from outside for the frames a command covers), Application, Debug, PlayerPrefs (a file under
// persistentDataPath), Resources. Not Unity's code; written from the callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout;
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, Z }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
		}

		public Vector2 position { get; private set; }
		public Vector2 deltaPosition { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	/// <summary>Input as the host sets it for the next frame: touches and keys; keys pressed last one frame.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

		/// <summary>No virtual buttons here: the game is played by touch.</summary>
		public static bool GetButtonDown(string buttonName) { return false; }

		/// <summary>Touches for the frames to come, until set again (none: no finger on the screen).</summary>
		public static void SetTouches(params Touch[] current) { touches = current; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key);
			else if (held.Remove(key)) released.Add(key);
		}

		internal static void EndFrame()
		{
			released.Clear();
		}

		internal static void Reset()
		{
			touches = new Touch[0];
			held.Clear();
			released.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public enum SystemLanguage { English, Korean, Japanese }

	public static class Application
	{
		public static bool runInBackground;
		public static int targetFrameRate;

		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		/// <summary>The folder named by GAME_DATA_DIR, else one under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shootingRpg");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { Engine.LoadedLevels.Add(name); }

		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>Exceptions thrown by scripts during frames and messages, for the tests to read.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Set to keep Debug.Log quiet (the tests do); GAME_LOG=0 does it for the host.</summary>
		public static bool Quiet = Environment.GetEnvironmentVariable("GAME_LOG") == "0";

		public static void Log(object message)
		{
			if (!Quiet) Console.Error.WriteLine(message);
		}

		public static void LogError(object message) { Log("Error: " + message); }

		public static void LogException(Exception exception)
		{
			Exceptions.Add(exception);
			Console.Error.WriteLine(exception);
		}
	}

	/// <summary>Key/value pairs kept in a file under Application.persistentDataPath, written at each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				string path = FilePath;
				if (values == null || loadedFrom != path)
				{
					values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
						: new Dictionary<string, string>();
					loadedFrom = path;
				}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
