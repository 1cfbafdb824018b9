using System;
using UnityEngine;

public class RateMePluginExample : MonoBehaviour
{
	// IMPORTANT: for iOS your app id is the numeric store id
	// for Android it's just the package name
	private static string APP_ID = "com.example.sampleapp";
	private void Start()
	{
		RateMeListener.OnRateClickedEvent += OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent += OnCancelClicked;
		// A 30-second reminder makes the prompt quick to retest.
		RateMe.setRemindMeDelay( new TimeSpan( 0, 0, 0, 30 ) );
	}
	
	private void OnDestroy()
	{
		// The events are static: a destroyed object must not answer the next click.
		RateMeListener.OnRateClickedEvent -= OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent -= OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent -= OnCancelClicked;
	}
	
	/// <summary>
	/// OnGUI can run several times per frame; GUI.Button returns true only on the click.
	/// </summary>
	private void OnGUI()
	{
		// show a button to the user that he can click if he wants to rate
		if( GUI.Button( new Rect ( 10, 10, 200, 200 ), "Ask the user to rate" ) )
			RateMe.askToRate( APP_ID, "Rate this app!", "If you enjoy it, rate it!", "Rate", "Remind Me Later", "Don't ask again" );
	}
	
	/// <summary>
	/// These handlers only log and grant no reward, unlike RateMeObject.
	/// </summary>
	private void OnRateClicked()
	{
		Debug.Log( "RateMePluginExample - Rate button clicked" );
		
	}
	
	private void OnRemindMeClicked()
	{
		Debug.Log( "RateMePluginExample - RemindMe button clicked" );
		
	}
	
	private void OnCancelClicked()
	{
		Debug.Log( "RateMePluginExample - Cancel button clicked" );
		
	}
}
