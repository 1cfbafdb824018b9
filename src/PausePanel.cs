/*
 * Lowers music to 0.2 while the pause panel is shown and restores it to 1.0 when hidden, leaving a
 * volume of 0 alone; Update lowers it again if it returns to 1.0.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( true == gameObject.active )
		{
			if( GameManager.Instance.GetSoundManager().GetMusicVolume() == 1.0f ) // 게임실행중일경우
			{
				GameManager.Instance.GetSoundManager().SetMusicVolume( 0.2f );
			}
		}
	}

	void OnEnable()
	{
		// A volume of 0 means music is off, so it is not raised.
		if( GameManager.Instance.GetSoundManager().GetMusicVolume() == 0.0f )
		{
			return;
		}

		GameManager.Instance.GetSoundManager().SetMusicVolume( 0.2f );
	}

	void OnDisable()
	{
		if( GameManager.Instance.GetSoundManager().GetMusicVolume() == 0.0f )
		{
			return;
		}

		GameManager.Instance.GetSoundManager().SetMusicVolume( 1.0f );
	}
}
