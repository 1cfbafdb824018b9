/*
 * Binds a checkbox to the stored vibrate setting. OnEnable shows the value, and each toggle saves
 * it and relabels the Label child.
 */
using UnityEngine;

public class VibrateOnCheckBox : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		GetComponent<UICheckbox>().isChecked = DataManager.Instance.GetVibrate();
	}
	
	void OnActivate(bool _enable)
	{		
		DataManager.Instance.SetVibrate(_enable);		
		
		// Label text is fixed English, not localized.
		if(_enable == true)
		{
			transform.FindChild("Label").GetComponent<UILabel>().text = "Vibrate On";	
		}
		else
		{
			transform.FindChild("Label").GetComponent<UILabel>().text = "Vibrate Off";	
		}
	}
}
