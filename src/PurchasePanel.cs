/*
 * Runs the coin and ticket purchase window. Awake registers it with GameManager and Start hides
 * it. ShowPanel shows the "back" child and sets it up to play the calling panel's "Window -
 * Forward" animation forward. It then hands off to SetType, which picks the coin or ticket page.
 * WaitResponse and ClearResponse turn a blocking overlay on and off. Update times the overlay and
 * removes it with an error popup after 30 seconds.
 */
using UnityEngine;

public class PurchasePanel : MonoBehaviour {
	public enum PANEL_TYPE
    {
        COIN,
        TICKET,
    }

    /// <summary>
    /// The panel passed to the last ShowPanel call; its animation is the one the back button plays.
    /// </summary>
    private GameObject oldPanel;

    /// <summary>
    /// Added to the "back" child on the first ShowPanel call, then reused and fully reconfigured on
    /// every later call.
    /// </summary>
    private UIButtonPlayAnimation _cloneComponent;

    public GameObject blockScreen;
	
	
	/// <summary>
	/// Set by WaitResponse and cleared by ClearResponse or by the timeout in Update.
	/// </summary>
	private bool bBlockScreen;
	private float curTime;
    public GameObject coinPanel;
    public GameObject ticketPanel;

    public UICheckbox coinCheckbox;
    public UICheckbox ticketCheckbox;

	// Use this for initialization
	void Awake () 
	{
        GameManager.Instance.SetPurchasePanel(this);
    }

	void Start () 
	{
        gameObject.SetActive(false);
	}
	
	void Update()
	{
		// While no response is awaited, the overlay is forced off every frame, even if something
		// else turned it on.
		if(bBlockScreen == false)
		{
			if(blockScreen.active)
			{
				blockScreen.SetActiveRecursively(false);
			}
		}
		
		
		if(bBlockScreen)
		{
			curTime+=Time.deltaTime;
			
			// The timer only grows while waiting, so the popup appears once, on the first frame
			// after 30 seconds pass.
			if(curTime > 30)
			{
				bBlockScreen = false;
				blockScreen.SetActiveRecursively(false);
				
				GameManager.Instance.GetPopupPanel().PopupMesseage("iStore Connect Error", null);
			}
		}
	}

    public void ShowPanel(GameObject panel, PANEL_TYPE type)
    {
        this.transform.FindChild("back").gameObject.SetActiveRecursively(true);
        oldPanel = panel;

        if (_cloneComponent == null)
        {
            _cloneComponent = this.transform.FindChild("back").gameObject.AddComponent<UIButtonPlayAnimation>();
        }

        _cloneComponent.clipName = "Window - Forward"; // The name of the animation to play
        _cloneComponent.playDirection = AnimationOrTween.Direction.Forward;
        _cloneComponent.target = oldPanel.animation;
        _cloneComponent.ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;

        // For "Character Panel" the target is not enabled before playing, so it only animates if
        // already active; any other panel is enabled and then played.
        if(panel.name != "Character Panel")
        {
            _cloneComponent.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
        }
        else
        {
            _cloneComponent.ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
        }
        SetType(type);
    }

    public void SetType(PANEL_TYPE type)
    {
        // Exactly one sub-panel is active, and the checkboxes are set to match it.
        switch (type)
        {
            case PANEL_TYPE.COIN:
            {
                    coinPanel.SetActive(true);
                    ticketPanel.SetActive(false);

                    coinCheckbox.isChecked = true;
                    ticketCheckbox.isChecked = false;
            }
            break;
            case PANEL_TYPE.TICKET:
            {
               coinPanel.SetActive(false);
               ticketPanel.SetActive(true);

               coinCheckbox.isChecked = false;
               ticketCheckbox.isChecked = true;
            }
            break;
        }
    }

	public void WaitResponse()
	{
		bBlockScreen = true;
		// Restarting the timer gives each wait its own full 30 seconds.
		curTime = 0;
		blockScreen.SetActiveRecursively(true);
	}
	
	public void ClearResponse()
	{
		bBlockScreen = false;
		blockScreen.SetActiveRecursively(false);
	}

    public void DisappearPanel()
    {
        transform.FindChild("back").gameObject.SetActive(false);
    }

	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is reset.
	/// </summary>
	public void Reset()
	{
        transform.FindChild("back").gameObject.SetActive(false);
	}
}
