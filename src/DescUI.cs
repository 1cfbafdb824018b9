using UnityEngine;

public class DescUI : MonoBehaviour {
	private UILabel _labal; 
	
	
	// Use this for initialization
	void Start () {
		// Hands this label to GameManager so it can write description text.
		_labal = GetComponent<UILabel>();
		GameManager.Instance.SetDescTextLabel(_labal);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
