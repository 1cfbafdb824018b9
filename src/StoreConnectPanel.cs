/*
 * Runs the store connection prompt for a purchase type. Awake registers it with GameManager and
 * moves it to z -100, and Start hides it. SetType stores the type, shows the matching label and
 * passes the type to the purchase button. ParentPanel makes the "yes" child play the parent
 * panel's "Window - Forward" animation in reverse and gives the parent to that child's
 * PurchaseButton.
 */
using UnityEngine;

public class StoreConnectPanel : MonoBehaviour {
    private GameObject oldPanel;
    UIButtonPlayAnimation _cloneComponent;

    public UILabel crystalLabel;
    public UILabel ticketLabel;
    public PurchaseButton _purchaseButton;

    /// <summary>
    /// Read by Update each frame to keep the other type's label disabled.
    /// </summary>
    private PurchasePanel.PANEL_TYPE curType;
	// Use this for initialization
	void Awake () 
	{
		GameManager.Instance.SetStoreConnectPanel(this);
        this.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
	}
	void Start () 
	{
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Besides deactivating the other label's GameObject in SetType, this disables its UILabel
		// component whenever it is found enabled.
		switch(curType)
		{
			case PurchasePanel.PANEL_TYPE.COIN:
				if(ticketLabel.enabled)
					ticketLabel.enabled = false;
				break;
			case PurchasePanel.PANEL_TYPE.TICKET:
				if(crystalLabel.enabled)
					crystalLabel.enabled = false;
				break;
		}
	}
	public void SetType(PurchasePanel.PANEL_TYPE type)
	{
		curType = type;
		switch(type)
		{
			case PurchasePanel.PANEL_TYPE.COIN:
				crystalLabel.gameObject.SetActive(true);
				ticketLabel.gameObject.SetActive(false);
				
                _purchaseButton.type = PurchasePanel.PANEL_TYPE.COIN;
				break;
			case PurchasePanel.PANEL_TYPE.TICKET:
				crystalLabel.gameObject.SetActive(false);
				ticketLabel.gameObject.SetActive(true);
				
                _purchaseButton.type = PurchasePanel.PANEL_TYPE.TICKET;
				break;
		}

		Debug.Log("ok");
	}
    public void ParentPanel(GameObject panel)
    {
        oldPanel = panel;
        
        if (_cloneComponent == null)
        {
            // Created on the first call and reused; every setting below is reapplied on each call.
            _cloneComponent = this.transform.FindChild("yes").gameObject.AddComponent<UIButtonPlayAnimation>();
        }

        _cloneComponent.clipName = "Window - Forward"; // The name of the animation to play
        _cloneComponent.playDirection = AnimationOrTween.Direction.Reverse;
        _cloneComponent.target = oldPanel.animation;
        
        // "Character Panel" stays active after the reverse animation, while any other parent is
        // disabled once it finishes.
        if (panel.name == "Character Panel")
        {
            _cloneComponent.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
        }
        else
        {
            _cloneComponent.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
        }

        // Uses the PurchaseButton found on the "yes" child, not the _purchaseButton field.
        this.transform.FindChild("yes").GetComponent<PurchaseButton>().parentPanel = oldPanel;
    }
	
}
