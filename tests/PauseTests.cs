/*
 * Pause taps the HUD button and checks that the panel is up with time frozen. The single test
 * walks one run through resume, retry and back to main, checking the time scale, music volume,
 * distance, camera and monsters after each step.
 */
using UnityEngine;
using Xunit;

/// <summary>The pause button stops the run under the pause panel; resume goes on, retry starts the run over, back to main returns to the lobby.</summary>
public class PauseTests : GameTest
{
	static float Music { get { return Game.GetSoundManager().GetMusicVolume(); } }

	static void Pause()
	{
		Tap("HUD/Pause");
		Wait(0.5f);
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheRunResumeGoesOnRetryStartsItOverAndBackToMainReturnsToTheLobby()
	{
		StartRun();
		Wait(2f);
		Pause();
		float distance = Game.GetMoveDistance();
		Vector3 camera = Find("Main Camera").transform.position;
		// Two frozen seconds move neither the distance nor the camera.
		Wait(2f);
		Assert.Equal(distance, Game.GetMoveDistance());
		Assert.Equal(camera, Find("Main Camera").transform.position);
		// Music drops to 0.2 while paused and goes back to 1 on resume.
		Assert.Equal(0.2f, Music);

		Tap("PausePanel/Resume");
		Wait(1f);
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Music);
		Assert.True(Game.GetMoveDistance() > distance);

		Wait(3f);
		Assert.True(Game.GetMoveDistance() > 20f);
		Pause();
		Tap("PausePanel/Retry");
		// Right after Retry the Resume button is disabled, so it cannot resume the old run.
		Assert.Equal("disabled: PausePanel/Resume", Commands.Tap("PausePanel/Resume"));
		Wait(1f);
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.bGameStart);
		Assert.InRange(Game.GetMoveDistance(), 0.1f, 5f);
		// A fresh run scores 48 points a metre from zero, so the score equals distance × 48,
		// rounded to whole points.
		Assert.Equal(Game.GetMoveDistance() * 48, Game.GetScore(), 0);
		// No monster from the old run is left.
		Assert.Empty(HeroTests.Live("Monster"));

		Pause();
		Tap("PausePanel/BackToMain");
		Wait(1f);
		Assert.False(Game.bGameStart);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Assert.False(Shown("Game UI Root/Camera"));
		Assert.True(Shown("Lobby Panel"));
		Assert.False(Game.GetPlayer().gameObject.activeSelf);
		Assert.Empty(HeroTests.Live("Monster"));
		Assert.False(Shown("ResultPanel"));
	}
}
