using UnityEngine;
using Xunit;
using Upgrade = DataManager.UPGRADE_TYPE;

/// <summary>Monsters shot down give experience; the bar fills to the level's threshold and a level-up strengthens the hero's shots and clears the enemy shots into coins.</summary>
public class ExpTests : GameTest
{
	static float Bar { get { return Find("HUD/ExpBar").GetComponent<UISlider>().sliderValue; } }

	static int Level { get { return Game.GetPlayerLevel(); } }

	static int Coins() { return HeroTests.Live("Coin").Count; }

	[Fact]
	public void ExperienceFromKillsFillsTheBarAndALevelUpStrengthensShotsAndTurnsEnemyShotsToCoins()
	{
		StartRun();
		Player hero = Game.GetPlayer();
		hero.healthPoint = 20;
		int damage = hero.GetDamagePowerMin();
		Assert.Equal(0f, Bar);

		float bar = 0f;
		for (int frame = 0; frame < 1200 && bar == 0f; frame++)
		{
			Wait(1f / 60f);
			bar = Bar;
		}
		Assert.Equal(27f / 100f, bar, 4);
		Assert.Equal("Lv. 1", Text("HUD/FloatingUI/PlayerLevel"));

		// The first level-up here is the giant's: its experience is worth two levels at once.
		int shots = 0, coins = 0;
		for (int frame = 0; frame < 2400 && Level == 1; frame++)
		{
			shots = HeroTests.Live("EnemyMissile").Count;
			coins = Coins();
			Wait(1f / 60f);
		}
		Assert.Equal(3, Level);
		Assert.Equal("Lv. 3", Text("HUD/FloatingUI/PlayerLevel"));
		Assert.InRange(Bar, 0.2f, 0.8f);
		Assert.Equal(damage + 2, hero.GetDamagePowerMin());
		Assert.True(shots > 0, "no enemy shot to clear at the level-up");
		Assert.Empty(HeroTests.Live("EnemyMissile"));
		Assert.True(Coins() >= coins + shots, "the enemy shots left no coins");
	}

	// Rules: expTable[level - 1] experience leaves a level, with 5 % more per permanent EXP grade plus the grade itself;
	// a gain takes every level it covers; the last level of the table is the highest, its bar full.

	[Fact]
	public void LevelsRiseAtTheTableThresholdsWithTheUpgradeBonusAndStopAtTheLastLevel()
	{
		Data.Upgrade(Upgrade.UPGRADE_EXP, 2);
		StartRun();
		int[] table = Game.GetExpManager().expTable;
		Vector3 at = Game.GetPlayerPosition();

		Game.AddExp(80, at);
		Assert.Equal(1, Level);
		Assert.Equal(90f / table[0], Bar, 4);
		Game.AddExp(8, at);
		Assert.Equal(2, Level);
		Assert.Equal("Lv. 2", Text("HUD/FloatingUI/PlayerLevel"));
		Assert.Equal(0f, Bar);

		Game.AddExp(227, at);
		Assert.Equal(3, Level);
		Assert.Equal((227 + 22 + 2 - table[1]) / (float)table[2], Bar, 4);
		Game.AddExp(1200, at);
		Assert.Equal(5, Level);
		Assert.Equal((1 + 1200 + 120 + 2 - table[2] - table[3]) / (float)table[4], Bar, 4);

		for (int gain = 0; gain < table.Length + 5; gain++) Game.AddExp(100000, at);
		Assert.Equal(table.Length, Level);
		Assert.Equal("Lv. " + table.Length, Text("HUD/FloatingUI/PlayerLevel"));
		Assert.Equal(1f, Bar);
	}
}
