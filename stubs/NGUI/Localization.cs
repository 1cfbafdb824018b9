// Stand-in for NGUI's Localization: a singleton (no scene object) holding the strings of the current
// language, read from <language>.txt in the game's Resources folder next to the program, one
// "key = value" a line; a language without a file falls back to english.txt; Get returns the key itself
// when there is no string for it. Not NGUI's code; written from the callers.
using System;
using System.Collections.Generic;
using System.IO;

public class Localization
{
	static Localization mInstance;

	string mLanguage;
	Dictionary<string, string> mStrings;

	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = new Localization();
			return mInstance;
		}
	}

	/// <summary>The language last set; English is loaded if Get comes first.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			mLanguage = value;
			mStrings = Load(value);
		}
	}

	public string Get(string key)
	{
		if (mStrings == null) currentLanguage = "english";
		string value;
		return key != null && mStrings.TryGetValue(key, out value) ? value : key;
	}

	static Dictionary<string, string> Load(string language)
	{
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		string path = Path.Combine(folder, language + ".txt");
		if (!File.Exists(path)) path = Path.Combine(folder, "english.txt");
		Dictionary<string, string> strings = new Dictionary<string, string>();
		if (!File.Exists(path)) return strings;
		foreach (string line in File.ReadAllLines(path))
		{
			int equals = line.IndexOf('=');
			if (equals <= 0) continue;
			string key = line.Substring(0, equals).Trim();
			if (key.Length > 0) strings[key] = line.Substring(equals + 1).Trim();
		}
		return strings;
	}
}
