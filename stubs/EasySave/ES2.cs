// Stand-in for Easy Save 2's ES2 class: values by (identifier, settings.tag) kept as JSON in the PlayerPrefs
// stand-in, so they survive a restart. Not Easy Save's code; written from the callers (DataManager, StatisticsManager).
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public class ES2
{
	public enum SaveLocation { PlayerPrefs }

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

	public static void Save<T>(T param, string identifier, ES2Settings settings) { Write(param, identifier, settings); }

	// Arrays are kept as lists, so a value saved one way loads the other.
	public static void Save<T>(T[] param, string identifier, ES2Settings settings) { Write(new List<T>(param), identifier, settings); }

	public static void Save<T>(List<T> param, string identifier, ES2Settings settings) { Write(param, identifier, settings); }

	public static void Save<TKey, TValue>(Dictionary<TKey, TValue> param, string identifier, ES2Settings settings) { Write(param, identifier, settings); }

	/// <summary>Throws when nothing was saved under that tag, as the callers' Exists guards expect.</summary>
	public static T Load<T>(string identifier, ES2Settings settings) { return Read<T>(identifier, settings); }

	public static T[] LoadArray<T>(string identifier, ES2Settings settings) { return Read<List<T>>(identifier, settings).ToArray(); }

	public static List<T> LoadList<T>(string identifier, ES2Settings settings) { return Read<List<T>>(identifier, settings); }

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier, ES2Settings settings) { return Read<Dictionary<TKey, TValue>>(identifier, settings); }

	public static bool Exists(string identifier, ES2Settings settings) { return PlayerPrefs.HasKey(Key(identifier, settings)); }

	/// <summary>The PlayerPrefs key marking that something was saved under the identifier (EasySave.fileExists).</summary>
	internal static string FileKey(string identifier) { return "ES2|" + identifier; }

	static string Key(string identifier, ES2Settings settings) { return FileKey(identifier) + "|" + settings.tag; }

	static void Write<T>(T value, string identifier, ES2Settings settings)
	{
		PlayerPrefs.SetString(Key(identifier, settings), JsonSerializer.Serialize(value, options));
		if (!PlayerPrefs.HasKey(FileKey(identifier))) PlayerPrefs.SetString(FileKey(identifier), "saved");
	}

	static T Read<T>(string identifier, ES2Settings settings)
	{
		string key = Key(identifier, settings);
		if (!PlayerPrefs.HasKey(key))
			throw new InvalidOperationException("ES2: nothing saved with tag '" + settings.tag + "' in '" + identifier + "'");
		return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key), options);
	}
}
