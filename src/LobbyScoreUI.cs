using UnityEngine;

public class LobbyScoreUI : MonoBehaviour {
	
	private UILabel _label;
	
	// Use this for initialization
	void Awake() {
		// Only caches the label; nothing here writes to it.
		_label = GetComponent<UILabel>();
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
