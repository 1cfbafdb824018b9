/*
 * Drives the first start through the five-page tutorial, checking which page is shown, what the
 * next button says, and that the run begins only from the last page.
 */
using Xunit;

/// <summary>Before the first game the start goes through the tutorial's five pages, whose last one starts the run.</summary>
public class TutorialTests : GameTest
{
	const string NextLabel = "Tutorial Panel/next/Label";

	[Fact]
	public void TheFirstGameStartsFromTheTutorialsLastPage()
	{
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		Wait(1f);
		Assert.True(Shown("Tutorial Panel/page 1"));
		// One ticket is already gone while page 1 shows and the run has not started; the final
		// START leaves the count at 5, so no second ticket is spent.
		Assert.Equal(5, Data.GetPlayTicket());
		Assert.False(Game.bGameStart);

		for (int page = 2; page <= 5; page++)
		{
			Tap("Tutorial Panel/next");
			Assert.True(Shown("Tutorial Panel/page " + page));
			Assert.False(Shown("Tutorial Panel/page " + (page - 1)));
		}
		Assert.Equal("START", Text(NextLabel));
		Tap("Tutorial Panel/next");
		Wait(1f);

		Assert.False(Shown("Tutorial Panel"));
		Assert.True(Game.bGameStart);
		Assert.Equal(5, Data.GetPlayTicket());
	}

	[Fact]
	public void PagesArePickedByTheirBoxesAndTheBackKeyCannotSkipTheTutorial()
	{
		Tap("Lobby Panel/start");
		Tap("Boost Panel/start");
		Wait(1f);

		// The back key leaves the tutorial on page 1 and does not start the run.
		Commands.Key("Escape");
		Wait(1f);
		Assert.True(Shown("Tutorial Panel/page 1"));
		Assert.False(Game.bGameStart);

		Tap("Tutorial Panel/Checkbox 5");
		Assert.True(Shown("Tutorial Panel/page 5"));
		Assert.False(Shown("Tutorial Panel/page 1"));
		Assert.Equal("START", Text(NextLabel));
		// From page 3 the label reads NEXT, and three taps go to page 4, page 5, then start the
		// run.
		Tap("Tutorial Panel/Checkbox 3");
		Assert.Equal("NEXT", Text(NextLabel));
		Tap("Tutorial Panel/next");
		Tap("Tutorial Panel/next");
		Tap("Tutorial Panel/next");
		Wait(1f);
		Assert.True(Game.bGameStart);
	}
}
