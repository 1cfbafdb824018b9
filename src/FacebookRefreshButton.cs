using UnityEngine;

public class FacebookRefreshButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The score refresh is handled entirely by GameManager.
		GameManager.Instance.UpdateFacebookScore(); 
	}
}
