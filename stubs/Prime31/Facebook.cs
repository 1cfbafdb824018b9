// Stand-in for prime31's Facebook (Graph API helper of the Android Facebook plug-in): answers "me" with the local
// player, keeps the posted score and answers the scores with it and the friends a test added. Callbacks run at
// once. Not prime31's code; written from the callers (LeaderBoard).
using System;
using System.Collections.Generic;
using System.Linq;

public class Facebook
{
	class Friend
	{
		public string id;
		public string name;
		public int score;
	}

	static readonly Facebook shared = new Facebook();
	static readonly List<Friend> friends = new List<Friend>();

	/// <summary>The local player, as graphRequest("me") and getScores answer it.</summary>
	public static string PlayerId = "100000000000001";
	public static string PlayerName = "Player";

	/// <summary>The player's kept score: the last one posted, 0 before any.</summary>
	public static int PlayerScore;

	public static Facebook instance { get { return shared; } }

	/// <summary>For tests: a friend of the player, listed by getScores with that score.</summary>
	public static void AddFriendForTest(string id, string name, int score)
	{
		friends.Add(new Friend { id = id, name = name, score = score });
	}

	/// <summary>For tests: no session, no permissions, no friends, score 0, the default player.</summary>
	public static void ResetForTest()
	{
		FacebookAndroid.Reset();
		friends.Clear();
		PlayerId = "100000000000001";
		PlayerName = "Player";
		PlayerScore = 0;
	}

	/// <summary>"me" answers { "id", "name" } of the player; other paths and no session answer an error.</summary>
	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
			completionHandler("Facebook: no session", null);
		else if (graphPath != "me")
			completionHandler("Facebook: unknown graph path " + graphPath, null);
		else
			completionHandler(null, new Dictionary<string, object> { { "id", PlayerId }, { "name", PlayerName } });
	}

	public void postScore(int score, Action<bool> completionHandler)
	{
		if (FacebookAndroid.isSessionValid()) PlayerScore = score;
		completionHandler(FacebookAndroid.isSessionValid());
	}

	/// <summary>{ "data": [ { "score", "user": { "id", "name" } } ] }, the player (always) and the friends,
	/// highest score first (the player first among equals).</summary>
	public void getScores(string userId, Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			completionHandler("Facebook: no session", null);
			return;
		}
		List<Friend> everyone = new List<Friend> { new Friend { id = PlayerId, name = PlayerName, score = PlayerScore } };
		everyone.AddRange(friends);
		List<object> data = new List<object>();
		foreach (Friend f in everyone.OrderByDescending(f => f.score))
			data.Add(new Dictionary<string, object>
			{
				{ "score", f.score },
				{ "user", new Dictionary<string, object> { { "id", f.id }, { "name", f.name } } }
			});
		completionHandler(null, new Dictionary<string, object> { { "data", data } });
	}

	public void getAppAccessToken(string appId, string appSecret, Action<string> completionHandler)
	{
		completionHandler("app-access-token-" + appId);
	}
}
