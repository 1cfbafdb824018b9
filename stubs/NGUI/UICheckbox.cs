// Stand-in for NGUI's UICheckbox: keeps a checked state, sends OnActivate(bool) to the scripts on its
// object when the state changes, and toggles on a click. Not NGUI's code; written from the callers.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	/// <summary>
	/// When set, the box is one of a radio group: checking it unchecks the other boxes under this root,
	/// and a click on it while checked leaves it checked (tabs and pages: PurchaseCheckbox, TutorialPanel).
	/// </summary>
	public Transform radioButtonRoot;

	[SerializeField] bool mChecked;

	/// <summary>Scene setup: the state the box starts in, set without sending OnActivate.</summary>
	public bool startsChecked
	{
		get { return mChecked; }
		set { mChecked = value; }
	}

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (value && radioButtonRoot != null) UncheckOthers(radioButtonRoot);
			gameObject.SendMessage("OnActivate", value);
		}
	}

	void UncheckOthers(Transform t)
	{
		foreach (Transform child in t)
		{
			UICheckbox other = child.GetComponent<UICheckbox>();
			if (other != null && other != this && other.radioButtonRoot == radioButtonRoot) other.isChecked = false;
			UncheckOthers(child);
		}
	}

	void OnClick()
	{
		if (!enabled) return;
		if (radioButtonRoot != null && mChecked) return;
		isChecked = !mChecked;
	}
}
