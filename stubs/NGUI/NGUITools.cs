// Stand-in for NGUI's NGUITools: the sound volume setting and the camera that draws a layer.
// Not NGUI's code; written from the callers.
using UnityEngine;

public static class NGUITools
{
	static float mSoundVolume = 1f;

	/// <summary>Kept in memory; nothing is played through it here.</summary>
	public static float soundVolume
	{
		get { return mSoundVolume; }
		set { mSoundVolume = value; }
	}

	/// <summary>The first active, enabled Camera whose cullingMask includes the layer; else the first such Camera at all.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera any = null;
		foreach (GameObject root in Engine.Roots())
		{
			Camera found = FindCamera(root.transform, mask, ref any);
			if (found != null) return found;
		}
		return any;
	}

	static Camera FindCamera(Transform t, int mask, ref Camera any)
	{
		Camera cam = t.GetComponent<Camera>();
		if (cam != null && (cam.cullingMask & mask) != 0)
		{
			if (cam.enabled && cam.gameObject.activeInHierarchy) return cam;
			if (any == null) any = cam;
		}
		foreach (Transform child in t)
		{
			Camera found = FindCamera(child, mask, ref any);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// Turns an object on as NGUI's buttons do: its own flag, and its children's too when all of them are
	/// off (a panel hidden with SetActiveRecursively(false) comes back whole).
	/// </summary>
	internal static void Activate(GameObject go)
	{
		bool childOn = false;
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) childOn = true;
		if (go.transform.childCount > 0 && !childOn) go.SetActiveRecursively(true);
		else go.SetActive(true);
	}
}
