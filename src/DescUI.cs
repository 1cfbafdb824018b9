using UnityEngine;

public class DescUI : MonoBehaviour {
	private UILabel _label; 
	
	
	// Use this for initialization
	void Start () {
		// Hands this label to GameManager so it can write description text.
		_label = GetComponent<UILabel>();
		GameManager.Instance.SetDescTextLabel(_label);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
