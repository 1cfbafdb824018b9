using System.Collections.Generic;
using UnityEngine;
using Xunit;
using InRun = StatisticsManager.ingameObjectiveIndex;

/// <summary>The hero falls: the result panel counts up the run, pays crystals by score, lists the objectives cleared in it and posts the score.</summary>
public class GameOverTests : GameTest
{
	const int Start = 8888888;

	/// <summary>Two enemy shots a second apart: the hero, at 2 HP, falls.</summary>
	internal static void Fall()
	{
		StageClearTests.ShotHitsTheHero();
		Wait(1.6f);
		StageClearTests.ShotHitsTheHero();
		Assert.False(Game.bGameStart);
		ResultShown();
	}

	/// <summary>The seconds after the fall (slow motion, then one second) until the result panel opens.</summary>
	static void ResultShown()
	{
		Assert.False(Shown("ResultPanel"));
		for (int frame = 0; frame < 300 && !Shown("ResultPanel"); frame++) Wait(1f / 60f);
		Assert.True(Shown("ResultPanel"));
	}

	static List<string> Listed()
	{
		List<string> titles = new List<string>();
		foreach (Transform item in Find("ResultPanel/objectives/uigrid").transform)
			if (item.gameObject) titles.Add(item.Find("title").GetComponent<UILabel>().text);
		return titles;
	}

	[Fact]
	public void TheResultPanelCountsTheRunPaysCrystalsListsClearedObjectivesAndPostsTheScore()
	{
		StartRun();
		for (int coin = 0; coin < 31; coin++)
		{
			Game.GetDropItemManager().DropItem(DropItemManager.DROP_ITEM_TYPE.DROP_COIN, Game.GetPlayerPosition());
			Wait(1f / 60f);
		}
		int coins = Game.GetCoinManager().GetCoinCount();
		Assert.True(coins >= 500, "too few coins for an objective: " + coins);
		for (int tenth = 0; tenth < 600 && Game.bGameStart; tenth++) Wait(0.1f);
		Assert.False(Game.bGameStart, "the hero never fell");
		ResultShown();
		int score = Game.GetScore();
		Assert.Equal(Start + (int)(score * 0.005f), Data.GetCrystalCount());
		Assert.False(Shown("ResultPanel/back"));

		for (int i = 0; i < 100 && !Shown("ResultPanel/back"); i++) Wait(0.1f);
		Assert.True(Shown("ResultPanel/back"));
		Wait(0.5f);
		Assert.Equal(string.Format("{0:N0}m", Game.GetMoveDistance()), Text("ResultPanel/distance"));
		Assert.InRange(int.Parse(Text("ResultPanel/crystal")), (int)(score * 0.005f), (int)(score * 0.005f) + 1);
		StatisticsManager stats = Game.GetStatisticsManager();
		Assert.Equal(new List<string> { stats.GetIngameObjectiveList()[(int)InRun.OBJECTIVE_CRYSTAL_I].title }, Listed());
		Assert.False(Shown("ResultPanel/noneComplete"));
		Assert.Equal("+1%", Text("ResultPanel/multiply"));

		int posted = (int)(score * 1.01f);
		Assert.InRange(int.Parse(Text("ResultPanel/score").Replace(",", "")), posted - 1, posted + 1);
		Assert.InRange(stats.GetBestScore(), posted - 1, posted + 1);
		Assert.Equal(stats.GetBestScore(), Data.GetDailyScore());
		Assert.Equal(1, stats.GetGameCount());
		Assert.Equal(Game.GetCoinManager().GetCoinCount(), stats.GetTotalCrystalCount());
	}

	// Rule: the crystals paid at game over are 0.5 % of the score up to 150,000, then 0.13 % of the next 2,000,000,
	// 0.065 % of the next 3,000,000 and 0.03 % beyond.

	static float Reward(int score)
	{
		if (score < 150000) return score * 0.005f;
		float rest = score - 150000;
		if (rest <= 2000000) return 750 + rest * 0.0013f;
		rest -= 2000000;
		if (rest <= 3000000) return 750 + 2600 + rest * 0.00065f;
		return 750 + 2600 + 1950 + (rest - 3000000) * 0.0003f;
	}

	[Fact]
	public void TheCrystalRewardFallsByTierAsTheScoreRises()
	{
		int[] added = { 100000, 1000000, 2500000, 5000000 };
		int[] lowest = { 0, 750, 750 + 2600, 750 + 2600 + 1950 };
		for (int run = 0; run < added.Length; run++)
		{
			if (run > 0) Restart();
			int crystals = Data.GetCrystalCount();
			StartRun();
			Game.AddScore(added[run]);
			Fall();
			int score = Game.GetScore();
			int paid = Data.GetCrystalCount() - crystals;
			Assert.InRange(paid, (int)(Reward(score) - 0.01f), (int)(Reward(score) + 0.01f));
			Assert.True(paid >= lowest[run], "run " + run + ": " + paid);
		}
	}
}
