using UnityEngine;

public class ResultMainButton : MonoBehaviour {
	
	public ResultPanel	parentPanel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Leaving the result screen is left entirely to the parent panel.
		parentPanel.GoToMain();
	}
}
