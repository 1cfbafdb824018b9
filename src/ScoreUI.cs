using UnityEngine;

public class ScoreUI : MonoBehaviour {
	private UILabel	_labal; 
	
	// Use this for initialization
	void Start () {
		_labal = GetComponent<UILabel>();
		// Registers this label with GameManager for score display.
		GameManager.Instance.SetScoreUILabel(_labal);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
