using UnityEngine;

public class LeaderboardUI : MonoBehaviour {
	

	// Use this for initialization
	void Awake () 
	{
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
