/*
 * Each test starts in the lobby of a freshly launched game, presses Escape through the host's
 * commands and checks which panel or popup is shown after each press. Every press goes through
 * Back, which also lets half a second of frames pass so the game has reacted before the next
 * check. A run's pause is checked through Time.timeScale, and a quit only through
 * Engine.QuitRequested.
 */
using UnityEngine;
using Xunit;

/// <summary>The back key: in the lobby it asks to quit, in a panel it goes back, on a popup it closes it, in a run it pauses.</summary>
public class BackKeyTests : GameTest
{
	static void Back()
	{
		// An empty reply means the host accepted the key; any other reply is its error text, which
		// the assertion then shows.
		Assert.Equal("", Commands.Key("Escape"));
		Wait(0.5f);
	}

	[Fact]
	public void TheBackKeyInTheLobbyAsksToQuitAndYesQuits()
	{
		Back();
		Assert.True(Shown("Popup Panel"));
		Assert.Equal("Do you want to quit the game?", Text("Popup Panel/label"));
		// Asking is not quitting: the request is set only once yes is tapped.
		Assert.False(Engine.QuitRequested);

		Tap("Popup Panel/yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void NoOrTheBackKeyAgainClosesTheQuitPopupAndTheGameGoesOn()
	{
		Back();
		// The second press closes the quit popup it opened, so the popup is reopened below to try
		// its no button instead.
		Back();
		Assert.False(Shown("Popup Panel"));

		Back();
		Tap("Popup Panel/no");
		Wait(0.5f);
		Assert.False(Shown("Popup Panel"));
		Assert.True(Shown("Lobby Panel"));
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void TheBackKeyClosesAnOpenPanelAndTheLobbyComesBack()
	{
		// Each button opens a panel that hides the lobby, so one press must bring the lobby back
		// without a quit popup.
		foreach (string button in new[] { "Lobby Panel/menu/option", "Lobby Panel/start", "Lobby Panel/menu/upgrade", "Lobby Panel/character" })
		{
			Tap(button);
			Wait(0.5f);
			Assert.False(Shown("Lobby Panel"));
			Back();
			Assert.True(Shown("Lobby Panel"), "no way back after " + button);
			Assert.False(Shown("Popup Panel"));
		}
	}

	[Fact]
	public void TheBackKeyClosesAWindowOverAPanelBeforeThePanel()
	{
		// With six tickets spent, the Boost Panel's start opens StoreConnectPanel instead of a
		// run, as asserted below.
		for (int i = 0; i < 6; i++) Data.DecreasePlayTicket();
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		Wait(0.5f);
		Assert.True(Shown("StoreConnectPanel"));

		Back();
		Assert.False(Shown("StoreConnectPanel"));
		Assert.True(Shown("Boost Panel"));
		Back();
		Assert.False(Shown("Boost Panel"));
		Assert.True(Shown("Lobby Panel"));
		Assert.False(Shown("Popup Panel"));

		// a popup over a panel made after it: the key closes the popup alone, the panel doesn't go back
		Tap("Lobby Panel/character");
		Wait(0.5f);
		Tap("archer/default/buy");
		Wait(0.5f);
		Assert.True(Shown("Popup Panel"));
		// The popup was opened from the character panel, so the lobby must stay hidden after this
		// press.
		Back();
		Assert.False(Shown("Popup Panel"));
		Assert.False(Shown("Lobby Panel"));
	}

	[Fact]
	public void AMessagePopupClosesByItselfAfterFiveSecondsOrOnTheBackKey()
	{
		Tap("Lobby Panel/facebook logout");
		Assert.Equal("You are logged out of Facebook.", Text("Popup Panel/label"));
		Assert.False(Shown("Popup Panel/yes"));
		Assert.False(Shown("Popup Panel/no"));
		// After 4.5 s the popup is still up; one more second takes it past five, and it has
		// closed.
		Wait(4.5f);
		Assert.True(Shown("Popup Panel"));
		Wait(1f);
		Assert.False(Shown("Popup Panel"));

		Tap("Lobby Panel/facebook logout");
		Back();
		Assert.False(Shown("Popup Panel"));
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void TheBackKeyInARunPausesAndAgainResumesInsteadOfAskingToQuit()
	{
		StartRun();
		Back();
		Assert.True(Shown("PausePanel"));
		// Pausing stops scaled time, so the run's frames stand still until the second press sets
		// the scale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Shown("Popup Panel"));

		Back();
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.bGameStart);
		Assert.False(Shown("Popup Panel"));
	}
}
