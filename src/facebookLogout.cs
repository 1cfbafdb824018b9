/*
 * On click, logs out of Facebook if a session is valid and shows the logout popup otherwise, then
 * logs out of the leaderboard in either case.
 */
using UnityEngine;

public class facebookLogout : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick()
	{
		
		Debug.Log("facebook logout click");
		if(!FacebookAndroid.isSessionValid())
		{
			GameManager.Instance.GetPopupPanel().PopupMesseage(PopupPanel.POPUP_MESSAGE.FACEBOOK_LOGOUT, null);
		}
		else
		{
			FacebookAndroid.logout();					
		}
		GameManager.Instance.GetLeaderBoard().Logout();
	}
}
