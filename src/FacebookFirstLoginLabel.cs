using UnityEngine;

public class FacebookFirstLoginLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame; hides this label once the first login has passed.
		if( false == DataManager.Instance.IsFirstLogin() && true == gameObject.active )
		{
			gameObject.SetActiveRecursively( false ); 
		}
	}
}
