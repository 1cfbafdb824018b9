using UnityEngine;

public class ObjectiveButton : MonoBehaviour {
	
	public MainObjectivePanel panel; 
	public MainObjectivePanel.OBJECTIVE_TYPE type; 
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Opens the shared objective panel on this button's objective type.
		panel.ShowPanel( type ); 
	}
}
