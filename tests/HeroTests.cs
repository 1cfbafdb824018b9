using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The hero in a run: moved by a sideways drag, firing by itself, a special attack on an upward swipe while the mana lasts.</summary>
public class HeroTests : GameTest
{
	/// <summary>The shown objects of the field carrying this tag (shots, drops, monsters, enemy shots).</summary>
	internal static List<GameObject> Live(string tag)
	{
		List<GameObject> live = new List<GameObject>();
		foreach (GameObject go in Engine.Roots())
			if (go.tag == tag && go.activeInHierarchy) live.Add(go);
		return live;
	}

	static float HeroX { get { return Game.GetPlayer().transform.position.x; } }

	[Fact]
	public void TheHeroMovesByDragFiresByItselfAndSwipesASpecialAttackWhileTheManaLasts()
	{
		StartRun();
		Player hero = Game.GetPlayer();
		Wait(0.5f);
		List<GameObject> shots = Live("MyMissile");
		Assert.True(shots.Count >= 2, "the hero does not fire by itself");
		Assert.All(shots, shot => Assert.True(shot.transform.position.y > hero.transform.position.y));

		float x = HeroX;
		Commands.Drag(120f, 0f);
		Assert.InRange(HeroX, x + 30f, x + 60f);
		Commands.Drag(-3000f, 0f);
		Assert.Equal(Game.minScreenX, HeroX);
		Wait(0.5f);
		Assert.All(Live("MyMissile").FindAll(shot => shot.transform.position.y < hero.transform.position.y + 100f),
			shot => Assert.Equal(Game.minScreenX, shot.transform.position.x));

		UISlicedSprite gauge = hero.SpecialAttackGaugeBar.foreground.GetComponent<UISlicedSprite>();
		Assert.Equal(new Color(0.33f, 1f, 1f, 1f), gauge.color);
		Commands.SwipeUp();
		Assert.Single(Live("SpecialMissile"));
		Assert.Equal(1, Game.GetStatisticsManager().GetCurrentSkillCount());
		Assert.Equal(Color.red, gauge.color);
		Assert.InRange(hero.SpecialAttackGaugeBar.sliderValue, 0.45f, 0.5f);

		Wait(0.6f);
		Commands.SwipeUp();
		Assert.Equal(1, Game.GetStatisticsManager().GetCurrentSkillCount());
		Wait(0.6f);
		Assert.Equal(Color.blue, gauge.color);
		Commands.SwipeUp();
		Assert.Equal(2, Game.GetStatisticsManager().GetCurrentSkillCount());
		Assert.Single(Live("SpecialMissile"));
	}
}
