// Stand-in for prime31's FacebookAndroid (Android Facebook plug-in): sign-in of one local player. login opens
// the session at once and raises FacebookManager.sessionOpenedEvent. Not prime31's code; written from the callers.
public static class FacebookAndroid
{
	static bool sessionValid;

	public static void init(bool printKeyHash) { }

	public static void login()
	{
		sessionValid = true;
		FacebookManager.RaiseSessionOpened();
	}

	public static bool isSessionValid() { return sessionValid; }

	public static void logout() { sessionValid = false; }

	/// <summary>Every permission asked is granted.</summary>
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience) { }

	internal static void Reset()
	{
		sessionValid = false;
	}
}
