// Stand-in for Unity's UnityEngine.SocialPlatforms interfaces ISocialPlatform and ILocalUser: the members
// Social passes on to the active platform. Not Unity's code; written from the callers.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
