// Stand-in for the RateMe plug-in's RateMeListener: the button events of the rating question, raised by
// RateMe.Answer. Not the plug-in's code; written from the callers.
using System;

public class RateMeListener
{
	public static event Action OnRateClickedEvent;
	public static event Action OnRemindMeClickedEvent;
	public static event Action OnCancelClickedEvent;

	/// <summary>Calls each live handler of the choice's event.</summary>
	internal static void Raise(RateMe.Choice choice)
	{
		Action handlers = choice == RateMe.Choice.Rate ? OnRateClickedEvent
			: choice == RateMe.Choice.RemindMe ? OnRemindMeClickedEvent : OnCancelClickedEvent;
		foreach (Action handler in UnityEngine.Engine.LiveHandlers(handlers)) handler();
	}
}
