// Stand-in for NGUI's UIButtonMessage: on a click, sends functionName (with the clicked object as its
// argument; methods without a parameter get it too) to target, or to its own object when target is
// null. Not NGUI's code; written from the callers.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject);
	}
}
