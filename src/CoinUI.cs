using UnityEngine;

public class CoinUI : MonoBehaviour {

	// Use this for initialization
	UILabel _labal;
	void Start () {
		// Caches the label on the same object; nothing here writes to it.
		_labal = GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
