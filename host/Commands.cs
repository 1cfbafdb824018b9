using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// What a player does, as the host's commands: taps, checkbox and slider changes, drags and swipes on the
/// field, keys, and time passing. Each returns what it has to say ("" when all went well).
/// </summary>
public static class Commands
{
	const int DragFrames = 6;

	/// <summary>An object by its path from a root ("Lobby UI Root/Camera/..."), or by the end of that path.</summary>
	public static GameObject Find(string path)
	{
		GameObject found = null;
		foreach (GameObject root in Engine.Roots())
		{
			if (root.name == path) return root;
			if (path.StartsWith(root.name + "/"))
			{
				Transform t = root.transform.Find(path.Substring(root.name.Length + 1));
				if (t != null) return t.gameObject;
			}
		}
		foreach (GameObject root in Engine.Roots())
			foreach (Transform t in Descendants(root.transform))
				if (PathOf(t).EndsWith("/" + path) && (found == null || t.gameObject.activeInHierarchy && !found.activeInHierarchy))
					found = t.gameObject;
		return found;
	}

	public static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static IEnumerable<Transform> Descendants(Transform t)
	{
		foreach (Transform child in t)
		{
			yield return child;
			foreach (Transform d in Descendants(child)) yield return d;
		}
	}

	static string Reachable(string path, out GameObject go)
	{
		go = Find(path);
		if (go == null) return "no such object: " + path;
		if (!go.activeInHierarchy) return "not shown: " + path;
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled) return "disabled: " + path;
		return "";
	}

	/// <summary>A click, as NGUI delivers it: OnClick to the object's scripts.</summary>
	public static string Tap(string path)
	{
		GameObject go;
		string problem = Reachable(path, out go);
		if (problem != "") return problem;
		go.SendMessage("OnClick");
		Engine.Frame();
		return "";
	}

	/// <summary>Toggles a checkbox (a click on it).</summary>
	public static string Check(string path)
	{
		GameObject go;
		string problem = Reachable(path, out go);
		if (problem != "") return problem;
		if (go.GetComponent<UICheckbox>() == null) return "not a checkbox: " + path;
		return Tap(path);
	}

	public static string Slide(string path, float value)
	{
		GameObject go;
		string problem = Reachable(path, out go);
		if (problem != "") return problem;
		UISlider slider = go.GetComponent<UISlider>();
		if (slider == null) return "not a slider: " + path;
		slider.sliderValue = value;
		Engine.Frame();
		return "";
	}

	/// <summary>A finger put down in the lower part of the screen and moved by (dx, dy) pixels over a few frames.</summary>
	public static string Drag(float dx, float dy)
	{
		Vector2 start = new Vector2(Screen.width * 0.5f, Screen.height * 0.25f);
		Vector2 step = new Vector2(dx / DragFrames, dy / DragFrames);
		Input.SetTouches(new Touch(start, Vector2.zero, TouchPhase.Began));
		Engine.Frame();
		for (int i = 1; i <= DragFrames; i++)
		{
			Input.SetTouches(new Touch(start + step * i, step, TouchPhase.Moved));
			Engine.Frame();
		}
		Input.SetTouches(new Touch(start + step * DragFrames, Vector2.zero, TouchPhase.Ended));
		Engine.Frame();
		Input.SetTouches();
		return "";
	}

	/// <summary>A quick upward flick: a tenth of the screen's height in one move.</summary>
	public static string SwipeUp()
	{
		Vector2 start = new Vector2(Screen.width * 0.5f, Screen.height * 0.25f);
		Vector2 move = new Vector2(0f, Screen.height * 0.1f);
		Input.SetTouches(new Touch(start, Vector2.zero, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(new Touch(start + move, move, TouchPhase.Moved));
		Engine.Frame();
		Input.SetTouches();
		Engine.Frame();
		return "";
	}

	/// <summary>A key pressed for a frame, then released.</summary>
	public static string Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key) || key == KeyCode.None) return "no such key: " + name;
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Frame();
		return "";
	}

	public static string Wait(float seconds)
	{
		Engine.RunSeconds(seconds);
		return "";
	}

	/// <summary>Every active label as "path = text", then the player's purses and the run's state.</summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject root in Engine.Roots())
			foreach (Transform t in Descendants(root.transform))
			{
				UILabel label = t.GetComponent<UILabel>();
				if (label != null && label.enabled && t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
					text.AppendLine(PathOf(t) + " = " + label.text);
			}
		GameManager game = GameManager.Instance;
		text.AppendLine("crystals = " + DataManager.Instance.GetCrystalCount());
		text.AppendLine("tickets = " + DataManager.Instance.GetPlayTicket());
		text.AppendLine("coins = " + (game.GetCoinManager() != null ? game.GetCoinManager().GetCoinCount() : 0));
		text.AppendLine("score = " + game.GetScore());
		if (game.GetPlayer() != null) text.AppendLine("hp = " + game.GetPlayer().healthPoint);
		if (game.GetExpManager() != null) text.AppendLine("level = " + game.GetPlayerLevel());
		return text.ToString().TrimEnd();
	}

	/// <summary>Answers the rating question with one of its buttons: rate, remind or cancel.</summary>
	public static string Rate(string button)
	{
		RateMe.Choice choice;
		switch (button)
		{
			case "rate": choice = RateMe.Choice.Rate; break;
			case "remind": choice = RateMe.Choice.RemindMe; break;
			case "cancel": choice = RateMe.Choice.Cancel; break;
			default: return "usage: rate rate|remind|cancel";
		}
		if (!RateMe.Answer(choice)) return "no rating question";
		Engine.Frame();
		return "";
	}

	/// <summary>Runs one command line; returns what it says, or null for quit.</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string rest = words.Length > 1 ? words[1].Trim() : "";
		float number;
		switch (words[0])
		{
			case "tap": return Tap(rest);
			case "check": return Check(rest);
			case "slide":
				int space = rest.LastIndexOf(' ');
				if (space < 0 || !float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					return "usage: slide PATH VALUE";
				return Slide(rest.Substring(0, space), number);
			case "drag":
				string[] d = rest.Split(' ');
				float dx, dy;
				if (d.Length != 2 || !float.TryParse(d[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
					|| !float.TryParse(d[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
					return "usage: drag DX DY";
				return Drag(dx, dy);
			case "swipe": return rest == "up" ? SwipeUp() : "usage: swipe up";
			case "key": return Key(rest);
			case "wait":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "usage: wait SECONDS";
				return Wait(number);
			case "rate": return Rate(rest);
			case "show": return Show();
			case "quit": return null;
			default: return "unknown command: " + words[0];
		}
	}
}
