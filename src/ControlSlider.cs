using UnityEngine;

public class ControlSlider : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Maps slider 0..1 onto speed 1..5, for example 0.5 gives 1 + 2 = 3.
	/// </summary>
	void OnSliderChange(float val)
	{
		byte value = (byte)(1 + (int)(val * 4f));
		DataManager.Instance.SetControlSpeed(value);
	}
	
	void OnEnable()
	{
		// Inverse of the slider mapping, so speed 3 shows as 0.5.
		float value = (DataManager.Instance.GetControlSpeed() - 1) * 0.25f;
		GetComponent<UISlider>().sliderValue = value;
	}
}
