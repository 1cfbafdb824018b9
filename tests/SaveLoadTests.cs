/*
 * Changes what the game keeps, either through DataManager or by playing a run, then calls Restart
 * and reads each value back. There is one test for each save file named in the summary. In the
 * statistics test the score is added after StatisticSave and is still expected after the restart.
 */
using Xunit;
using Hero = CharacterManager.CHARACTER_INDEX;
using Skin = CharacterManager.CHARACTER_SKIN;
using Upgrade = DataManager.UPGRADE_TYPE;

/// <summary>Everything the game keeps (user.moon, option.moon, one file a hero, statistics.moon) is there after a restart.</summary>
public class SaveLoadTests : GameTest
{
	[Fact]
	public void WhatARunChangedIsStillThereAfterARestart()
	{
		RunStartTests.PlayARunToTheEnd();
		int crystals = Data.GetCrystalCount();
		int best = Game.GetStatisticsManager().GetBestScore();
		// 8888888 is a fresh profile's crystal count, so the finished run must add to it.
		Assert.True(crystals > 8888888, "no crystal reward");
		Assert.True(best > 0, "no best score");

		Restart();

		Assert.Equal(string.Format("{0:N0}", crystals), Text("Lobby Panel/crystal"));
		// One ticket spent out of six.
		Assert.Equal(5, Data.GetPlayTicket());
		Tap("Lobby Panel/menu/statistics");
		Assert.Equal("1", Text("Statistics Panel/gamecount"));
		Assert.Equal(string.Format("{0:N0}", best), Text("Statistics Panel/bestscore/knight"));
	}

	[Fact]
	public void TheUserFileKeepsCrystalsHeroSkinsAndAccountFlags()
	{
		Data.DecreaseCrystalCount(1234);
		Data.SkinUnlock(Skin.SKIN_ARCHER_1);
		Data.CharacterSelect((byte)Hero.CHARACTER_MAGICIAN);
		Data.SetRecordCheckBox(true);
		Data.FacebookLikeIt();
		Data.FirstLogin();
		Data.SetDailyScore(5000);
		Data.SaveRegistKiiAccount("kii-user", "kii-password");

		Restart();

		Assert.Equal(8888888 - 1234, Data.GetCrystalCount());
		Assert.True(Data.GetCharacterSkinUnlock(Skin.SKIN_ARCHER_1));
		// Unlocking one skin leaves the other skins locked.
		Assert.False(Data.GetCharacterSkinUnlock(Skin.SKIN_KNIGHT_1));
		Assert.Equal(Hero.CHARACTER_MAGICIAN, Game.GetPlayer().characterIndex);
		// The selected hero also sets the lobby's face sprite.
		Assert.Equal("char_face_wizard", Find("Lobby Panel/character/face").GetComponent<UISprite>().spriteName);
		Assert.True(Data.IsRecordCheckBox());
		Assert.True(Data.GetFacebookLike());
		Assert.False(Data.IsFirstLogin());
		Assert.Equal(5000, Data.GetDailyScore());
		Assert.True(Data.IsRegistKiiAccount("kii-user"));
	}

	[Fact]
	public void TheOptionFileStartsWithDefaultsAndKeepsWhatWasSet()
	{
		Assert.True(Data.GetMusic() && Data.GetSFX() && Data.GetVibrate());
		// Defaults: music, sound effects and vibration on, control speed 2.
		Assert.Equal(2, Data.GetControlSpeed());

		Data.SetMusic(false);
		Data.SetSFX(false);
		Data.SetVibrate(false);
		Data.SetControlSpeed(5);
		Restart();

		Assert.False(Data.GetMusic() || Data.GetSFX() || Data.GetVibrate());
		Assert.Equal(5, Data.GetControlSpeed());
	}

	[Fact]
	public void EachHeroFileKeepsItsOwnUpgradesAndSkinsShareTheirHeros()
	{
		Data.Upgrade(Upgrade.UPGRADE_MAX_MANA, 3);
		Data.CharacterSelect((byte)Hero.CHARACTER_MAGICIAN);
		Data.Upgrade(Upgrade.UPGRADE_EXP, 2);
		// A skin index passed to CharacterSelect selects its hero's file, so upgrades bought with
		// SKIN_ARCHER_1 land on CHARACTER_ARCHER.
		Data.CharacterSelect((byte)Skin.SKIN_ARCHER_1);
		Data.Upgrade(Upgrade.UPGRADE_ITEM, 4);

		Restart();

		Assert.Equal(3, Data.GetUpgrade(Hero.CHARACTER_KNIGHT, Upgrade.UPGRADE_MAX_MANA));
		Assert.Equal(2, Data.GetUpgrade(Hero.CHARACTER_MAGICIAN, Upgrade.UPGRADE_EXP));
		Assert.Equal(4, Data.GetUpgrade(Hero.CHARACTER_ARCHER, Upgrade.UPGRADE_ITEM));
		// GetUpgrade with one argument reads the selected hero, which is still the archer after
		// the restart.
		Assert.Equal(4, Data.GetUpgrade(Upgrade.UPGRADE_ITEM));
		// Upgrades never bought read 0 for each hero.
		Assert.Equal(0, Data.GetUpgrade(Hero.CHARACTER_KNIGHT, Upgrade.UPGRADE_EXP));
		Assert.Equal(0, Data.GetUpgrade(Hero.CHARACTER_ARCHER, Upgrade.UPGRADE_MAX_MANA));
	}

	[Fact]
	public void TheStatisticsFileKeepsTotalsAndBestScores()
	{
		StatisticsManager stats = Game.GetStatisticsManager();
		stats.AddGameOverCount();
		stats.AddCrystalCount(300);
		stats.AddPlayTime(5400f);
		Data.StatisticSave();
		// With the knight selected, as in a fresh profile, this score becomes both the best score
		// and the knight's score.
		stats.AddScore(7000);

		Restart();

		stats = Game.GetStatisticsManager();
		Assert.Equal(1, stats.GetGameCount());
		Assert.Equal(300, stats.GetTotalCrystalCount());
		Assert.Equal(5400f, stats.GetPlayTime());
		Assert.Equal(7000, stats.GetBestScore());
		Assert.Equal(7000, stats.GetKnightScore());
		Assert.Equal(0, stats.GetArcherScore());
	}
}
