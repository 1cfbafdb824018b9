// Stand-in for prime31's GoogleIABManager: the billing events (static Action<string>: the product id on
// success, a message on failure or cancel), raised from a "GoogleIABManager" object's Update on the frame
// after the request, as the platform's answers come. Not prime31's code; written from the callers (StoreKit).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
#pragma warning disable 0067 // the stand-in's store has no cancel button: never raised
	public static event Action<string> purchaseCancelledEvent;
#pragma warning restore 0067

	static GoogleIABManager instance;

	// (sku, message) of the failures to raise at the next Update.
	readonly List<KeyValuePair<string, string>> failures = new List<KeyValuePair<string, string>>();

	internal static void FailNextFrame(string sku, string message)
	{
		if (!instance) instance = new GameObject("GoogleIABManager", typeof(GoogleIABManager)).GetComponent<GoogleIABManager>();
		instance.failures.Add(new KeyValuePair<string, string>(sku, message));
	}

	internal static void Succeed(string sku)
	{
		if (instance) instance.failures.RemoveAll(f => f.Key == sku);
		Raise(purchaseSucceededEvent, sku);
	}

	void Update()
	{
		KeyValuePair<string, string>[] due = failures.ToArray();
		failures.Clear();
		foreach (KeyValuePair<string, string> f in due) Raise(purchaseFailedEvent, f.Value);
	}

	/// <summary>Calls each live handler.</summary>
	static void Raise(Action<string> handlers, string value)
	{
		foreach (Action<string> handler in Engine.LiveHandlers(handlers)) handler(value);
	}
}
