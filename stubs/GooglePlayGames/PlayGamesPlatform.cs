// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform: Activate makes it Social.Active; the local
// player signs in at once; until then reported progress and scores are refused (false, nothing kept), after it
// they are kept and answered true; the UIs print what is kept. Not Google's code; written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated;

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		static PlayGamesPlatform shared;

		readonly LocalUser user = new LocalUser();

		/// <summary>Achievement id to the last progress reported.</summary>
		public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

		/// <summary>Every score reported: (leaderboard id, score), in order.</summary>
		public readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();

		/// <summary>The UIs shown, in order: "achievements" or "leaderboard LEADERBOARD_ID".</summary>
		public readonly List<string> Shown = new List<string>();

		/// <summary>The platform (one a process); null before the first Activate.</summary>
		public static PlayGamesPlatform Instance { get { return shared; } }

		public static PlayGamesPlatform Activate()
		{
			if (shared == null) shared = new PlayGamesPlatform();
			Social.Active = shared;
			return shared;
		}

		/// <summary>For tests: forgets the platform and what it kept; Social.Active answers false again.</summary>
		public static void ResetForTest()
		{
			shared = null;
			Social.Active = null;
		}

		public ILocalUser localUser { get { return user; } }

		public bool authenticated { get { return user.authenticated; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated) Progress[achievementID] = progress;
			callback(user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) Scores.Add(new KeyValuePair<string, long>(board, score));
			callback(user.authenticated);
		}

		public void ShowAchievementsUI()
		{
			Shown.Add("achievements");
			Console.WriteLine("Achievements:");
			foreach (KeyValuePair<string, double> a in Progress) Console.WriteLine("  " + a.Key + " " + a.Value + "%");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Shown.Add("leaderboard " + leaderboardId);
			Console.WriteLine("Leaderboard " + leaderboardId + ":");
			foreach (KeyValuePair<string, long> s in Scores)
				if (s.Key == leaderboardId) Console.WriteLine("  " + s.Value);
		}
	}
}
