using UnityEngine;

/// <summary>
/// Option panel; its methods do nothing yet.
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

	}

	public GameObject parentPanel;
}
