using UnityEngine;

public class DistanceLabelUI : MonoBehaviour {
	private UILabel _label; 
	
	// Use this for initialization
	void Awake () 
	{
		// Registered in Awake so GameManager holds the label before any Start runs.
		_label = GetComponent<UILabel>();
		GameManager.Instance.SetDistanceLabel(_label);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
