/*
 * Ties three button animations to the ticket count and the game count, and spends a ticket on
 * click. When no tickets remain, Update turns off _animation and _animation2 and enables
 * _connectStoreAnimation. Otherwise it enables _animation2, plus _animation while the game count
 * is zero. With tickets, OnClick deducts the checkout crystals and one ticket and hides the
 * sibling back button; without them, it sets the store panel to ticket purchase.
 */
using UnityEngine;

public class GameStartButton : MonoBehaviour {
	
	public UIRoot gameplayUiRoot;
	public CrystalCheckOutLabel checkOut;
	public UIButtonPlayAnimation _animation; 
	public UIButtonPlayAnimation _animation2; 
	public UIButtonPlayAnimation _connectStoreAnimation; 
	
	public GameObject loadingText;
	
	bool bWait;  
	float curTime ; 
	float targetTime = 3f; 

	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if( null != _animation && _animation.enabled )
		{
			if(GameManager.Instance.GetStatisticsManager().GetGameCount() != 0 )
			{
				_animation.target.GetComponent<TutorialPanel>().bReadyToGame = false;
				_animation.enabled = false;	
			}
			else
			{
				_animation.target.GetComponent<TutorialPanel>().bReadyToGame = true;
			}
		}
	
		if( DataManager.Instance.GetPlayTicket() <= 0 )
		{
			_animation.enabled = false; 
			_animation2.enabled = false; 
			_connectStoreAnimation.enabled = true; 
	
		}
		else
		{
			if( false == _animation2.enabled )
			{
				_animation2.enabled = true ; 	
			}
			
			if( 0 == GameManager.Instance.GetStatisticsManager().GetGameCount() )
			{
				_animation.enabled = true; 
			}
			
			if( true == _connectStoreAnimation.enabled )
			{
				_connectStoreAnimation.enabled = false; 
			}
		}
	}
	
	void OnClick()
	{
		if( DataManager.Instance.GetPlayTicket() > 0 )
		{
			// With a game count of zero the game is not started here; _animation stays enabled
			// instead, and its TutorialPanel target is marked ready.
			if(GameManager.Instance.GetStatisticsManager().GetGameCount() != 0 )
			{
					GameManager.Instance.GameStart();
					loadingText.SetActiveRecursively( true );
			}
			
			
			DataManager.Instance.DecreaseCrystalCount( checkOut.GetPayCrystal() );
			
			DataManager.Instance.DecreasePlayTicket(); 
			
			
			if( null != transform.parent.FindChild("back") )
			{
				transform.parent.FindChild("back").gameObject.SetActiveRecursively( false ); 	
			}
		}
		else
		{
			
			GameManager.Instance.GetStoreConnectPanel().SetType( PurchasePanel.PANEL_TYPE.TICKET ); 
		}
		
		
		// Unused assets are unloaded and a garbage collection is forced on every click, in both
		// branches.
		Resources.UnloadUnusedAssets(); 
		System.GC.Collect(); 
		
	}
	
	void OnFinish()
	{

	}
}
