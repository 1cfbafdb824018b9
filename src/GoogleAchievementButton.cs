using UnityEngine;

public class GoogleAchievementButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GooglePlayGames.PlayGamesPlatform.Activate();

		
	}
	
	void OnClick()
	{
		
		if( true == DataManager.Instance.IsGoolgeLogin() )
		{
			Debug.Log( "show achieve" ); 
			Social.ShowAchievementsUI();    
		}
		else
		{
			Social.localUser.Authenticate( ( bool success ) => {

				// A cancelled or failed sign-in records no login and opens nothing.
				if( false == success )
				{
					return;
				}

				DataManager.Instance.GoogleGameServiceLogin(); 	

				Social.ShowAchievementsUI(); 
				Debug.Log( "authenticate show achieve" ); 
				
			});
			
		}
			
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
