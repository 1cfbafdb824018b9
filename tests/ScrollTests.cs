using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The field scrolls up at 5 m a second: map pieces follow each other under the screen, the distance and its score count up.</summary>
public class ScrollTests : GameTest
{
	/// <summary>The shown map pieces as (bottom, top) world heights.</summary>
	static List<KeyValuePair<float, float>> Ground()
	{
		List<KeyValuePair<float, float>> pieces = new List<KeyValuePair<float, float>>();
		foreach (GameObject go in Engine.Roots())
		{
			BackgroundCheck piece = go.GetComponent<BackgroundCheck>();
			if (piece != null && go.activeInHierarchy)
				pieces.Add(new KeyValuePair<float, float>(go.transform.position.y - piece.mapHeight / 2, go.transform.position.y + piece.mapHeight / 2));
		}
		return pieces;
	}

	/// <summary>Whether the shown pieces leave no gap from the screen's bottom to its top.</summary>
	static bool GroundCoversTheScreen()
	{
		float y = Find("Main Camera").transform.position.y - Screen.height / 2;
		float top = y + Screen.height;
		bool extended = true;
		while (y < top && extended)
		{
			extended = false;
			foreach (KeyValuePair<float, float> piece in Ground())
				if (piece.Key <= y && piece.Value > y) { y = piece.Value; extended = true; }
		}
		return y >= top;
	}

	[Fact]
	public void ScrollingLaysMapPiecesAheadCountsTheDistanceAndScoresItAt48PointsAMetre()
	{
		StartRun();
		Game.GetPlayer().healthPoint = 20;
		float distance = Game.GetMoveDistance();
		int score = Game.GetScore();
		Wait(2f);
		Assert.Equal(distance + 10f, Game.GetMoveDistance(), 2);
		Assert.Equal(score + 480, Game.GetScore());
		Assert.Equal(string.Format("{0:F1}m", Game.GetMoveDistance()), Text("HUD/Distance"));
		Assert.Equal("Score " + Game.GetScore(), Text("HUD/Score"));

		List<KeyValuePair<float, float>> first = Ground();
		for (int second = 0; second < 20; second++)
		{
			Wait(1f);
			Assert.True(GroundCoversTheScreen(), "a gap in the ground after " + second + " s");
		}
		Assert.InRange(Game.GetMoveDistance(), distance + 100f, distance + 110.1f);
		Assert.Equal(string.Format("{0:F1}m", Game.GetMoveDistance()), Text("HUD/Distance"));
		List<KeyValuePair<float, float>> now = Ground();
		Assert.InRange(now.Count, 2, 3);
		Assert.DoesNotContain(first[0], now);
	}
}
