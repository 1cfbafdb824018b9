// Stand-in for NGUI's UIButtonActivate: a click toggles the target's active state.
// Not NGUI's code; written from the callers.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;

	void OnClick()
	{
		if (target == null) return;
		if (target.activeSelf) target.SetActive(false);
		else NGUITools.Activate(target);
	}
}
