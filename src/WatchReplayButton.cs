/*
 * Opens the Everyplay game feed when clicked, whatever the recording setting.
 */
using UnityEngine;

public class WatchReplayButton : MonoBehaviour {

	void OnClick()
	{		
		Everyplay.ShowWithPath("/feed/game");
	}
}
