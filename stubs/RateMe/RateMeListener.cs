// Stand-in for the RateMe plug-in's RateMeListener: the button events of the rating question, raised by
// RateMe.Answer. Not the plug-in's code; written from the callers.
using System;

public class RateMeListener
{
	public static event Action OnRateClickedEvent;
	public static event Action OnRemindMeClickedEvent;
	public static event Action OnCancelClickedEvent;

	/// <summary>Calls each handler of the choice's event, skipping those of destroyed scripts (left over from
	/// before Engine.Reset).</summary>
	internal static void Raise(RateMe.Choice choice)
	{
		Action handlers = choice == RateMe.Choice.Rate ? OnRateClickedEvent
			: choice == RateMe.Choice.RemindMe ? OnRemindMeClickedEvent : OnCancelClickedEvent;
		if (handlers == null) return;
		foreach (Action handler in handlers.GetInvocationList())
		{
			UnityEngine.Object owner = handler.Target as UnityEngine.Object;
			if (ReferenceEquals(owner, null) || owner) handler();
		}
	}
}
