// Stand-in for prime31's FacebookManager (Android Facebook plug-in): the session events the scripts subscribe
// to. Not prime31's code; written from the callers (LeaderBoard, FacebookLoginButton).
using System;

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
#pragma warning disable 0067 // the stand-in's login never fails: never raised
	public static event Action<string> loginFailedEvent;
#pragma warning restore 0067

	/// <summary>Calls each live handler.</summary>
	internal static void RaiseSessionOpened()
	{
		foreach (Action handler in UnityEngine.Engine.LiveHandlers(sessionOpenedEvent)) handler();
	}
}
