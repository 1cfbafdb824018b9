/*
 * Opens a Facebook page on click and records the like through DataManager, adding 1000 crystals if
 * it now reads as liked; while a like is stored, the button is disabled.
 */
using UnityEngine;

public class FacebookLikeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		Application.OpenURL( "http://m.facebook.com/growshooter" );
		DataManager.Instance.FacebookLikeIt(); 
		
		if( true == DataManager.Instance.GetFacebookLike() )
		{
			DataManager.Instance.AddCrystalCount( 1000 ); 
		}
		
		GetComponent<UIButton>().isEnabled = false ; 
	} 
	
	void OnEnable()
	{
		if( true == DataManager.Instance.GetFacebookLike() )
		{
			GetComponent<UIButton>().isEnabled = false ;
		}
		else
		{
			GetComponent<UIButton>().isEnabled = true ; 
		}

	}
}
