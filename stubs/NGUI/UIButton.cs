// Stand-in for NGUI's UIButton and UIImageButton. UIButton.isEnabled is its object's Collider being
// enabled: the host delivers no tap to an object whose collider is off. Not NGUI's code; written from the callers.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c != null && c.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}
}

/// <summary>Only its enabled flag is used (UpgradeObject); image swapping has nothing to draw here.</summary>
public class UIImageButton : MonoBehaviour
{
}
