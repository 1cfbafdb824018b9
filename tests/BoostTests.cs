using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Boosts bought on the Boost Panel before a run: each a checkbox (BattleItemManager) that sets
/// GameManager.boostData and puts its price on the panel's CrystalCheckOutLabel.
/// </summary>
public class BoostTests : GameTest
{
	const int Prices = 1000 + 2000 + 1000 + 1500;

	static void Pick(string boost) { Assert.Equal("", Commands.Check("Boost Panel/" + boost)); }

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
	public void BoostsPickedBeforeARunApplyAtItsStart()
	{
		Tap("Lobby Panel/start");
		foreach (string boost in new[] { "hp", "levelup", "magnet", "doubleshot" }) Pick(boost);
		Wait(2f);
		Assert.Equal(string.Format("{0:N0}", 8888888 - Prices), Text("Boost Panel/crystal"));

		StartFromTheBoostPanel();

		Assert.Equal(8888888 - Prices, Data.GetCrystalCount());
		Player hero = Game.GetPlayer();
		Assert.Equal(3, hero.healthPoint);
		Assert.Equal(3, TicketTests.LitSprites("HUD/Hearts"));
		Assert.Equal(4, Game.GetPlayerLevel());
		Assert.Equal("Lv. 4", Text("HUD/FloatingUI/PlayerLevel"));
		Assert.True(hero.IsMagnet());
		Assert.Contains(2, ShotsByHeight().Values);
		Assert.DoesNotContain(true, Game.boostData);

		Restart();
		Assert.Equal(8888888 - Prices, Data.GetCrystalCount());
	}

	[Fact]
	public void UnpickedOrTooDearBoostsAreNeitherChargedNorApplied()
	{
		CrystalShopTests.LeaveCrystals(2500);
		Tap("Lobby Panel/start");
		Pick("magnet");
		Pick("magnet");
		Pick("levelup");
		Pick("hp");
		Wait(1f);
		Assert.Equal("500", Text("Boost Panel/crystal"));
		Assert.False(Find("Boost Panel/hp").GetComponent<UICheckbox>().isChecked);
		Tap("Boost Panel/back");
		Wait(1f);
		Tap("Lobby Panel/start");

		StartFromTheBoostPanel();

		Assert.Equal(2500, Data.GetCrystalCount());
		Assert.Equal(2, Game.GetPlayer().healthPoint);
		Assert.Equal(1, Game.GetPlayerLevel());
		Assert.False(Game.GetPlayer().IsMagnet());
		Assert.DoesNotContain(2, ShotsByHeight().Values);
	}
}
