using UnityEngine;

public class NextScene:MonoBehaviour{
    float curtime;
    public GameObject testmon;
    // Use this for initialization
    void Start () {
        	
	}
	
	// Update is called once per frame
	void Update () 
	{
		curtime += Time.deltaTime ; 
		
		
		// Loads the next scene after 0.35 s; this runs every frame until the load happens.
		if( curtime > 0.35f )
			Application.LoadLevel( "shootingRpg" );
	}
	public void UpdateButton(){}
	
	void OnClick()
	{

	}
}
