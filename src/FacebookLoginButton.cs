using UnityEngine;
using Prime31;

public class FacebookLoginButton : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		FacebookManager.loginFailedEvent += str =>
		{
			    Debug.Log("loginFailed");
		}
		           ;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		// Polled each frame: a valid session hides the button's children and turns its collider off once (the
		// object stays active, so this Update still runs), otherwise it is shown again.
		if( FacebookAndroid.isSessionValid() )
		{
			if( true == GetComponent<Collider>().enabled )
			{
				foreach( Transform child in transform ) child.gameObject.SetActiveRecursively( false );
				GetComponent<Collider>().enabled = false;
			}
		}
		else
		{
			gameObject.SetActiveRecursively( true ); 
			// After the first login the hint label is hidden, but the button stays.
			if( false == DataManager.Instance.IsFirstLogin()  )
			{
				transform.FindChild("Label").gameObject.SetActiveRecursively( false ); 
			}
			GetComponent<Collider>().enabled = true;
		}
	}
	
	/// <summary>
	/// The result arrives through the plugin's login events.
	/// </summary>
	void OnClick()
	{
		FacebookAndroid.login();
	}

	void OnEnable()
	{

	}
	
}
