using UnityEngine;

public class PurchaseButton : MonoBehaviour {

	public GameObject parentPanel;
	public PurchasePanel.PANEL_TYPE type;
	// Use this for initialization
	void Start () {
		// Defaults to the parent object as the panel handed to the purchase panel.
		if(parentPanel == null)
		{
			parentPanel = transform.parent.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		//상점으로 이동
		GameManager.Instance.GetPurchasePanel().ShowPanel(parentPanel, type);
    }
}
