using UnityEngine;

public class ScoreUI : MonoBehaviour {
	private UILabel	_label; 
	
	// Use this for initialization
	void Start () {
		_label = GetComponent<UILabel>();
		// Registers this label with GameManager for score display.
		GameManager.Instance.SetScoreUILabel(_label);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
