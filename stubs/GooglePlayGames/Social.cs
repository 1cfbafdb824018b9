// Stand-in for Unity's UnityEngine.Social: passes the calls to Social.Active. Until a platform is activated
// (PlayGamesPlatform.Activate) the active one signs no one in and keeps nothing: every answer is false.
// Not Unity's code; written from the callers.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		sealed class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
			public void ShowAchievementsUI() { }
		}

		static readonly ISocialPlatform none = new NoPlatform();
		static ISocialPlatform active;

		/// <summary>Set to null, it is the platform that answers false again.</summary>
		public static ISocialPlatform Active
		{
			get { return active ?? none; }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}
