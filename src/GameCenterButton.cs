/*
 * Drives a Google Play Games leaderboard button. Start activates the Play Games platform, shows
 * googleOb, hides appleOb, and re-authenticates if DataManager already records a Google login. A
 * click shows the leaderboard at once when logged in. Otherwise it authenticates first and shows
 * the leaderboard only on success. Each auth result is written to DataManager as a login or a
 * logout.
 */
using UnityEngine;
using GooglePlayGames;

public class GameCenterButton : MonoBehaviour {
	
	public GameObject googleOb ;
	
	public GameObject appleOb ; 
	
	bool bLoginOk; 
	
	// Use this for initialization
	void Start () {
	
		PlayGamesPlatform.Activate();
		
		if( null != googleOb )
		{
			googleOb.SetActive( true ); 
		}
        
		if( null != appleOb )
		{
			appleOb.SetActive( false ); 
		}
		
		if( true == DataManager.Instance.IsGoolgeLogin() )
		{
			Social.localUser.Authenticate( ( bool success ) => {
				
				bLoginOk = success ; 
				if( true == success )
				{
					DataManager.Instance.GoogleGameServiceLogin(); 	
				}
				else
				{
					DataManager.Instance.GoogleGameServiceLogout(); 
				}

			});
		}
	}
	
	void OnClick()
	{
		if( true == DataManager.Instance.IsGoolgeLogin() )
		{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER"); 
		}
		else
		{
			Social.localUser.Authenticate( ( bool success ) => {

				bLoginOk = success ; 
				if( true == success )
				{
					DataManager.Instance.GoogleGameServiceLogin(); 	
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER"); 
				}
				else
				{
					DataManager.Instance.GoogleGameServiceLogout(); 
				}
			});
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Re-applies every frame that googleOb is shown and appleOb is hidden, whatever else
		// toggles them.
		if( null != googleOb )
		{
			if( false == googleOb.activeSelf )
			googleOb.SetActive( true ); 
	        
		}
        
		if( null != appleOb )
		{
			if( true == appleOb.activeSelf )
			appleOb.SetActive( false );
		}

	}
}
