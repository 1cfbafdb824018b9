/*
 * Turns Google in-app billing results into game effects. While enabled it listens to the billing
 * manager's success, failure and cancel events. Each handler first clears the purchase panel's
 * waiting state, which a purchase click sets. On success it credits crystals by product identifier
 * and shows a localized message. It survives scene loads so its handlers stay attached.
 */
using UnityEngine;

public class StoreKit : MonoBehaviour
{
    public void Start()
    {
        DontDestroyOnLoad(this);

    }

    void OnEnable()
	{
		// These subscriptions pair with the removals in OnDisable, so the static events do not
		// call a disabled or destroyed object.
		GoogleIABManager.purchaseSucceededEvent += purchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
		GoogleIABManager.purchaseCancelledEvent += purchaseCancelled;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
		GoogleIABManager.purchaseCancelledEvent -= purchaseCancelled;
	}

	void purchaseSuccessful(string productIdentifier)
	{
        GameManager.Instance.GetPurchasePanel().ClearResponse();

        // Each product maps to a fixed crystal amount that is both inserted into the
        // "purchase_message" text and added to the count. An unknown identifier only clears the
        // waiting state, with no message and no credit.
        switch(productIdentifier)
		{
		case "android.test.purchased":
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("purchase_message"),20000), null);
            DataManager.Instance.AddCrystalCount(20000);
            break;
		case "crystal_one":
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("purchase_message"),3500), null);
            DataManager.Instance.AddCrystalCount(3500);
            break;
		case "crystal_two":
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("purchase_message"),10000), null);            DataManager.Instance.AddCrystalCount(10000);
            break;
		case "crystal_three_2":
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("purchase_message"),35000), null);            DataManager.Instance.AddCrystalCount(35000);
            break;
		case "crystal_four":
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("purchase_message"),90000), null);            DataManager.Instance.AddCrystalCount(90000);
            break;
		case "crystal_five":
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("purchase_message"),250000), null);            DataManager.Instance.AddCrystalCount(250000);
            break;
        }
	}

	void purchaseFailed(string error)
	{
		// The error text from the billing event is shown unchanged.
		GameManager.Instance.GetPopupPanel().PopupMesseage(error, null);
        GameManager.Instance.GetPurchasePanel().ClearResponse();
        Debug.Log("purchaseFailed: " + error);
	}

	void purchaseCancelled(string error)
	{
		GameManager.Instance.GetPopupPanel().PopupMesseage(error, null);
        GameManager.Instance.GetPurchasePanel().ClearResponse();
        Debug.Log("purchaseCancelled: " + error);
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
