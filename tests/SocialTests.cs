/*
 * Seeds friends with Facebook.AddFriendForTest and drives the lobby's leaderboard buttons and
 * GameManager.writeResultScoreToLeaderBoard. It reads the board through Rows and checks crystals
 * as offsets from Start, at 1000 for each reward. The weekly test moves the private week field
 * back by reflection, and the daily test writes yesterday into user.moon through ES2. Both then
 * let the game notice the change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using GooglePlayGames;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

/// <summary>Facebook's friend leaderboard, Kii Cloud's scores, Google Play Games, and the weekly and daily resets.</summary>
public class SocialTests : GameTest
{
	/// <summary>
	/// Crystal count of a fresh profile; login and reward payouts are checked as offsets from it.
	/// </summary>
	const int Start = 8888888;

	/// <summary>The leaderboard's rows but blanks, top down, as "rank name score".</summary>
	static List<string> Rows()
	{
		List<string> rows = new List<string>();
		foreach (Transform row in Find("Lobby Panel/LeaderBoard/uiGrid").transform)
		{
			if (!row.gameObject) continue;
			string name = row.Find("name").GetComponent<UILabel>().text;
			// Rows with an empty name are left out.
			if (name != "")
				rows.Add(row.Find("rank").GetComponent<UILabel>().text + " " + name + " " + row.Find("score").GetComponent<UILabel>().text);
		}
		return rows;
	}

	/// <summary>
	/// Null when no rival bonus button is found, which the tests read as no bonus being offered.
	/// </summary>
	static GameObject RivalBonus() { return Commands.Find("uiGrid/LeaderItem(Clone)/bonus"); }

	static string Score(int score) { return string.Format("{0:N0}", score); }

	/// <summary>A run that ends at once with that score added, and back to the lobby from the result panel.</summary>
	static void Run(int score)
	{
		StartRun();
		// The score is added directly, and GameOverTests.Fall ends the run at once.
		Game.AddScore(score);
		GameOverTests.Fall();
		// Polls up to ten seconds for the result panel's back button.
		for (int i = 0; i < 100 && !Shown("ResultPanel/back"); i++) Wait(0.1f);
		Tap("ResultPanel/back");
		Wait(1f);
	}

	[Fact]
	public void FacebookLoginRanksThePlayerAmongFriendsLikeAndRivalBonusPayAndLogoutEmptiesTheBoard()
	{
		Facebook.AddFriendForTest("200", "Ann", 50000);
		Facebook.AddFriendForTest("300", "Bob", 100);
		Tap("Lobby Panel/facebook login");
		Wait(0.2f);
		// Logging in pays 2000 crystals.
		Assert.Equal(Start + 2000, Data.GetCrystalCount());
		Assert.Equal("disabled: Lobby Panel/facebook login", Commands.Tap("Lobby Panel/facebook login"));
		int rival = Data.GetRivalScore();
		// The rival row sits among the friends by score, with the player last at 0.
		Assert.Equal(new List<string> { "1 Ann 50,000", "2 Rival " + Score(rival), "3 Bob 100", "4 Player 0" }, Rows());
		Assert.Equal("0", Text("uiGrid/MyLeaderItem(Clone)/dailyscore"));
		// No bonus is offered while the player is below the rival.
		Assert.Null(RivalBonus());

		Tap("Lobby Panel/facebook like");
		Assert.Equal(Start + 3000, Data.GetCrystalCount());
		// The like button opens one URL, pays 1000 crystals and is then disabled.
		Assert.Single(Engine.OpenedUrls);
		Assert.False(Find("Lobby Panel/facebook like").GetComponent<UIButton>().isEnabled);

		// One point above the rival moves the player to second and brings up the bonus; tapping it
		// pays 1000 and disables it.
		Game.writeResultScoreToLeaderBoard(rival + 1);
		Tap("Lobby Panel/facebook refresh");
		Wait(0.2f);
		Assert.Equal("2 Player " + Score(rival + 1), Rows()[1]);
		Tap("uiGrid/LeaderItem(Clone)/bonus");
		Assert.Equal(Start + 4000, Data.GetCrystalCount());
		Assert.Equal("Rival beaten! You got 1000 crystals.", Text("Popup Panel/label"));
		Assert.StartsWith("disabled", Commands.Tap("uiGrid/LeaderItem(Clone)/bonus"));

		// Logout empties the board, the session stays invalid after Restart, and the crystals are
		// kept.
		Tap("Lobby Panel/facebook logout");
		Wait(0.2f);
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.Empty(Rows());
		Restart();
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.True(Shown("Lobby Panel/facebook login"));
		Assert.Equal(Start + 4000, Data.GetCrystalCount());
	}

	[Fact]
	public void ARivalThatNoRowScoredBelowComesLastWithItsBonus()
	{
		Facebook.AddFriendForTest("200", "Ann", 50000);
		Tap("Lobby Panel/facebook login");
		Wait(0.2f);
		int rival = Data.GetRivalScore();
		Game.writeResultScoreToLeaderBoard(rival + 1);
		Tap("Lobby Panel/facebook refresh");
		Wait(0.2f);
		// With no row below the rival, the rival comes last and its bonus is still shown.
		Assert.Equal(new List<string> { "1 Ann 50,000", "2 Player " + Score(rival + 1), "3 Rival " + Score(rival) }, Rows());
		Assert.True(RivalBonus().activeInHierarchy);
	}

	[Fact]
	public void ALogoutShowsTheLoginButtonAgainAndItLogsInAgain()
	{
		Tap("Lobby Panel/facebook login");
		Wait(0.5f);
		Tap("Lobby Panel/facebook logout");
		Wait(0.5f);
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.False(Shown("Lobby Panel/facebook login/Label"));
		Tap("Lobby Panel/facebook login");
		Wait(0.5f);
		Assert.True(FacebookAndroid.isSessionValid());
	}

	[Fact]
	public void ARunShowsOnTheFacebookRowAtOnceAndOnPlayGamesOnlyAfterSignInAndThePostedScoreOutlastsARestart()
	{
		Tap("Lobby Panel/facebook login");
		Run(5000);
		// The Facebook row shows the daily score as soon as the run is over.
		Assert.Contains("Player " + Score(Data.GetDailyScore()), string.Join(",", Rows()));
		Assert.Equal(Score(Data.GetDailyScore()), Text("uiGrid/MyLeaderItem(Clone)/dailyscore"));
		Tap("menu/leaderboards");
		// Nothing has been posted to Play Games yet, even with the leaderboards tap just above.
		Assert.Empty(PlayGamesPlatform.Instance.Scores);

		Restart();
		Run(8000);
		// After that sign-in, the next run posts one score to Play Games, and it equals the daily
		// score.
		Assert.Equal(Data.GetDailyScore(), Assert.Single(PlayGamesPlatform.Instance.Scores).Value);
		Restart();
		Wait(0.2f);
		Assert.Contains("Player " + Score(Data.GetDailyScore()), string.Join(",", Rows()));
	}

	[Fact]
	public void KiiRegistersAndLogsInPostsABetterScoreReadsUsersScoresAndRefusesAWrongPassword()
	{
		// Ann's account posts 7000 before the player logs in.
		KiiCloundManager.Instance.Login("200", "Ann");
		Wait(0.1f);
		Assert.True(KiiCloundManager.Instance.PostScore(7000));
		Restart();

		KiiCloundManager kii = KiiCloundManager.Instance;
		kii.Login("100", "Player");
		Wait(0.1f);
		Assert.True(kii.IsLogin());
		Assert.True(Data.IsRegistKiiAccount("100"));
		Assert.True(kii.PostScore(5000));
		// A score lower than the 5000 already posted is refused.
		Assert.False(kii.PostScore(4000));
		int earlierAnswers = 0;
		// The first request's callback runs once and does not answer the second request.
		kii.GetUsersScore(new List<string> { "200" }, list => earlierAnswers++);
		Hashtable scores = null;
		kii.GetUsersScore(new List<string> { "100", "200" }, list => scores = list);
		Assert.Equal(5000, scores["100"]);
		Assert.Equal(7000, scores["200"]);
		Assert.Equal(1, earlierAnswers);

		Restart();
		KiiCloundManager.Instance.Login("100", "Player");
		Assert.True(KiiCloundManager.Instance.IsLogin());
		Assert.Equal(5000, KiiCloundManager.Instance.GetScore());

		// Registering user 300 with another password makes the later login as 300 fail, so no
		// score can be posted.
		KiiUser.BuilderWithName("300").Build().Register("another password");
		Restart();
		KiiCloundManager.Instance.Login("300", "Cid");
		Wait(0.1f);
		Assert.False(KiiCloundManager.Instance.IsLogin());
		Assert.False(KiiCloundManager.Instance.PostScore(1000));
	}

	[Fact]
	public void PlayGamesButtonsSignInOnceAndShowTheLeaderboardAndAchievements()
	{
		Tap("menu/leaderboards");
		// The first leaderboards tap signs in, and the sign-in is saved.
		Assert.True(Data.IsGoolgeLogin());
		Tap("menu/achievements");
		Restart();
		Tap("menu/leaderboards");
		// Play Games records each screen it showed, in order; after Restart the leaderboard opens
		// again without a new sign-in.
		Assert.Equal(new List<string> { "leaderboard LEADERBOARD_ID_PLACEHOLDER", "achievements", "leaderboard LEADERBOARD_ID_PLACEHOLDER" },
			PlayGamesPlatform.Instance.Shown);
		Assert.True(Shown("menu/leaderboards/google"));
		Assert.False(Shown("menu/leaderboards/apple"));
	}

	// Rules: the week's end forgets the posted best score; a new local day draws a new rival and clears the
	// daily score, and the rival bonus is paid once a day.

	[Fact]
	public void ANewWeekForgetsTheBestScoreSoALowerOneIsPostedAgain()
	{
		Tap("Lobby Panel/facebook login");
		Game.writeResultScoreToLeaderBoard(5000);
		Wait(0.2f);
		Game.writeResultScoreToLeaderBoard(3000);
		Wait(0.2f);
		// Posting 3000 after 5000 leaves 5000 on the board as the week's best.
		Assert.Contains("Player 5,000", string.Join(",", Rows()));

		// the week's end passes while the game runs
		FieldInfo week = typeof(GameManager).GetField("thisWeek", BindingFlags.NonPublic | BindingFlags.Instance);
		// Moving the private thisWeek field a week earlier makes the week already over.
		week.SetValue(Game, Game.GetThisWeek().AddDays(-7));
		// Within 5.5 s the game moves thisWeek past the current time, so a lower score is posted
		// again.
		Wait(5.5f);
		Assert.True(Game.GetThisWeek() > DateTime.UtcNow);
		Game.writeResultScoreToLeaderBoard(3000);
		Wait(0.2f);
		Assert.Contains("Player 3,000", string.Join(",", Rows()));
	}

	[Fact]
	public void ANewDayDrawsTheRivalFromTheBestScoreClearsTheDailyScoreAndOffersTheBonusAgain()
	{
		Facebook.AddFriendForTest("300", "Bob", 100);
		// A best score of 20000, which the next day's rival is drawn from.
		Game.GetStatisticsManager().AddScore(20000);
		Tap("Lobby Panel/facebook login");
		Game.writeResultScoreToLeaderBoard(30000);
		Game.writeResultScoreToLeaderBoard(25000);
		// The daily score keeps the higher of the two posts.
		Assert.Equal(30000, Data.GetDailyScore());
		// Marks the rival bonus as paid today, so none is offered after the refresh.
		Data.GiveRivalBonusDay();
		Tap("Lobby Panel/facebook refresh");
		Wait(0.2f);
		Assert.Null(RivalBonus());

		// Saving yesterday's day number as both the last login day and the bonus day makes the
		// restart count as a new day.
		int yesterday = DateTime.Now.AddDays(-1).Day;
		ES2.Save(yesterday, "user.moon", DataManager.GetES2setting("last_login_day"));
		ES2.Save(yesterday, "user.moon", DataManager.GetES2setting("give_rival_bonus_day"));
		Restart();
		Wait(0.2f);
		Assert.Equal(0, Data.GetDailyScore());
		// The new rival falls between 70% and just under 100% of the 20000 best: 14000 to 19999.
		Assert.InRange(Data.GetRivalScore(), 14000, 19999);
		Assert.Equal(DateTime.Now.Day, Data.GetLastPlayDay());
		// The daily score was just cleared, so the player is not above the rival and no bonus is
		// offered.
		Assert.Null(RivalBonus());

		// Beating the new rival by one point offers the bonus again on the new day.
		Game.writeResultScoreToLeaderBoard(Data.GetRivalScore() + 1);
		Tap("Lobby Panel/facebook refresh");
		Wait(0.2f);
		Assert.True(RivalBonus().activeInHierarchy);
	}
}
