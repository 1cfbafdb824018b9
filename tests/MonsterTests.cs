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
}
