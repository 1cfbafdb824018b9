/*
 * Checks the play-ticket rules by writing a saved ticket count and last-award time into user.moon,
 * then making the game read them with Restart or Data.Load. The result is read back from Data,
 * from the lobby's hearts via LitSprites and from the wait label via ShownWait. The tests cover
 * spending, catching up after time away, time passing while running or paused, spending from full,
 * counts above six, and the store path once tickets run out.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Play tickets: six at most, one back every 480 s of real time, the lobby showing the wait.</summary>
public class TicketTests : GameTest
{
	const string TimeLabel = "Lobby Panel/tickets/time";

	/// <summary>What the last session saved: this many tickets, the last one given seconds ago (real time passes outside the game).</summary>
	static void SavedTickets(int tickets, double secondsAgo)
	{
		ES2.Save(tickets, "user.moon", DataManager.GetES2setting("playticket_count"));
		// Stored as UTC DateTime ticks, so secondsAgo = 480 puts the last award exactly one
		// eight-minute period back.
		ES2.Save(DateTime.UtcNow.AddSeconds(-secondsAgo).Ticks, "user.moon", DataManager.GetES2setting("latest_playtime"));
	}

	/// <summary>The sprites under path drawn at full strength (hearts: tickets in the lobby, HP in a run).</summary>
	internal static int LitSprites(string path)
	{
		int lit = 0;
		// Only direct children count, and only at alpha exactly 1, so dimmed hearts are left out;
		// at most six are lit even with eight tickets.
		foreach (Transform child in Find(path).transform)
		{
			UISprite heart = child.GetComponent<UISprite>();
			if (heart != null && heart.alpha == 1f) lit++;
		}
		return lit;
	}

	/// <summary>The wait shown as m:ss, in seconds.</summary>
	static int ShownWait()
	{
		// A label of 7:50 gives 7 * 60 + 50 = 470; above full the label reads +N instead, so call
		// this only below six tickets.
		string[] parts = Text(TimeLabel).Split(':');
		return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
	}

	[Fact]
	public void ASpentTicketComesBackAfterEightMinutesWithTheWaitShown()
	{
		StartRun();
		Tap("HUD/Pause");
		Tap("PausePanel/BackToMain");
		Wait(1f);

		Assert.Equal(5, Data.GetPlayTicket());
		Assert.Equal(5, LitSprites("Lobby Panel/tickets"));
		// The run cost one ticket, and a fresh eight-minute wait has begun.
		Assert.InRange(ShownWait(), 470, 480);

		SavedTickets(5, 480);
		Restart();

		Assert.Equal(6, Data.GetPlayTicket());
		Assert.Equal(6, LitSprites("Lobby Panel/tickets"));
		// At full the label shows +0 rather than a wait.
		Assert.Equal("+0", Text(TimeLabel));
	}

	[Fact]
	public void TimeAwayGivesATicketPerWholeEightMinutesUpToSix()
	{
		SavedTickets(1, 7 * 60);
		Restart();
		Assert.Equal(1, Data.GetPlayTicket());
		// Seven of eight minutes have passed, so no ticket yet and 480 - 420 = 60 seconds left.
		Assert.InRange(ShownWait(), 50, 60);

		SavedTickets(1, 20 * 60);
		Restart();
		Assert.Equal(3, Data.GetPlayTicket());
		Assert.Equal(3, LitSprites("Lobby Panel/tickets"));
		// Twenty minutes hold two whole periods, giving 1 + 2 = 3; the leftover four minutes are
		// not carried, as the wait restarts near 480.
		Assert.InRange(ShownWait(), 470, 480);

		SavedTickets(1, 100 * 60);
		Restart();
		Assert.Equal(6, Data.GetPlayTicket());
		// A second restart adds nothing past six.
		Restart();
		Assert.Equal(6, Data.GetPlayTicket());
	}

	[Fact]
	public void WithTheGameRunningTicketsComeBackAsTheClockMovesOn()
	{
		SavedTickets(2, 5 * 60);
		Restart();
		Assert.Equal(2, Data.GetPlayTicket());

		// The lobby stays open until eight minutes are up
		SavedTickets(2, 8 * 60);
		Data.Load();
		Wait(1f);
		Assert.Equal(3, Data.GetPlayTicket());
		Assert.InRange(ShownWait(), 470, 480);

		// The device sleeps, and wakes 17 minutes after the last ticket
		Engine.ApplicationPause(true);
		SavedTickets(3, 17 * 60);
		Data.Load();
		// Seventeen minutes hold two whole periods, so resuming alone raises 3 to 5 before any
		// frame passes.
		Engine.ApplicationPause(false);
		Assert.Equal(5, Data.GetPlayTicket());
		Wait(1f);
		Assert.Equal(5, Data.GetPlayTicket());
		Assert.InRange(ShownWait(), 470, 480);
	}

	[Fact]
	public void SpendingFromFullRestartsTheClockButSpendingBelowFullDoesNot()
	{
		SavedTickets(6, 3600);
		Restart();
		Data.DecreasePlayTicket();
		Wait(1f);
		Assert.Equal(5, Data.GetPlayTicket());
		Assert.InRange(ShownWait(), 470, 480);

		SavedTickets(5, 5 * 60);
		Restart();
		Data.DecreasePlayTicket();
		Wait(1f);
		Assert.Equal(4, Data.GetPlayTicket());
		// Below full the spend keeps the running clock: 480 - 300 = 180 seconds remain.
		Assert.InRange(ShownWait(), 170, 180);
		Restart();
		Assert.Equal(4, Data.GetPlayTicket());
	}

	[Fact]
	public void TicketsAboveSixShowAsPlusAndTimeAddsNone()
	{
		Data.AddPlayTicket(2);
		Wait(0.5f);
		Assert.Equal("+2", Text(TimeLabel));
		Assert.Equal(6, LitSprites("Lobby Panel/tickets"));

		// An hour would be worth seven tickets below six, but above six the count stays at eight.
		ES2.Save(DateTime.UtcNow.AddHours(-1).Ticks, "user.moon", DataManager.GetES2setting("latest_playtime"));
		Restart();
		Assert.Equal(8, Data.GetPlayTicket());
		Assert.Equal("+2", Text(TimeLabel));
	}

	[Fact]
	public void AfterARunWithNoTicketsLeftStartOffersTheTicketTabAndTheStoreShowsItsCrystals()
	{
		SavedTickets(1, 0);
		Restart();
		StartRun();
		Tap("HUD/Pause");
		Tap("PausePanel/BackToMain");
		Wait(1f);
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		Wait(0.5f);
		string shown = Commands.Show();
		Assert.Contains("StoreConnectPanel/ticket = ", shown);
		// With no tickets left, the offer names tickets and not crystals.
		Assert.DoesNotContain("StoreConnectPanel/crystal = ", shown);

		Tap("StoreConnectPanel/yes");
		Wait(0.5f);
		Assert.True(Shown("Purchase Panel/ticket tab"));
		Assert.True(Find("Purchase Panel/ticket tab").GetComponent<UICheckbox>().isChecked);
		Tap("Purchase Panel/back");
		Tap("Boost Panel/back");
		Wait(1f);
		Tap("Lobby Panel/store");
		Wait(0.5f);
		Assert.True(Shown("Purchase Panel/coin/crystal_one"));
	}
}
