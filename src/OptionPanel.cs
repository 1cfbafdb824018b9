using UnityEngine;

/// <summary>
/// Option panel; ShowPanel opens it.
/// </summary>
public class OptionPanel : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowPanel()
	{
		gameObject.SetActiveRecursively( true );
	}

	public GameObject parentPanel;
}
