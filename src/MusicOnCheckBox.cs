/*
 * Binds a checkbox to the music setting. OnEnable shows the stored value. OnActivate saves a
 * change, passes it to the sound manager when one exists, and sets the child Label to On or Off.
 */
using UnityEngine;

public class MusicOnCheckBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		GetComponent<UICheckbox>().isChecked = DataManager.Instance.GetMusic();
	}
	
	void OnActivate( bool _enable ) 
	{
		
		DataManager.Instance.SetMusic( _enable ); 
		
		if( GameManager.Instance.GetSoundManager() )
		{
			GameManager.Instance.GetSoundManager().SetMusic(_enable);
		}
		
		
		
		if( null == transform.FindChild("Label") )
		{
			return;
		}
		if( _enable )
		{
			transform.FindChild("Label").GetComponent<UILabel>().text = "On";
		}
		else
		{
			transform.FindChild("Label").GetComponent<UILabel>().text = "Off";
		}
		
	}
}
