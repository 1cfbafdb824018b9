/*
 * Drives StatisticsManager through its Add methods, then calls UpdateObjective or opens the lobby
 * panels. It reads back which objectives are cleared, the total score bonus, the panel labels and
 * the achievements recorded by PlayGamesPlatform. The static helpers read the manager's two
 * objective lists by enum index and scan the objective panel's grid rows. The asserts of a zero
 * bonus and an empty Reported assume that each test starts from a fresh profile.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using InRun = StatisticsManager.ingameObjectiveIndex;
using Total = StatisticsManager.totalObjectiveIndex;

/// <summary>Objectives, the statistics panel and the achievements they report, and the rules that clear them.</summary>
public class ObjectiveTests : GameTest
{
	static StatisticsManager Stats { get { return Game.GetStatisticsManager(); } }

	/// <summary>
	/// Achievement progress by achievement id; a cleared achievement shows up here with progress
	/// 100.0.
	/// </summary>
	static Dictionary<string, double> Reported { get { return PlayGamesPlatform.Instance.Progress; } }

	/// <summary>
	/// Indexes the list by the enum's integer value, so the enum's order must match the list's
	/// order.
	/// </summary>
	static bool Cleared(Total index) { return Stats.GetTotalObjectiveList()[(int)index].bClear; }

	static bool Cleared(InRun index) { return Stats.GetIngameObjectiveList()[(int)index].bClear; }

	/// <summary>The rows of the lobby's objective list: (title, shown as cleared).</summary>
	static List<KeyValuePair<string, bool>> Rows()
	{
		List<KeyValuePair<string, bool>> rows = new List<KeyValuePair<string, bool>>();
		// A row counts as cleared when its sprite's tint equals white exactly; any other tint
		// reads as not cleared.
		foreach (Transform item in Find("Objective Panel/list/uigrid").transform)
			if (item.gameObject)
				rows.Add(new KeyValuePair<string, bool>(item.Find("title").GetComponent<UILabel>().text,
					item.Find("sprite").GetComponent<UISprite>().color == Color.white));
		return rows;
	}

	/// <summary>The description on the lobby list's row of that title.</summary>
	static string Desc(string title)
	{
		foreach (Transform item in Find("Objective Panel/list/uigrid").transform)
			if (item.gameObject && item.Find("title").GetComponent<UILabel>().text == title)
				return item.Find("desc").GetComponent<UILabel>().text;
		// Null when no row has that title, so a missing row fails the Equal assert instead of
		// throwing.
		return null;
	}

	static void Kill(int monsters) { for (int i = 0; i < monsters; i++) Stats.AddMonsterKill(); }

	[Fact]
	public void ObjectivePanelsListTheClearedOnesStatisticsShowTheTotalsAndAchievementsAreReported()
	{
		Tap("menu/achievements");
		Stats.AddDistance(5000f);
		Stats.AddCrystalCount(600);
		Stats.AddPlayTime(5400f);
		Stats.AddGameOverCount();
		Stats.AddScore(12345);
		Kill(1000);

		Tap("menu/objective");
		Assert.Equal("All runs", Text("Objective Panel/title"));
		// Six totals clear from the numbers above, each adding 1%, hence +6%; Runner I (5000 m)
		// and Monster Hunter I (1000 kills) are two of them.
		Assert.Equal("6 objectives cleared: score bonus +6%", Text("Objective Panel/bonus"));
		// The panel opens on the totals, with one row for each index below OBJECTIVE_COUNT.
		Assert.Equal((int)Total.OBJECTIVE_COUNT, Rows().Count);
		Assert.Contains(new KeyValuePair<string, bool>("Runner I", true), Rows());
		Assert.Contains(new KeyValuePair<string, bool>("Monster Hunter I", true), Rows());
		Assert.Equal(6, Rows().FindAll(row => row.Value).Count);
		Assert.Equal("Defeat 1,000 monsters in all", Desc("Monster Hunter I"));
		Assert.Equal("Defeat 5,000 monsters in all", Desc("Monster Hunter II"));
		Assert.Equal("Buy an upgrade", Desc("Upgrader I"));
		// Each clear here reports its matching achievement at progress 100.
		Assert.Equal(100.0, Reported["ACHIEVEMENT_ID_RUN_5K"]);
		Assert.Equal(100.0, Reported["ACHIEVEMENT_ID_DESTROY_1K"]);

		// The in-run tab hides the bonus line, since in-run clears add nothing to the bonus.
		Tap("Objective Panel/ingame");
		Assert.Equal("This run", Text("Objective Panel/title"));
		Assert.False(Shown("Objective Panel/bonus"));
		Assert.Equal((int)InRun.OBJECTIVE_COUNT, Rows().Count);
		Tap("Objective Panel/back");
		Wait(0.5f);

		Tap("menu/statistics");
		Assert.Equal("12,345", Text("Statistics Panel/bestscore/knight"));
		Assert.Equal("1", Text("Statistics Panel/gamecount"));
		Assert.Equal("600", Text("Statistics Panel/getcrystal"));
		// 5400 seconds are shown as hours and minutes: 1 h 30 min.
		Assert.Equal("1 h 30 min", Text("Statistics Panel/playtime"));
	}

	// Rules: a total clears its objective from its threshold on, each cleared one adds 1% to the score bonus,
	// and an achievement is reported once; in-run objectives count this run only.

	[Fact]
	public void TotalsClearFromTheirThresholdAddOnePercentEachAndReportAnAchievementOnce()
	{
		Tap("menu/achievements");
		Stats.AddSkillCount();
		// One metre and one kill short of the first thresholds, so nothing clears yet; the skill
		// use above is set before the NOSKILL_PLAYER_I check further down.
		Stats.AddDistance(4999f);
		Kill(999);
		Stats.UpdateObjective();
		Assert.False(Cleared(Total.OBJECTIVE_RUN_I));
		Assert.False(Cleared(Total.OBJECTIVE_MONSTER_HUNTER_I));
		Assert.Equal(0f, Stats.GetTotalMultiplyBonus());
		Assert.Empty(Reported);

		Stats.AddDistance(1f);
		Kill(1);
		Stats.AddCrystalCount(5000);
		// With 5000 m, 1000 kills and 5000 crystals, three totals clear: 3 × 1% gives 0.03. Two of
		// those three report an achievement.
		Stats.UpdateObjective();
		Assert.True(Cleared(Total.OBJECTIVE_RUN_I));
		Assert.False(Cleared(Total.OBJECTIVE_RUN_II));
		Assert.True(Cleared(Total.OBJECTIVE_MONSTER_HUNTER_I));
		Assert.True(Cleared(Total.OBJECTIVE_CRYSTAL_I));
		Assert.False(Cleared(Total.OBJECTIVE_NOSKILL_PLAYER_I));
		// Floats are compared to 4 decimal places.
		Assert.Equal(0.03f, Stats.GetTotalMultiplyBonus(), 4);
		Assert.Equal(2, Reported.Count);

		// Saving and then emptying Reported before the restart lets the final Empty assert show
		// that an objective already cleared in the saved file is not reported again.
		Data.StatisticSave();
		Reported.Clear();
		Restart();
		Stats.UpdateObjective();
		Assert.True(Cleared(Total.OBJECTIVE_RUN_I));
		Assert.Empty(Reported);
	}

	[Fact]
	public void EveryTotalObjectiveClearedClearsAllClearWhichAddsNoBonusOfItsOwn()
	{
		// These totals clear every total but one; the 299 game overs leave that one uncleared, so
		// OBJECTIVE_CLEAR stays uncleared at 0.32.
		Stats.AddDistance(250000f);
		Stats.AddCrystalCount(200000);
		Kill(120000);
		for (int i = 0; i < 15000; i++) Stats.AddMissileDestroy();
		Stats.AddCharacterBuy();
		for (int i = 0; i < 30; i++) Stats.AddUpgradeCount();
		for (int i = 0; i < 299; i++) Stats.AddGameOverCount();
		Stats.AddPlayTime(15 * 3600f);
		Stats.UpdateObjective();
		Assert.False(Cleared(Total.OBJECTIVE_CLEAR));
		Assert.Equal(0.32f, Stats.GetTotalMultiplyBonus(), 4);

		// The next game over clears the last total, which brings the bonus to 0.33, and
		// OBJECTIVE_CLEAR then clears without adding a 1% of its own.
		Stats.AddGameOverCount();
		Stats.UpdateObjective();
		Assert.True(Cleared(Total.OBJECTIVE_CLEAR));
		Assert.Equal(0.33f, Stats.GetTotalMultiplyBonus(), 4);
	}

	[Fact]
	public void InRunObjectivesClearFromThisRunsCountsAddNoTotalBonusAndStartOverWithTheNextRun()
	{
		// A score of 1000 leaves BEST_SCORE uncleared until AddScore(1001) below; 999 of shop
		// money clears SHOP_USE_I but not SHOP_USE_II.
		Stats.AddScore(1000);
		Stats.AddDistance(500f);
		for (int i = 0; i < 5; i++) Stats.AddBossKill();
		Stats.AddShopUseMoney(999);
		Stats.UpdateObjective();
		Assert.True(Cleared(InRun.OBJECTIVE_RUN_I));
		Assert.False(Cleared(InRun.OBJECTIVE_RUN_II));
		Assert.True(Cleared(InRun.OBJECTIVE_BOSS_HUNTER_I));
		Assert.True(Cleared(InRun.OBJECTIVE_SHOP_USE_I));
		Assert.False(Cleared(InRun.OBJECTIVE_SHOP_USE_II));
		Assert.False(Cleared(InRun.OBJECTIVE_BEST_SCORE));
		// In-run clears leave the total bonus at zero.
		Assert.Equal(0f, Stats.GetTotalMultiplyBonus());

		Stats.AddScore(1001);
		Stats.UpdateObjective();
		Assert.True(Cleared(InRun.OBJECTIVE_BEST_SCORE));

		// A new run resets this run's counts, so the same objectives read as uncleared again.
		StartRun();
		Stats.UpdateObjective();
		Assert.False(Cleared(InRun.OBJECTIVE_RUN_I));
		Assert.False(Cleared(InRun.OBJECTIVE_BEST_SCORE));
		Assert.False(Cleared(InRun.OBJECTIVE_BOSS_HUNTER_I));
	}
}
