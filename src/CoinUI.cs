/*
 * Caches the UILabel on the same object in Start and does nothing each frame.
 */
using UnityEngine;

public class CoinUI : MonoBehaviour {

	// Use this for initialization
	UILabel _label;
	void Start () {
		_label = GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
