/*
 * Fills the statistics labels from StatisticsManager each time the panel becomes active, returning
 * early if no manager exists.
 */
using UnityEngine;
using System;

public class StatisticsPanel : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		// 비활성화 -> 활성화 될때 좌표 조정
		transform.localPosition = new Vector3( 0.0f, 0.0f, -30.0f );

		StatisticsManager statisticsManager = GameManager.Instance.GetStatisticsManager();

		if( statisticsManager == null )
			return;
	
		transform.FindChild("bestscore").FindChild("knight").GetComponent<UILabel>().text = String.Format( "{0:N0}", statisticsManager.GetKnightScore() );
		transform.FindChild("bestscore").FindChild("archer").GetComponent<UILabel>().text = String.Format( "{0:N0}", statisticsManager.GetArcherScore() );
		transform.FindChild("bestscore").FindChild("wizard").GetComponent<UILabel>().text = String.Format( "{0:N0}", statisticsManager.GetMagicianScore() );
		transform.FindChild ( "gamecount" ).GetComponent<UILabel>().text = String.Format( "{0:N0}", statisticsManager.GetGameCount() );
		transform.FindChild ( "getcrystal" ).GetComponent<UILabel>().text = String.Format( "{0:N0}", statisticsManager.GetTotalCrystalCount() );

		float fPlayTime = statisticsManager.GetPlayTime();
		// Play time is treated as seconds: 3725 gives hours 1 and minutes 2.08 as a float.
		transform.FindChild ( "playtime" ).GetComponent<UILabel>().text = String.Format(Localization.instance.Get("convert_playtime"), (int)(fPlayTime/60.0f/60.0f), ((fPlayTime/60.0f)%60.0f) );
	}

}
