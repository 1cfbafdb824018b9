/*
 * A shared popup with a message and yes, no and close buttons, registered with GameManager in
 * Start. Confirm popups send OnYes to a caller object. Message-only popups close themselves after
 * targetTime seconds through the close button, and Escape or Z presses close or no.
 */
using UnityEngine;

public class PopupPanel : MonoBehaviour 
{
	public enum POPUP_MESSAGE
	{
		FACEBOOK_LOGOUT,
		GAME_CLOSE					// 게임종료
	}

	#region method

	// Use this for initialization
	void Start () 
	{
		GameManager.Instance.SetPopupPanel( this );
		gameObject.SetActiveRecursively( false );
	}

	// Update is called once per frame
	void Update () 
	{
		// 백버튼 누를시에...
		if( Input.GetKeyUp( KeyCode.Escape ) == true || Input.GetKeyUp( KeyCode.Z ) == true )
		{
			// Back key clicks close for auto-closing popups and no for confirm popups.
			if( bAutoClose == true ) 
			{
				transform.FindChild("close").SendMessage( "OnClick" );
			}
			else {
				transform.FindChild("no").SendMessage( "OnClick" );
			}
		}

		if( bAutoClose == true )
		{
			curTime += Time.deltaTime;
			// With targetTime 5, the close button is clicked 5 seconds after the popup opens.
			if( curTime >= targetTime )
			{
				curTime = 0.0f;
				transform.FindChild("close").SendMessage( "OnClick" );
			}
		}
	}

	public void PopupMesseage( POPUP_MESSAGE index, GameObject parentObject )
	{		
		curTime = 0.0f;

		gameObject.SetActiveRecursively( true );

		switch( index )
		{
			case POPUP_MESSAGE.GAME_CLOSE : 
				_label.text = Localization.instance.Get("game_exit");
				
				// Yes calls OnYes on parentObject; close is hidden so the user must choose.
				transform.FindChild("yes").GetComponent<UIButtonMessage>().target = parentObject;
				transform.FindChild("yes").GetComponent<UIButtonMessage>().functionName = "OnYes";

				transform.FindChild("close").gameObject.SetActiveRecursively( false );
				bAutoClose = false;
				break;

			case POPUP_MESSAGE.FACEBOOK_LOGOUT : 
				_label.text = Localization.instance.Get("facebook_logout_ok");

				transform.FindChild("yes").gameObject.SetActiveRecursively( false );
				transform.FindChild("no").gameObject.SetActiveRecursively( false );
				bAutoClose = true;
				break;

		}
	}

	public void PopupMesseage( string message, GameObject parentObject )
	{
		curTime = 0.0f;
		_label.text = message;

		gameObject.SetActiveRecursively( true );
		// A null parentObject makes a message-only popup that closes itself.
		if( parentObject != null )
		{
			// 콜러 세팅
			transform.FindChild("yes").GetComponent<UIButtonMessage>().target = parentObject;
			transform.FindChild("yes").GetComponent<UIButtonMessage>().functionName = "OnYes";

			transform.FindChild("close").gameObject.SetActiveRecursively( false );
			bAutoClose = false;
		}
		else
		{
			transform.FindChild("yes").gameObject.SetActiveRecursively( false );
			transform.FindChild("no").gameObject.SetActiveRecursively( false );
			bAutoClose = true;
		}
	}

	void OnEnable()
	{
		animation[ "appear" ].speed = 1.0f;
		animation[ "appear" ].time = 0.0f;			
		// Stopping first restarts the appear clip on each activation.
		animation.Stop();
		animation.Play( "appear" );	
		if( GetComponent<ActiveAnimation>() )
		{
			GetComponent<ActiveAnimation>().enabled = true;
		}
	}

	void OnDisable()
	{

	}
	
	#endregion method

	#region member variable

	public UILabel _label;
	private float curTime;
	public bool bAutoClose;
	private float targetTime = 5.0f;
	
	#endregion member variable

}
