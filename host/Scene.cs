using UnityEngine;

/// <summary>
/// Loads the game as the device would: the logo scene, whose NextScene asks for "shootingRpg", then the
/// game scene, built in code with the game's own classes (GameScene: managers, camera, game UI and prefabs;
/// LobbyScene: the lobby UI).
/// </summary>
public static class Scene
{
	public const string GameSceneName = "shootingRpg";

	public static void Load()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject logo = new GameObject("Logo", typeof(NextScene));
		Engine.EndScene();
		while (!Engine.LoadedLevels.Contains(GameSceneName)) Engine.Frame();

		Object.Destroy(logo);
		Engine.Frame();
		Engine.BeginScene();
		GameScene.Build();
		LobbyScene.Build();
		Engine.EndScene();
		Engine.Frame();
	}
}
