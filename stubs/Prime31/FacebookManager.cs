// Stand-in for prime31's FacebookManager (Android Facebook plug-in): the session events the scripts subscribe
// to. Not prime31's code; written from the callers (LeaderBoard, FacebookLoginButton).
using System;

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
#pragma warning disable 0067 // the stand-in's login never fails: never raised
	public static event Action<string> loginFailedEvent;
#pragma warning restore 0067

	/// <summary>Calls each handler, skipping those of destroyed scripts (left over from before Engine.Reset).</summary>
	internal static void RaiseSessionOpened()
	{
		if (sessionOpenedEvent == null) return;
		foreach (Action handler in sessionOpenedEvent.GetInvocationList())
		{
			UnityEngine.Object owner = handler.Target as UnityEngine.Object;
			if (ReferenceEquals(owner, null) || owner) handler();
		}
	}
}
