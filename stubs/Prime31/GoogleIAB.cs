// Stand-in for prime31's GoogleIAB (Android In-App Billing): a store that is never paid. A purchase ends in
// GoogleIABManager.purchaseFailedEvent on the next frame; only a test's own call makes one succeed.
// Not prime31's code; written from the callers.
public static class GoogleIAB
{
	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.FailNextFrame(sku, "Purchase of " + sku + " failed: no payment was made.");
	}

	/// <summary>For tests only: the purchase of sku succeeds now (purchaseSucceededEvent with the sku),
	/// replacing a failure still waiting for that sku. Nothing in the game, host or settings calls it.</summary>
	public static void CompletePurchaseForTest(string sku) { GoogleIABManager.Succeed(sku); }
}
