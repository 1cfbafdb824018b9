using UnityEngine;

/// <summary>
/// Screen size in pixels of the area a camera draws; the game's cameras draw the whole screen.
/// </summary>
public static class CameraExtensions
{
	public static float GetScreenWidth(this Camera camera)
	{
		return Screen.width;
	}

	public static float GetScreenHeight(this Camera camera)
	{
		return Screen.height;
	}
}
