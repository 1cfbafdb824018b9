using UnityEngine;
using Xunit;
using EnemyShot = MissileManager.ENEMY_MISSILE_TYPE;

/// <summary>After the giant, the first real boss: it comes at its distance, fights with its own shots and, beaten,
/// takes the map to the next stage and opens the shop again.</summary>
public class BossTests : GameTest
{
	static MonsterBase Boss()
	{
		GameObject boss = HeroTests.Live("Monster").Find(m => m.GetComponent<MonsterBase>().monsterType == MonsterBase.MonsterType.BOSS_MONSTER);
		return boss != null ? boss.GetComponent<MonsterBase>() : null;
	}

	[Fact]
	public void TheWolfComesAfterTheGiantShootsItsOwnShotsAndBeatenTakesTheMapToTheNextStage()
	{
		StartRun();
		Game.GetPlayer().healthPoint = 40;
		for (int i = 0; i < 600 && !Shown("MaintenancePanel/skip"); i++) Wait(0.1f);
		Tap("MaintenancePanel/skip");
		Assert.Equal(0, Game.GetStageClearCount());

		MonsterBase wolf = null;
		for (int i = 0; i < 900 && wolf == null; i++) { Wait(0.1f); wolf = Boss(); }
		Assert.IsType<WolfBoss>(wolf);
		Assert.True(Game.GetMoveDistance() > 250f);

		bool shot = false;
		for (int i = 0; i < 1200 && !Shown("MaintenancePanel"); i++)
		{
			Wait(0.1f);
			shot |= HeroTests.Live("EnemyMissile").Exists(go => go.GetComponent<EnemyMissile>().missileType == EnemyShot.WOLF_MISSILE);
		}
		Assert.True(shot, "the wolf never shot");
		Assert.True(Shown("MaintenancePanel"), "no shop after the wolf");
		Assert.False(wolf.gameObject.activeSelf);
		Assert.Equal(1, Game.GetStageClearCount());
		Assert.Equal(1, Game.GetStageNumber());
	}
}
