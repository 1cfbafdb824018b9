/*
 * Covers the lobby's start flow. The boost panel's start spends a ticket and begins the run, the
 * loading text shows each time that panel opens, and with no tickets the ticket store opens
 * instead. PlayARunToTheEnd is also used by SaveLoadTests, so changing it changes those tests too.
 */
using UnityEngine;
using Xunit;

/// <summary>A run started from the lobby: a ticket spent, the lobby away, the HUD back to a run's start.</summary>
public class RunStartTests : GameTest
{
	/// <summary>A first run, played until the hero falls (five hearts see it past the giant), and the result panel left for the lobby.</summary>
	internal static void PlayARunToTheEnd()
	{
		StartRun();
		Game.GetPlayer().healthPoint = 5;
		// Up to 24 waits of five seconds each, two minutes in all, stopping as soon as bGameStart
		// turns false.
		for (int i = 0; i < 24 && Game.bGameStart; i++) Wait(5f);
		Assert.False(Game.bGameStart, "the hero never fell");
		// Polls each second, up to 20 s, for the result panel's back button.
		for (int i = 0; i < 20 && !Shown("ResultPanel/back"); i++) Wait(1f);
		Tap("ResultPanel/back");
		Wait(1f);
	}

	[Fact]
	public void StartingARunSpendsATicketBeginsTheRunAndResetsTheHud()
	{
		PlayARunToTheEnd();
		// After a played run the HUD still shows the old level and no lit hearts, so the asserts
		// after the start prove that the HUD was reset.
		Assert.NotEqual("Lv. 1", Text("HUD/FloatingUI/PlayerLevel"));
		Assert.Equal(0, TicketTests.LitSprites("HUD/Hearts"));
		int crystals = Data.GetCrystalCount();

		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		// A fresh profile has six tickets; the earlier run spent one and this start spends
		// another, leaving 4.
		Assert.Equal(4, Data.GetPlayTicket());
		Assert.False(Shown("Tutorial Panel"));
		Assert.True(Shown("LoadingText/loading"));
		Wait(1f);

		Assert.True(Game.bGameStart);
		Assert.False(Shown("Lobby Panel"));
		Assert.True(Shown("Game UI Root/Camera"));
		Assert.Equal("Lv. 1", Text("HUD/FloatingUI/PlayerLevel"));
		Assert.Equal("0", Text("HUD/Crystal"));
		Assert.Equal("Score " + Game.GetScore(), Text("HUD/Score"));
		// The score already counts the first second's distance, so it is above zero.
		Assert.InRange(Game.GetScore(), 1, 100);
		Assert.Equal(2, Game.GetPlayer().healthPoint);
		Assert.Equal(2, TicketTests.LitSprites("HUD/Hearts"));
		Assert.False(Shown("LoadingText/loading"));
		// Starting a run spends no crystals.
		Assert.Equal(crystals, Data.GetCrystalCount());

		Restart();
		// The spent ticket is saved.
		Assert.Equal(4, Data.GetPlayTicket());
	}

	[Fact]
	public void EachOpeningOfTheBoostPanelShowsTheLoadingTextAgain()
	{
		for (int opening = 1; opening <= 2; opening++)
		{
			Tap("Lobby Panel/start");
			Wait(0.5f);
			Assert.True(Shown("LoadingText/loading"), "no loading text at opening " + opening);
			Assert.True(Shown("LoadingText/tip"));
			Assert.StartsWith("Tip: ", Text("LoadingText/tip"));
			Tap("Boost Panel/back");
			Wait(0.5f);
			Assert.False(Shown("LoadingText/loading"));
		}
	}

	[Fact]
	public void WithNoTicketsStartOpensTheTicketStoreAndNoRunBegins()
	{
		// Six decrements use up a fresh profile's six tickets.
		for (int i = 0; i < 6; i++) Data.DecreasePlayTicket();
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		Wait(1f);

		Assert.True(Shown("StoreConnectPanel/ticket"));
		Assert.False(Shown("StoreConnectPanel/crystal"));
		Assert.False(Shown("Tutorial Panel"));
		Assert.False(Game.bGameStart);
		Assert.Equal(0, Data.GetPlayTicket());
		// The crystals stay at the fresh profile's count.
		Assert.Equal(8888888, Data.GetCrystalCount());
	}
}
