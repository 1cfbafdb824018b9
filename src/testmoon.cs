using UnityEngine;

/// <summary>
/// Holds inspector fields only; Start and Update do nothing.
/// </summary>
public class testmoon : MonoBehaviour {
	private float curtime=0.0f;
	public GameObject testmon;
	private string	pictureUrl;
	private bool	bBlank = false;
	public UIFont ds;	

	
	// Use this for initialization
	void Start () {				
		
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
