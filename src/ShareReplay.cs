/*
 * Opens Everyplay's sharing dialog when recording is enabled and the game feed otherwise, and
 * hides mylabel each frame while recording is off.
 */
using UnityEngine;

public class ShareReplay : MonoBehaviour {
	
	public GameObject mylabel;
	
	// Update is called once per frame
	void Update () {
		
		if(DataManager.Instance.IsRecordCheckBox() == true)
		{						
		}
		else
		{
			if(mylabel.activeSelf ==true)
			{
				mylabel.SetActive(false);
			}
		}
	}
	
	void OnClick()
	{
		if(DataManager.Instance.IsRecordCheckBox() == true)
		{
			Everyplay.ShowSharingModal();
		}
		else
		{
			Everyplay.ShowWithPath("/feed/game");	
		}
	}
}
