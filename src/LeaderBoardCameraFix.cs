/*
 * Rescales the UIViewport when the screen's width-to-height ratio is below 0.625, once in Start
 * and again 0.1 seconds later.
 */
using UnityEngine;

public class LeaderBoardCameraFix : MonoBehaviour {

	bool bFixed; 
	float curTime; 
	// Use this for initialization
	void Start () {
		
		float ratio = (float)Screen.width / (float)Screen.height;
		
		float targetRatio = 0.625f;
		
		if( ratio != targetRatio && ratio < targetRatio )
		{
			GetComponent<UIViewport>().fullSize = ratio / targetRatio; 	
		}
	}
	
	// Update is called once per frame
	void Update () {

		if( false == bFixed )
		{

			curTime += Time.deltaTime ;
			
			if( curTime >= 0.1f )
			{
				bFixed = true; 
				
				float ratio = (float)Screen.width / (float)Screen.height;
				
				Debug.Log( ratio ) ;		

				float targetRatio = 0.625f;
				
				// At 480x800 the ratio is 0.6: Start sets fullSize to 0.96, and this later pass
				// replaces it with about 1.042.
				if( ratio != targetRatio && ratio < targetRatio )
				{
					GetComponent<UIViewport>().fullSize = targetRatio / ratio; 	
				}
			}

		}
	}
}
