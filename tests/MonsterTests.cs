using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Index = MonsterBase.MonsterIndex;

/// <summary>Monsters come from the stage's pool at the spawner's level, labelled, and shoot at the hero.</summary>
public class MonsterTests : GameTest
{
	[Fact]
	public void FirstStageMonstersSpawnAtLevelOneWithTheirLabelAndShootDownAtTheHero()
	{
		StartRun();
		Game.GetPlayer().healthPoint = 20;
		Wait(6f);

		List<GameObject> monsters = HeroTests.Live("Monster");
		Assert.NotEmpty(monsters);
		// the first wave is the outside-archer pattern: its inner archers, this early, come as runners
		Assert.Contains(monsters, go => go.GetComponent<MonsterBase>().monsterType == MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER);
		Index[] firstStage = { Index.ANGRY_BIRD, Index.ZOMBI, Index.SKELETON_CHANG, Index.SKELETON_ARCHER };
		List<string> labels = new List<string>();
		foreach (Transform label in Find("HUD/FloatingUI").transform)
			if (label.name == "LevelLabel(Clone)" && label.gameObject.activeSelf) labels.Add(label.GetComponent<UILabel>().text);
		Assert.Equal(monsters.Count, labels.Count);
		Assert.All(labels, label => Assert.Equal("Lv.1", label));
		foreach (GameObject go in monsters)
		{
			MonsterBase monster = go.GetComponent<MonsterBase>();
			Assert.Contains(monster.monsterIndex, firstStage);
			Assert.Equal(1, monster.level);
		}

		List<GameObject> shots = HeroTests.Live("EnemyMissile");
		Assert.NotEmpty(shots);
		Dictionary<GameObject, float> heights = new Dictionary<GameObject, float>();
		foreach (GameObject shot in shots) heights[shot] = shot.transform.position.y;
		Wait(0.1f);
		foreach (GameObject shot in shots)
			if (shot.activeSelf) Assert.True(shot.transform.position.y < heights[shot], "an enemy shot does not fly down");
	}

	// Rules: a zombie walks in bursts; knocked back, it pauses for its whole stop time from the knockback's end.

	[Fact]
	public void AZombieKnockedBackLateInItsWalkPausesForItsStopTime()
	{
		StartRun();
		ZombiMonster zombie = null;
		for (int frame = 0; frame < 600 && zombie == null; frame++)
		{
			Wait(1f / 60f);
			GameObject go = HeroTests.Live("Monster").Find(m => m.GetComponent<ZombiMonster>() != null);
			if (go != null) zombie = go.GetComponent<ZombiMonster>();
		}
		Assert.True(zombie != null, "no zombie came");
		float top = zombie.transform.position.y;
		Wait(2.5f); // most of its first three-second walk
		float y = zombie.transform.position.y;
		Assert.InRange(y, Game.GetPlayerPosition().y + 200f, top - 1f);

		zombie.SetKnockBack(Vector3.up);
		Wait(0.3f);
		Vector3 stopped = zombie.transform.position;
		Assert.True(stopped.y > y, "no knockback");
		Wait(0.6f);
		Assert.Equal(stopped, zombie.transform.position);
	}
}
