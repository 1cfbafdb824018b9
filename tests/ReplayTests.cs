/*
 * Turns recording on, adds four game overs, and plays a run until the hero falls. It then checks
 * Everyplay's recording, pausing, metadata and sharing, the 1000-crystal reward for rating, and
 * the replay feed.
 */
using Xunit;

/// <summary>Replays recorded with Everyplay, and the rating question after a game.</summary>
public class ReplayTests : GameTest
{
	[Fact]
	public void RunIsRecordedPausedAndSharedAndRatingItPaysCrystals()
	{
		Tap("menu/option");
		Assert.Equal("", Commands.Check("Option Panel/record"));
		Tap("Option Panel/back");
		Wait(0.5f);
		for (int game = 0; game < 4; game++) Game.GetStatisticsManager().AddGameOverCount();

		StartRun();
		Assert.True(Everyplay.IsRecording());
		Tap("HUD/Pause");
		Assert.True(Everyplay.IsPaused());
		Tap("PausePanel/Resume");
		Assert.False(Everyplay.IsPaused());
		// Waits up to 120 s for the hero to fall, then 10 s more for the result panel and for the
		// recording to stop.
		for (int second = 0; second < 120 && Game.GetPlayer().healthPoint > 0; second++) Wait(1f);
		Wait(10f);
		Assert.False(Everyplay.IsRecording());
		Assert.Equal("Knight", Everyplay.SharedInstance.Metadata["character"]);
		Assert.True(Everyplay.SharedInstance.Metadata.ContainsKey("score"));
		Tap("ResultPanel/share");
		Assert.Equal("sharing modal", Everyplay.SharedInstance.Shown[0]);

		int crystals = Data.GetCrystalCount();
		// Answering the rating question with rate adds 1000 crystals.
		Assert.Equal("", Commands.Run("rate rate"));
		Assert.Equal(crystals + 1000, Data.GetCrystalCount());
		Tap("ResultPanel/back");
		Wait(1f);
		Tap("menu/replays");
		// The second screen Everyplay showed is the game's feed.
		Assert.Equal("/feed/game", Everyplay.SharedInstance.Shown[1]);
	}
}
