// Stand-in for NGUI's UISlider: keeps a value from 0 to 1 and sends OnSliderChange(float) to the
// scripts on its object when the value changes. Not NGUI's code; written from the callers.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>The bar's filled part; the callers read its widget. Nothing is resized here.</summary>
	public Transform foreground;

	[SerializeField] float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			gameObject.SendMessage("OnSliderChange", v);
		}
	}
}
