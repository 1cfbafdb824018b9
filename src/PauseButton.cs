/*
 * Freezes a running game on click, on Escape or Z, or on any application pause callback: the time
 * scale goes to zero and an Everyplay recording is paused.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject pausePanel; 
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// && binds before ||, so Escape fires whatever the pausePanel state; only Z checks it.
		if (Input.GetKeyUp(KeyCode.Escape) 
			|| Input.GetKeyUp(KeyCode.Z) && false == pausePanel.active)
		{
			if( GameManager.Instance.bGameStart )
			{
				gameObject.SendMessage( "OnClick" ); 	
			}
		}
	}
	
	
	void OnApplicationPause( bool pauseStatus )
	{
		if( GameManager.Instance.bGameStart )
		{
			gameObject.SendMessage( "OnClick" ); 	
		}	
	}
	
	void OnClick()
	{
		if( GameManager.Instance.bGameStart )
		{
			Time.timeScale = 0 ;
			
			if( Everyplay.IsRecording() )
	        {
	                Everyplay.PauseRecording();
	        }
		}
	}
}
