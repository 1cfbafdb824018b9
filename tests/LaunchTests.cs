/*
 * Launch opens the lobby rather than the run's camera, and a crystal spend and the ticket count
 * both survive a restart.
 */
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchShowsTheLobbyWithTheSavedProfile()
	{
		Assert.True(Shown("Lobby Panel"));
		Assert.False(Shown("Game UI Root/Camera"));
		Assert.Equal("8,888,888", Text("Lobby Panel/crystal"));

		Data.DecreaseCrystalCount(888);
		Restart();

		Assert.Equal("8,888,000", Text("Lobby Panel/crystal"));
		Assert.Equal(6, Data.GetPlayTicket());
	}
}
