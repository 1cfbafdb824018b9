using UnityEngine;

public class DistanceLabelUI : MonoBehaviour {
	private UILabel _labal; 
	
	// Use this for initialization
	void Awake () 
	{
		// Registered in Awake so GameManager holds the label before any Start runs.
		_labal = GetComponent<UILabel>();
		GameManager.Instance.SetDistanceLabel(_labal);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
