/*
 * Binds a checkbox to the sound-effects setting. OnEnable shows the stored value, and each toggle
 * saves it, passes it to the sound manager if one exists, relabels the child and sets the NGUI
 * sound volume.
 */
using UnityEngine;

public class SfxOnCheckBox : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		GetComponent<UICheckbox>().isChecked = DataManager.Instance.GetSFX();
	}
	
	void OnActivate(bool _enable)
	{		
		DataManager.Instance.SetSFX(_enable);
		if (GameManager.Instance.GetSoundManager()) {
			GameManager.Instance.GetSoundManager().SetSFX(_enable);
		}
		
		// Without a Label child, the method returns after saving and skips the volume change.
		if(transform.FindChild("Label") == null)return;
		if(_enable)
		{			
			transform.FindChild("Label").GetComponent<UILabel>().text = "On";
			
			// Volume changes only from exactly 0 to 1, so other levels are kept.
			if(NGUITools.soundVolume == 0)	NGUITools.soundVolume = 1;
		}
		else
		{
			transform.FindChild("Label").GetComponent<UILabel>().text = "Off";
			
			// mute
			if(NGUITools.soundVolume == 1)	NGUITools.soundVolume = 0;
		}
	}
}
