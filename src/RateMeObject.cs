using UnityEngine;

public class RateMeObject : MonoBehaviour {
	public static string APP_ID = "com.zalvenia.growshooter2";
	
	// Use this for initialization
	void Start () {
		RateMeListener.OnRateClickedEvent += OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent += OnCancelClicked;
		// Players who choose Remind Me are asked again after one day (1 day, 0 hours, 0 minutes, 0
		// seconds).
		RateMe.setRemindMeDelay( new System.TimeSpan( 1, 0, 0, 0 ) );	
	}

	void OnDestroy()
	{
		// The events are static: a destroyed object must not answer, nor pay, the next click.
		RateMeListener.OnRateClickedEvent -= OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent -= OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent -= OnCancelClicked;
	}

	void OnRateClicked()
	{
        // Adds 1000 crystals each time a Rate click event is received.
        DataManager.Instance.AddCrystalCount(1000);
		Debug.Log( "RateMePluginExample - Rate button clicked" );
		
	}
	
	void OnRemindMeClicked()
	{
		Debug.Log( "RateMePluginExample - RemindMe button clicked" );
		
	}
	
	void OnCancelClicked()
	{
		Debug.Log( "RateMePluginExample - Cancel button clicked" );
		
	}
}
