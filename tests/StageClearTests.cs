using UnityEngine;
using Xunit;
using EnemyShot = MissileManager.ENEMY_MISSILE_TYPE;

/// <summary>A boss (first a giant) beaten clears the stage: the shop opens for 20 s, sells upgrades for the run's coins, and skip goes on.</summary>
public class StageClearTests : GameTest
{
	const string Shop = "MaintenancePanel";

	static int Coins { get { return Game.GetCoinManager().GetCoinCount(); } }

	static int Price(string button) { return Find(Shop + "/" + button).GetComponent<BuyButton>().buyCost; }

	/// <summary>An enemy shot put on the hero, as a monster's shot reaches it.</summary>
	internal static void ShotHitsTheHero()
	{
		GameObject shot = Game.GetMissileManager().PickupEnemyMissile(EnemyShot.BIRD_MISSILE);
		shot.transform.position = Game.GetPlayer().transform.position;
		Wait(0.1f);
	}

	static void Skip()
	{
		for (int i = 0; i < 60 && !Shown(Shop + "/skip"); i++) Wait(0.1f);
		Tap(Shop + "/skip");
		Wait(1f);
		Assert.False(Shown(Shop));
	}

	[Fact]
	public void TheGiantBeatenClearsTheStageTheShopSellsAPowerUpForCoinsAndSkipResumesTheRun()
	{
		StartRun();
		Game.GetPlayer().healthPoint = 20;
		MonsterBase giant = null;
		for (int i = 0; i < 30 && giant == null; i++)
		{
			Wait(1f);
			GameObject boss = HeroTests.Live("Monster").Find(m => m.GetComponent<MonsterBase>().monsterType == MonsterBase.MonsterType.BOSS_MONSTER);
			if (boss != null) giant = boss.GetComponent<MonsterBase>();
		}
		Assert.True(giant != null, "no giant came");
		Assert.InRange(Game.GetMoveDistance(), 100f, 106f);
		Assert.Equal(2f, giant.transform.localScale.x);

		for (int i = 0; i < 400 && !Shown(Shop); i++) Wait(0.1f);
		Assert.True(Shown(Shop), "no shop after the giant");
		Assert.False(giant.gameObject.activeSelf);
		Assert.Empty(HeroTests.Live("Monster"));
		Assert.Equal("The shop closes in 20 s", Text(Shop + "/remainTime"));
		Assert.Equal(Coins.ToString(), Text(Shop + "/coins"));
		Assert.Equal(Text("HUD/Crystal"), Text(Shop + "/coins"));
		float distance = Game.GetMoveDistance();
		string damage = Text(Shop + "/status/damage");

		int coins = Coins;
		Assert.True(coins >= Price("powerUp"), "too few coins for the test: " + coins);
		Assert.Equal(Price("powerUp").ToString(), Text(Shop + "/powerUp/price"));
		Tap(Shop + "/powerUp");
		Assert.Equal(coins - Price("powerUp"), Coins);
		Assert.NotEqual(damage, Text(Shop + "/status/damage"));
		Assert.Equal(Color.yellow, Find(Shop + "/status/damage").GetComponent<UILabel>().color);
		Wait(2f);
		Assert.Equal(Coins.ToString(), Text(Shop + "/coins"));
		Assert.Equal("The shop closes in 18 s", Text(Shop + "/remainTime"));
		Assert.Equal(distance, Game.GetMoveDistance());

		Skip();
		Wait(1f);
		Assert.True(Game.GetMoveDistance() > distance);
		Assert.NotEmpty(HeroTests.Live("MyMissile").FindAll(shot => shot.name == "KnightShot1(Clone)"));
		Assert.Empty(HeroTests.Live("MyMissile").FindAll(shot => shot.name == "KnightShot0(Clone)" && shot.transform.position.y < Game.GetPlayer().transform.position.y + 100f));
	}

	[Fact]
	public void AGiantFromACopyNeverOnTheFieldKeepsItsGiantSizeAndHp()
	{
		StartRun();
		Game.GetMonsterSpawnManager().bossDistanceTable[0] = 0;
		Wait(0.1f);
		MonsterBase giant = HeroTests.Live("Monster").Find(m => m.GetComponent<MonsterBase>().monsterType == MonsterBase.MonsterType.BOSS_MONSTER).GetComponent<MonsterBase>();
		Assert.Equal(2f, giant.transform.localScale.x);
		Assert.Equal(162, giant.healthPoint);
	}

	// Rules: prices (at the first boss level: a power-up 135, two 1.8 times that, damage and critical stones 15 % above
	// the others, all rounded down to 5), a button refused when the coins fall short and sold again while they cover
	// it, and the heart on offer only below full HP (a second, different stone in its place).

	[Fact]
	public void ShopPricesRefuseWhatTheCoinsDoNotCoverAndOfferTheHeartOnlyBelowFullHp()
	{
		StartRun();
		Game.AddCoinPoint(120);
		Game.StageClear();
		Wait(0.5f);
		Assert.False(Shown(Shop + "/heart"));
		Assert.True(Shown(Shop + "/stone2"));
		BuyButton.INGAME_ITEM stone = Find(Shop + "/stone1").GetComponent<BuyButton>().button_type;
		Assert.NotEqual(stone, Find(Shop + "/stone2").GetComponent<BuyButton>().button_type);
		Assert.Equal(135, Price("powerUp"));
		Assert.Equal(240, Price("powerUp2"));
		foreach (string name in new[] { "stone1", "stone2" })
		{
			BuyButton.INGAME_ITEM item = Find(Shop + "/" + name).GetComponent<BuyButton>().button_type;
			bool dearer = item == BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE || item == BuyButton.INGAME_ITEM.MAGIC_UPGRADE_CRITICAL;
			Assert.Equal(dearer ? 60 : 55, Price(name));
			Assert.Equal(Price(name).ToString(), Text(Shop + "/" + name + "/price"));
		}

		Assert.Equal("disabled: " + Shop + "/powerUp", Commands.Tap(Shop + "/powerUp"));
		Assert.Equal("disabled: " + Shop + "/powerUp2", Commands.Tap(Shop + "/powerUp2"));
		Assert.Equal(120, Coins);
		Tap(Shop + "/stone1");
		Tap(Shop + "/stone1");
		Assert.Equal(120 - 2 * Price("stone1"), Coins);
		Assert.Equal("disabled: " + Shop + "/stone1", Commands.Tap(Shop + "/stone1"));
		Assert.Equal("disabled: " + Shop + "/stone2", Commands.Tap(Shop + "/stone2"));
		Skip();

		ShotHitsTheHero();
		Assert.Equal(1, Game.GetPlayer().healthPoint);
		Game.AddCoinPoint(250);
		Game.StageClear();
		Wait(0.5f);
		Assert.True(Shown(Shop + "/heart"));
		Assert.False(Shown(Shop + "/stone2"));
		Assert.Equal("200", Text(Shop + "/heart/price"));
		Tap(Shop + "/heart");
		Assert.Equal(2, Game.GetPlayer().healthPoint);
		Assert.Equal(2, TicketTests.LitSprites("HUD/Hearts"));
		Assert.Equal(370 - 2 * Price("stone1") - 200, Coins);
	}
}
