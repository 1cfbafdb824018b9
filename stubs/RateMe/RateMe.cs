// Stand-in for the RateMe plug-in's RateMe class: askToRate keeps and prints the question; Answer (a test's or the host's
// call) answers it, raising the matching RateMeListener event. Not the plug-in's code; written from the callers.
using System;

public class RateMe
{
	public enum Choice { Rate, RemindMe, Cancel }

	/// <summary>A question asked through askToRate.</summary>
	public class Question
	{
		public string appId;
		public string title;
		public string message;
		public string rateButton;
		public string remindButton;
		public string cancelButton;
	}

	/// <summary>The question waiting for an answer, null when none.</summary>
	public static Question Asked;

	/// <summary>The delay given to setRemindMeDelay.</summary>
	public static TimeSpan RemindMeDelay;

	public static void askToRate(string appId, string title, string message, string rateButton, string remindButton, string cancelButton)
	{
		Asked = new Question { appId = appId, title = title, message = message, rateButton = rateButton, remindButton = remindButton, cancelButton = cancelButton };
		Console.WriteLine("RateMe: " + title + ": " + message + " [" + rateButton + " | " + remindButton + " | " + cancelButton + "]");
	}

	public static void setRemindMeDelay(TimeSpan delay) { RemindMeDelay = delay; }

	/// <summary>Answers the waiting question with that button; without one it does nothing and returns false.</summary>
	public static bool Answer(Choice choice)
	{
		if (Asked == null) return false;
		Asked = null;
		RateMeListener.Raise(choice);
		return true;
	}

	/// <summary>For tests: no question, no delay.</summary>
	public static void ResetForTest()
	{
		Asked = null;
		RemindMeDelay = TimeSpan.Zero;
	}
}
