/*
 * Hides its own GameObject based on Everyplay support: with bSupportActive set it hides when
 * Everyplay or its recording is unsupported, otherwise it hides when both are supported.
 */
using UnityEngine;

public class RecordSupportCheck : MonoBehaviour {
	/// <summary>
	/// Chooses which case hides the object. Once inactive, Update stops running, so nothing here
	/// shows the object again.
	/// </summary>
	public bool bSupportActive = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bSupportActive)
		{
		    bool isSupported = Everyplay.IsSupported();
			bool isRecordingSupported = Everyplay.IsRecordingSupported();
			
			if(isSupported && isRecordingSupported)
			{
				
			}
			else
			{
				if(gameObject.activeSelf == true)
				{
					gameObject.SetActive(false);
				}	
			}		
			
		}
		else
		{
		    bool isSupported = Everyplay.IsSupported();
			bool isRecordingSupported = Everyplay.IsRecordingSupported();
			if(isSupported && isRecordingSupported)
			{
				if(gameObject.activeSelf == true)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				
			}
		}
	}
}
