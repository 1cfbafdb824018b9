// Stand-in for prime31's Facebook (Graph API helper of the Android Facebook plug-in): answers "me" with the local
// player, and the scores with the player's posted score and the friends, both kept as the service keeps them in
// facebook.json in the save folder, which a player may edit. Each call is answered on a later frame, as the
// service's answers come. Not prime31's code; written from the callers (LeaderBoard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class Facebook
{
	/// <summary>facebook.json: { "score": the player's posted score, "friends": [ { "id", "name", "score" } ] }.</summary>
	class Kept
	{
		public int score;
		public List<Friend> friends = new List<Friend>();
	}

	class Friend
	{
		public string id;
		public string name;
		public int score;
	}

	/// <summary>Runs on its Update the answers asked on an earlier frame.</summary>
	class Answers : MonoBehaviour
	{
		public readonly List<KeyValuePair<int, Action>> due = new List<KeyValuePair<int, Action>>();

		void Update()
		{
			List<KeyValuePair<int, Action>> now = due.FindAll(a => a.Key < Time.frameCount);
			due.RemoveAll(a => a.Key < Time.frameCount);
			foreach (KeyValuePair<int, Action> a in now) a.Value();
		}
	}

	static readonly Facebook shared = new Facebook();
	static Answers answers;
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	/// <summary>The local player, as graphRequest("me") and getScores answer it.</summary>
	public static string PlayerId = "100000000000001";
	public static string PlayerName = "Player";

	static string KeptPath { get { return Path.Combine(Application.persistentDataPath, "facebook.json"); } }

	/// <summary>What facebook.json holds; written with no score and no friends if it is missing.</summary>
	static Kept Load()
	{
		if (File.Exists(KeptPath)) return JsonSerializer.Deserialize<Kept>(File.ReadAllText(KeptPath), json);
		Kept kept = new Kept();
		Save(kept);
		return kept;
	}

	static void Save(Kept kept)
	{
		File.WriteAllText(KeptPath, JsonSerializer.Serialize(kept, json));
	}

	static void Later(Action answer)
	{
		if (!answers) answers = new GameObject("Facebook", typeof(Answers)).GetComponent<Answers>();
		answers.due.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
	}

	public static Facebook instance { get { return shared; } }

	/// <summary>For tests: a friend of the player, added to facebook.json with that score.</summary>
	public static void AddFriendForTest(string id, string name, int score)
	{
		Kept kept = Load();
		kept.friends.Add(new Friend { id = id, name = name, score = score });
		Save(kept);
	}

	/// <summary>For tests: no session, no permissions, the default player.</summary>
	public static void ResetForTest()
	{
		FacebookAndroid.Reset();
		PlayerId = "100000000000001";
		PlayerName = "Player";
	}

	/// <summary>"me" answers { "id", "name" } of the player; other paths and no session answer an error.</summary>
	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		Later(() =>
		{
			if (!FacebookAndroid.isSessionValid())
				completionHandler("Facebook: no session", null);
			else if (graphPath != "me")
				completionHandler("Facebook: unknown graph path " + graphPath, null);
			else
				completionHandler(null, new Dictionary<string, object> { { "id", PlayerId }, { "name", PlayerName } });
		});
	}

	public void postScore(int score, Action<bool> completionHandler)
	{
		Later(() =>
		{
			if (FacebookAndroid.isSessionValid())
			{
				Kept kept = Load();
				kept.score = score;
				Save(kept);
			}
			completionHandler(FacebookAndroid.isSessionValid());
		});
	}

	/// <summary>{ "data": [ { "score", "user": { "id", "name" } } ] }, the player (always) and the friends,
	/// highest score first (the player first among equals).</summary>
	public void getScores(string userId, Action<string, object> completionHandler)
	{
		Later(() =>
		{
			if (!FacebookAndroid.isSessionValid())
			{
				completionHandler("Facebook: no session", null);
				return;
			}
			Kept kept = Load();
			List<Friend> everyone = new List<Friend> { new Friend { id = PlayerId, name = PlayerName, score = kept.score } };
			everyone.AddRange(kept.friends);
			List<object> data = new List<object>();
			foreach (Friend f in everyone.OrderByDescending(f => f.score))
				data.Add(new Dictionary<string, object>
				{
					{ "score", f.score },
					{ "user", new Dictionary<string, object> { { "id", f.id }, { "name", f.name } } }
				});
			completionHandler(null, new Dictionary<string, object> { { "data", data } });
		});
	}

	public void getAppAccessToken(string appId, string appSecret, Action<string> completionHandler)
	{
		Later(() => completionHandler("app-access-token-" + appId));
	}
}
