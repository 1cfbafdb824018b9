using UnityEngine;

public class LobbyCollisionBox : MonoBehaviour {

	float curTime ; 

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The object destroys itself once just over one second has passed.
		curTime += Time.deltaTime ; 
		if( curTime > 1f )
		{
			Destroy( gameObject ); 	
		}
	}
}
