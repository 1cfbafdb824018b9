// Stand-in for prime31's FacebookAndroid (Android Facebook plug-in): sign-in of one local player. login opens
// the session at once and raises FacebookManager.sessionOpenedEvent. Not prime31's code; written from the callers.
using System.Collections.Generic;

public static class FacebookAndroid
{
	static bool sessionValid;

	/// <summary>The permissions asked through reauthorizeWithPublishPermissions (all granted).</summary>
	public static readonly List<string> GrantedPermissions = new List<string>();

	public static void init(bool printKeyHash) { }

	public static void login()
	{
		sessionValid = true;
		FacebookManager.RaiseSessionOpened();
	}

	public static bool isSessionValid() { return sessionValid; }

	public static void logout() { sessionValid = false; }

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		foreach (string permission in permissions)
			if (!GrantedPermissions.Contains(permission)) GrantedPermissions.Add(permission);
	}

	internal static void Reset()
	{
		sessionValid = false;
		GrantedPermissions.Clear();
	}
}
