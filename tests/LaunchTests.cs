using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LogoSceneLoadsTheGameSceneAfterItsDelay()
	{
		Engine.Reset();
		Engine.BeginScene();
		new GameObject("logo", typeof(NextScene));
		Engine.EndScene();

		Engine.RunSeconds(0.3f);
		Assert.Empty(Engine.LoadedLevels);
		Engine.RunSeconds(0.1f);
		Assert.Contains("shootingRpg", Engine.LoadedLevels);
	}
}
