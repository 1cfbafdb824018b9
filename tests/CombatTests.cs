using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Drop = DropItemManager.DROP_ITEM_TYPE;

/// <summary>Shots hit monsters, a monster shot down drops an item, items landing on the hero apply themselves, a hit costs a heart, coins picked in a row make a combo.</summary>
public class CombatTests : GameTest
{
	static DropItemManager Drops { get { return Game.GetDropItemManager(); } }

	static int Coins { get { return Game.GetCoinManager().GetCoinCount(); } }

	/// <summary>The shown drops of a kind.</summary>
	static List<GameObject> Live(Drop kind)
	{
		List<GameObject> live = new List<GameObject>();
		foreach (GameObject go in Engine.Roots())
		{
			DropItem item = go.GetComponent<DropItem>();
			if (item != null && item.dropItemType == kind && go.activeInHierarchy) live.Add(go);
		}
		return live;
	}

	/// <summary>A drop of that kind landing on the hero, as DropItemManager drops it, and the frame it is picked up in.</summary>
	static void LandOnTheHero(Drop kind)
	{
		Drops.DropItem(kind, Game.GetPlayerPosition());
		Wait(1f / 60f);
	}

	static List<string> FlowTexts()
	{
		List<string> texts = new List<string>();
		foreach (Transform t in Find("HUD/FloatingUI").transform)
			if (t.name == "FlowText(Clone)" && t.gameObject.activeSelf) texts.Add(t.GetComponent<UILabel>().text);
		return texts;
	}

	[Fact]
	public void MonstersShotDownDropCoinsItemsOnTheHeroApplyAndAnEnemyShotCostsAHeart()
	{
		StartRun();
		Player hero = Game.GetPlayer();
		hero.healthPoint = 5;
		StageClearTests.ShotHitsTheHero();
		Assert.Equal(4, hero.healthPoint);
		Assert.Equal(1, TicketTests.LitSprites("HUD/Hearts"));
		StageClearTests.ShotHitsTheHero();
		Assert.Equal(4, hero.healthPoint);

		int lowestMonsterHp = int.MaxValue, score = 0;
		for (int frame = 0; frame < 600 && Live(Drop.DROP_COIN).Count == 0; frame++)
		{
			score = Game.GetScore();
			foreach (GameObject monster in HeroTests.Live("Monster"))
				lowestMonsterHp = System.Math.Min(lowestMonsterHp, monster.GetComponent<MonsterBase>().healthPoint);
			Wait(1f / 60f);
		}
		Assert.Single(Live(Drop.DROP_COIN));
		Assert.InRange(lowestMonsterHp, 1, 12);
		Assert.True(Game.GetScore() - score >= 660, "no kill score");
		Assert.Contains("EXP +27", FlowTexts());

		for (int frame = 0; frame < 600 && Coins == 0; frame++) Wait(1f / 60f);
		Assert.Equal(10, Coins);
		Assert.Equal("10", Text("HUD/Crystal"));
		Assert.Equal("COMBO 1", Text("HUD/Combo"));

		LandOnTheHero(Drop.DROP_EXPBOOK);
		Assert.Empty(Live(Drop.DROP_EXPBOOK));
		Assert.Contains("EXP +0", FlowTexts());

		LandOnTheHero(Drop.DROP_MAGNET);
		Assert.True(hero.IsMagnet());
		List<GameObject> coins = Live(Drop.DROP_COIN);
		Drops.DropItem(Drop.DROP_COIN, Game.GetPlayerPosition() + new Vector3(150f, 150f, 0f));
		GameObject far = Live(Drop.DROP_COIN).Find(coin => !coins.Contains(coin));
		Wait(1f);
		Assert.False(far.activeSelf);
		Assert.True(Coins >= 20, "the magnet drew no coin");

		LandOnTheHero(Drop.DROP_POWERUP);
		Wait(0.5f);
		float heroX = Game.GetPlayerPosition().x;
		Assert.Contains(HeroTests.Live("MyMissile"), shot => shot.transform.position.x < heroX);
		Assert.Contains(HeroTests.Live("MyMissile"), shot => shot.transform.position.x > heroX);

		LandOnTheHero(Drop.DROP_STAR);
		Assert.True(Find("Knight(Clone)/StarCollisionBox").activeSelf);
		int hp = hero.healthPoint;
		Wait(1.1f);
		StageClearTests.ShotHitsTheHero();
		Assert.Equal(hp, hero.healthPoint);
	}

	// Rules: a magnet, power-up or star drops only once its wait is over (all three wait at a run's start, the star
	// longest) and each one dropped starts the wait again; coins in a row count a combo, yellow from 10 (coins then worth
	// 20), red from 99 (rare coins, 50, past it); a coin missed breaks it.

	/// <summary>As many monster drops as monsters shot down, just under the screen (they leave the field at once), counted by kind.</summary>
	static Dictionary<Drop, int> ManyDrops(int monsters)
	{
		Vector3 under = Game.GetPlayerPosition() + new Vector3(200f, -400f, 0f);
		Dictionary<Drop, int> before = new Dictionary<Drop, int>(), dropped = new Dictionary<Drop, int>();
		foreach (Drop kind in new[] { Drop.DROP_MAGNET, Drop.DROP_POWERUP, Drop.DROP_STAR }) before[kind] = Live(kind).Count;
		for (int i = 0; i < monsters; i++) Drops.DropItem(MonsterBase.MonsterType.AIR_MONSTER, under);
		foreach (Drop kind in before.Keys) dropped[kind] = Live(kind).Count - before[kind];
		Wait(0.1f);
		return dropped;
	}

	[Fact]
	public void RareDropsWaitTheirTurnAndACoinComboTurnsYellowAtTenRedAtNinetyNineAndBreaksOnAMissedCoin()
	{
		StartRun();
		Game.GetPlayer().healthPoint = 20;
		Game.GetPlayer().Pause(); // the hero holds fire, so no kill drops anything of its own
		Dictionary<Drop, int> dropped = ManyDrops(2000);
		Assert.Equal(0, dropped[Drop.DROP_MAGNET]);
		Assert.Equal(0, dropped[Drop.DROP_POWERUP]);
		Assert.Equal(0, dropped[Drop.DROP_STAR]);
		Assert.Equal("", Text("HUD/Combo"));

		UILabel combo = Find("HUD/Combo").GetComponent<UILabel>();
		for (int coin = 1; coin <= 101; coin++)
		{
			LandOnTheHero(Drop.DROP_COIN);
			if (coin == 9) Assert.Equal(Color.white, combo.color);
			if (coin == 10) { Assert.Equal(Color.yellow, combo.color); Assert.Equal(100, Coins); }
			if (coin == 12) Assert.Equal(130, Coins);
			if (coin == 98) Assert.Equal(Color.yellow, combo.color);
			if (coin == 99) Assert.Equal(Color.red, combo.color);
		}
		Assert.Equal("COMBO 101", combo.text);
		Assert.Equal(1870 + 20 + 50, Coins);

		Drops.DropItem(Drop.DROP_COIN, Game.GetPlayerPosition() + new Vector3(150f, -100f, 0f));
		Wait(3f);
		Assert.Equal("", combo.text);
		Assert.Equal(Color.white, combo.color);
		LandOnTheHero(Drop.DROP_COIN);
		Assert.Equal("COMBO 1", combo.text);

		Wait(30f);
		dropped = ManyDrops(2000);
		Assert.Equal(1, dropped[Drop.DROP_MAGNET]);
		Assert.Equal(1, dropped[Drop.DROP_POWERUP]);
		Assert.Equal(1, dropped[Drop.DROP_STAR]);
	}
}
