/*
 * Checks what lobby purchases do to the crystal balance and the save: permanent upgrades, hero
 * skins and the archer, play tickets, and crystals from the store. Each test starts from a fresh
 * save holding Start crystals. It often uses LeaveCrystals to set the balance to a price or to one
 * below it, and Restart to show that a purchase is kept. A price up to the balance is paid. One
 * crystal short, nothing is spent and StoreConnectPanel or the Purchase Panel's coin tab is shown
 * instead.
 */
using Xunit;
using Upgrade = DataManager.UPGRADE_TYPE;

/// <summary>What crystals buy in the lobby: permanent upgrades, hero skins, and crystals from the store.</summary>
public class CrystalShopTests : GameTest
{
	/// <summary>
	/// Balance of a fresh save; assertions compare spending against it.
	/// </summary>
	const int Start = 8888888;
	/// <summary>
	/// Path prefix of the knight's entries in the character panel's skin grid.
	/// </summary>
	const string Knight = "skin_grid/knight/";

	/// <summary>
	/// Takes away the difference from the current balance, so exactly count crystals remain: with
	/// 8888888 and count 1999, 8886889 are removed. BoostTests uses it too.
	/// </summary>
	internal static void LeaveCrystals(int count) { Data.DecreaseCrystalCount(Data.GetCrystalCount() - count); }

	[Fact]
	public void UpgradeIsBoughtWithCrystalsKeptAfterARestartAndRefusedWhenShort()
	{
		Tap("menu/upgrade");
		Assert.Equal("1,000", Text("Upgrade Panel/max_mana/price"));
		Tap("Upgrade Panel/max_mana");
		Assert.Equal(Start - 1000, Data.GetCrystalCount());
		// After the first grade the price doubles, from 1,000 to 2,000.
		Assert.Equal("2,000", Text("Upgrade Panel/max_mana/price"));

		Restart();
		Assert.Equal(1, Data.GetUpgrade(Upgrade.UPGRADE_MAX_MANA));
		// 1999 is one short of the 2,000 second grade, so the tap below spends nothing, the grade
		// stays 1 and the store is offered.
		LeaveCrystals(1999);
		Tap("menu/upgrade");
		Tap("Upgrade Panel/max_mana");
		Assert.Equal(1999, Data.GetCrystalCount());
		Assert.Equal(1, Data.GetUpgrade(Upgrade.UPGRADE_MAX_MANA));
		Assert.True(Shown("StoreConnectPanel/crystal"));
	}

	[Fact]
	public void SkinIsBoughtAndSelectedThenTheHeroAndSkinAreSwitchedAndKept()
	{
		Tap("Lobby Panel/character");
		// Items not yet bought have disabled buttons; only their buy buttons work.
		Assert.False(Find("skin_grid/archer/default").GetComponent<UIButton>().isEnabled);
		Assert.False(Find(Knight + "skin_1").GetComponent<UIButton>().isEnabled);
		Tap(Knight + "skin_1/buy");
		Assert.Equal("Buy Blood Knight for 30000 crystals?", Text("Popup Panel/label"));
		Tap("Popup Panel/yes");
		Assert.Equal(Start - 30000, Data.GetCrystalCount());
		// Buying also selects the skin: it becomes the current character and the hero's bones get
		// replacement textures.
		Assert.Equal((byte)CharacterManager.CHARACTER_SKIN.SKIN_KNIGHT_1, Data.GetCurrentCharacter());
		Assert.NotEmpty(Game.GetPlayer().playerGameObject.replacedBoneTextures);
		Assert.False(Shown(Knight + "skin_1/buy"));

		Tap(Knight + "default");
		// The knight's default look is character 0 and uses no replaced textures.
		Assert.Equal(0, Data.GetCurrentCharacter());
		Assert.Empty(Game.GetPlayer().playerGameObject.replacedBoneTextures);
		// The skin is selected again, so the restart below checks that the choice and the purchase
		// were saved.
		Tap(Knight + "skin_1");

		Restart();
		Assert.Equal((byte)CharacterManager.CHARACTER_SKIN.SKIN_KNIGHT_1, Data.GetCurrentCharacter());
		Assert.NotEmpty(Game.GetPlayer().playerGameObject.replacedBoneTextures);
		Tap("Lobby Panel/character");
		Assert.True(Find(Knight + "skin_1").GetComponent<UIButton>().isEnabled);
		Assert.Equal(Start - 30000, Data.GetCrystalCount());
	}

	[Fact]
	public void HeroIsOfferedTheStoreWhenShortThenBoughtPickedKeptAndItsObjectiveClearsAtTheNextGameOver()
	{
		const string Archer = "skin_grid/archer/default";
		// 19999 is one short of the archer's 20000, so buy offers the store with no confirmation
		// popup. One added crystal then makes the balance equal to the price, and the purchase
		// leaves 0.
		LeaveCrystals(19999);
		Tap("Lobby Panel/character");
		Tap(Archer + "/buy");
		Assert.False(Shown("Popup Panel"));
		Assert.True(Shown("StoreConnectPanel/crystal"));
		Data.AddCrystalCount(1);
		Tap(Archer + "/buy");
		Assert.Equal("Buy Archer for 20000 crystals?", Text("Popup Panel/label"));
		Tap("Popup Panel/yes");
		Assert.Equal(0, Data.GetCrystalCount());
		Tap(Archer);
		Assert.Equal((byte)CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER, Data.GetCurrentCharacter());
		StartRun();
		Wait(0.5f);
		Assert.All(HeroTests.Live("MyMissile"), shot => Assert.StartsWith("ArrowShot", shot.name));
		Assert.NotEmpty(HeroTests.Live("MyMissile"));
		// Two enemy shots 1.6 s apart make the hero fall; the 3 s that follow let game over record
		// the character-change objective.
		StageClearTests.ShotHitsTheHero();
		Wait(1.6f);
		StageClearTests.ShotHitsTheHero();
		Wait(3f);
		Assert.True(Game.GetStatisticsManager().GetTotalObjectiveList()[(int)StatisticsManager.totalObjectiveIndex.OBJECTIVE_CHARACTER_CHANGE].bClear);

		Restart();
		Assert.Equal((byte)CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER, Data.GetCurrentCharacter());
		Assert.True(Data.GetCharacterUnlock(CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER));
	}

	[Fact]
	public void ARunWithTheKnightsSkinStartsWithOneMoreHeart()
	{
		Tap("Lobby Panel/character");
		Tap(Knight + "skin_1/buy");
		Tap("Popup Panel/yes");
		StartRun();
		Assert.Equal(Game.GetPlayer().startMaxHP + 1, Game.GetPlayer().healthPoint);
		Assert.Equal(3, TicketTests.LitSprites("HUD/Hearts"));
	}

	[Fact]
	public void UnpaidCrystalPurchaseShowsTheFailureAndKeepsCrystalsAPaidOneAddsThem()
	{
		Tap("Lobby Panel/store");
		Tap("Purchase Panel/coin/crystal_one");
		// Nothing completes this payment, so the failure popup shows, the block overlay is hidden
		// again and the balance is unchanged.
		Wait(0.1f);
		Assert.Equal("Purchase of crystal_one failed: no payment was made.", Text("Popup Panel/label"));
		Assert.True(Shown("Popup Panel"));
		Assert.False(Shown("Purchase Panel/block"));
		Assert.Equal(Start, Data.GetCrystalCount());

		Tap("Purchase Panel/coin/crystal_two");
		// Completes the pending crystal_two payment, which adds 10000 crystals and is still in the
		// save after the restart.
		GoogleIAB.CompletePurchaseForTest("crystal_two");
		Wait(0.1f);
		Assert.Equal("10000 crystals have been added. Thank you!", Text("Popup Panel/label"));
		Assert.False(Shown("Purchase Panel/block"));
		Restart();
		Assert.Equal(Start + 10000, Data.GetCrystalCount());
	}

	[Fact]
	public void TicketsAreBoughtWithCrystalsWhenNoneAreLeftKeptAfterARestartAndRefusedWhenShort()
	{
		for (int i = 0; i < 6; i++) Data.DecreasePlayTicket();
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		// With no tickets, starting opens the store offer; tickets_6 costs 5000 crystals and gives
		// six tickets.
		Tap("StoreConnectPanel/yes");
		Tap("Purchase Panel/ticket/tickets_6");
		Assert.Equal(6, Data.GetPlayTicket());
		Assert.Equal(Start - 5000, Data.GetCrystalCount());
		Tap("Purchase Panel/back");
		Tap("Boost Panel/start");
		for (int page = 0; page < 5; page++) Tap("Tutorial Panel/next");
		Wait(1f);
		Assert.True(Game.bGameStart);

		Restart();
		// The run used one of the six tickets.
		Assert.Equal(5, TicketTests.LitSprites("Lobby Panel/tickets"));
		// One crystal short of the 5000 ticket price: the ticket count stays at 5 and the panel
		// switches to its coin tab.
		LeaveCrystals(4999);
		Tap("Lobby Panel/store");
		Tap("Purchase Panel/ticket tab");
		Tap("Purchase Panel/ticket/tickets_6");
		Assert.Equal(4999, Data.GetCrystalCount());
		Assert.Equal(5, Data.GetPlayTicket());
		Assert.True(Shown("Purchase Panel/coin"));
		Assert.False(Shown("Purchase Panel/ticket"));
	}

	// Rules: a price is paid only when it doesn't exceed the balance; above it, the store is offered instead.

	[Fact]
	public void PriceUpToTheBalanceIsPaidAboveItNothingIsSpentAndTheStoreIsOffered()
	{
		// A balance equal to the 1000 EXP grade price is paid in full, down to 0.
		LeaveCrystals(1000);
		Tap("menu/upgrade");
		Tap("Upgrade Panel/exp");
		Assert.Equal(0, Data.GetCrystalCount());
		Assert.Equal(1, Data.GetUpgrade(Upgrade.UPGRADE_EXP));
		Tap("Upgrade Panel/back");
		Wait(0.5f);

		Data.AddCrystalCount(30000);
		Tap("Lobby Panel/character");
		Tap(Knight + "skin_1/buy");
		Assert.True(Shown("Popup Panel"));
		// One crystal is removed while the confirmation is open, so the balance is short when yes
		// is tapped. Nothing is spent, the skin stays locked and the selection is unchanged.
		Data.DecreaseCrystalCount(1);
		Tap("Popup Panel/yes");
		Wait(0.5f);
		Assert.Equal(29999, Data.GetCrystalCount());
		Assert.False(Data.GetCharacterSkinUnlock(CharacterManager.CHARACTER_SKIN.SKIN_KNIGHT_1));
		Assert.Equal(0, Data.GetCurrentCharacter());

		// Now short of the price, buy skips the popup and offers the store, whose yes opens the
		// coin tab.
		Tap(Knight + "skin_1/buy");
		Assert.False(Shown("Popup Panel"));
		Assert.True(Shown("StoreConnectPanel/crystal"));
		Tap("StoreConnectPanel/yes");
		Assert.True(Shown("Purchase Panel/coin"));
		Assert.False(Shown("Purchase Panel/ticket"));
		Assert.Equal(29999, Data.GetCrystalCount());
	}
}
