using UnityEngine;

public class PuchaseCrystal : MonoBehaviour {

	public string product_id;
	public string iphone_product_id;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{

		// Starts a Google Play purchase; the purchase panel waits until StoreKit clears the
		// response.
		GoogleIAB.purchaseProduct(product_id);
		GameManager.Instance.GetPurchasePanel().WaitResponse();
    }
}
