using UnityEngine;

public class MaintenanceSkipButton : MonoBehaviour {
	
	
	public GameObject parentPanel; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The parent must have a DisappearPanel method; SendMessage reports an error if no
		// receiver exists.
		parentPanel.SendMessage( "DisappearPanel" ); 
        
	}
}
