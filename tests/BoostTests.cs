using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Kind = BattleItemManager.ITEM_KIND;

/// <summary>
/// Boosts bought on the Boost Panel before a run. Their buttons are not in src, so a test does what they would:
/// sets GameManager.boostData and puts the price on the panel's CrystalCheckOutLabel.
/// </summary>
public class BoostTests : GameTest
{
	const int Price = 1000;

	static CrystalCheckOutLabel CheckOut { get { return Find("Boost Panel/crystal").GetComponent<CrystalCheckOutLabel>(); } }

	static void Buy(Kind kind)
	{
		Game.boostData[(int)kind] = true;
		CheckOut.OnCheckOut(Price);
	}

	/// <summary>The rest of GameTest.StartRun, from the open Boost Panel, and a second of the run: its first shots in flight.</summary>
	static void StartFromTheBoostPanel()
	{
		Tap("Boost Panel/start");
		Wait(0.5f);
		for (int page = 0; page < 5; page++) Tap("Tutorial Panel/next");
		Wait(1f);
		Assert.True(Game.bGameStart, "the run did not start");
		Wait(1f);
	}

	/// <summary>The hero's shots in flight, by height.</summary>
	static Dictionary<float, int> ShotsByHeight()
	{
		Dictionary<float, int> shots = new Dictionary<float, int>();
		foreach (GameObject go in Engine.Roots())
			if (go.tag == "MyMissile" && go.activeInHierarchy)
			{
				float y = (float)System.Math.Round(go.transform.position.y);
				shots[y] = shots.ContainsKey(y) ? shots[y] + 1 : 1;
			}
		return shots;
	}

	[Fact]
	public void BoostsBoughtBeforeARunApplyAtItsStart()
	{
		Tap("Lobby Panel/start");
		foreach (Kind kind in new[] { Kind.KIND_RECOVERY_HP, Kind.KIND_LEVELUP, Kind.KIND_MAGNET, Kind.KIND_DOUBLESHOT }) Buy(kind);
		Wait(1f);
		Assert.Equal(string.Format("{0:N0}", 8888888 - 4 * Price), Text("Boost Panel/crystal"));

		StartFromTheBoostPanel();

		Assert.Equal(8888888 - 4 * Price, Data.GetCrystalCount());
		Player hero = Game.GetPlayer();
		Assert.Equal(3, hero.healthPoint);
		Assert.Equal(3, TicketTests.LitSprites("HUD/Hearts"));
		Assert.Equal(4, Game.GetPlayerLevel());
		Assert.Equal("Lv. 4", Text("HUD/FloatingUI/PlayerLevel"));
		Assert.True(hero.IsMagnet());
		Assert.Contains(2, ShotsByHeight().Values);
		Assert.DoesNotContain(true, Game.boostData);

		Restart();
		Assert.Equal(8888888 - 4 * Price, Data.GetCrystalCount());
	}

	[Fact]
	public void ACancelledBoostIsNeitherChargedNorApplied()
	{
		Tap("Lobby Panel/start");
		CheckOut.OnCancleCheckOut(Price);
		Buy(Kind.KIND_RECOVERY_HP);
		Game.boostData[(int)Kind.KIND_LEVELUP] = true;
		CheckOut.OnCheckOut(Price);
		Game.boostData[(int)Kind.KIND_LEVELUP] = false;
		CheckOut.OnCancleCheckOut(Price);
		Wait(1f);
		Assert.Equal(string.Format("{0:N0}", 8888888 - Price), Text("Boost Panel/crystal"));

		StartFromTheBoostPanel();

		Assert.Equal(8888888 - Price, Data.GetCrystalCount());
		Assert.Equal(3, Game.GetPlayer().healthPoint);
		Assert.Equal(1, Game.GetPlayerLevel());
		Assert.False(Game.GetPlayer().IsMagnet());
		Assert.DoesNotContain(2, ShotsByHeight().Values);
	}
}
