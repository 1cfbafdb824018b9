using UnityEngine;

public class OptionButton : MonoBehaviour {
	public OptionPanel panel; 
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Opening is handled by the panel itself.
		panel.ShowPanel(); 
	}
}
