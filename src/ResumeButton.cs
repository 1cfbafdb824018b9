using UnityEngine;

public class ResumeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape (the Android back key) or Z acts as a click, but only while a game is running.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Z)){
			
			if(GameManager.Instance.bGameStart)
			{
				this.gameObject.SendMessage("OnClick");	
			}						
		}
	}
	
	void OnClick()
	{
		// Sets normal game speed and resumes a paused recording.
		Time.timeScale = 1;
		if(Everyplay.IsPaused())    Everyplay.ResumeRecording();
	}
}
