/*
 * A timed in-between-stages shop window that sells items for coins from the CoinManager. Awake
 * registers it with GameManager, and Start hides it and sets first prices. ShowPanel opens it,
 * reads the coin balance, picks the offered items and reprices every BuyButton by boss level.
 * BuyItem lowers the target balance, and Update animates the shown count down toward it. Update
 * also counts down targetTime once the open animation ends, closes the panel through
 * DisappearPanel, then calls StageStart after the reverse animation finishes.
 */
using UnityEngine;
using System;

public class MaintenancePanel : MonoBehaviour 
{
	#region method

	void Awake()
	{
		// Registration happens in Awake, before the Start below hides the object.
		GameManager.Instance.SetMaintenancePanel( this );
	}

	void Start () 
	{
		gameObject.SetActiveRecursively( false );

		foreach( BuyButton buyButton in buyButtonArray )
		{
			switch( buyButton.button_type )
			{
				case BuyButton.INGAME_ITEM.MISSILE_1UP: buyButton.buyCost = costPowerUp; break;
				// Two power-ups cost 1.8 times one, truncated: costPowerUp 100 gives 180.
				case BuyButton.INGAME_ITEM.MISSILE_2UP: 	buyButton.buyCost = (int)( costPowerUp * 2.0f - costPowerUp*0.2f );	break;
				case BuyButton.INGAME_ITEM.RECOVERY_HP: 	buyButton.buyCost = costHeart;				break;
				// Damage and critical upgrades cost 15% more than the other magic upgrades:
				// magicUp 40 gives 46.
				case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE: case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_CRITICAL: buyButton.buyCost = (int)( magicUp + magicUp*0.15f ); break;
				case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA: case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA_RECOVERY: case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP: buyButton.buyCost = magicUp; break;
			}	
		}
	}

	public void ShowPanel()
	{
		// Clearing bEndPanel lets Update run the countdown again once the open animation ends.
		bEndPanel = false;
		gameObject.SetActiveRecursively( true );
		animation[ "Window - Forward" ].speed = 1.0f;
		animation[ "Window - Forward" ].time = 0.0f;	
		animation.Play( "Window - Forward" );

		curTime = 0.0f;
		// Displayed and target counts start equal, so Update runs no count-down animation until a
		// purchase.
		curCoinCount = GameManager.Instance.GetCoinManager().GetCoinCount();
		targetCoinCount = curCoinCount;
		crystalCountLabel.text = curCoinCount.ToString();

		// The item chosen for the first magic stone slot is handed to the second slot below when
		// that slot is shown.
		BuyButton.INGAME_ITEM firstItem = magicStoneItem.ChangeItem();

		// At full health, or while health is already recovering, the heart offer is replaced by a
		// second magic stone slot.
		if( GameManager.Instance.GetPlayer().IsMaxHp() || GameManager.Instance.GetPlayer().IsRecoveryHp() ) // 최대체력이거나 회복중인경우
		{
			HeartItem.SetActive( false );
			magicStoneItem2.gameObject.SetActive( true );
			magicStoneItem2.ChangeItem( firstItem );
		}
		else
		{
			HeartItem.SetActive( true );
			magicStoneItem2.gameObject.SetActive( false );
		}

		// Boss level 2 or below gives zero or a negative step, so prices can drop below base; the
		// step is capped at 8. Example: boss level 6 gives step 4, power-up cost costPowerUp + 60,
		// magic cost magicUp + 20.
		int step = GameManager.Instance.GetMonsterSpawnManager().GetBossLevel()-2;
		if( step > 8 )
		{
			step = 8;
		}
		int costpower = costPowerUp + (step * 15);
		int costmagic = magicUp + (step * 5);

		foreach( BuyButton buyButton in buyButtonArray )
		{
			switch( buyButton.button_type )
			{
				case BuyButton.INGAME_ITEM.MISSILE_1UP: buyButton.buyCost = costpower; break;
				// Same 1.8 ratio as in Start, on the level-scaled price: costpower 100 gives 180.
				case BuyButton.INGAME_ITEM.MISSILE_2UP: 	buyButton.buyCost = (int)( costpower * 2 - costpower*0.2f );	break;
				case BuyButton.INGAME_ITEM.RECOVERY_HP: 	buyButton.buyCost = costHeart;				break;
				case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE: case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_CRITICAL: buyButton.buyCost = (int)( costmagic + costmagic*0.15f ); break;
				case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA: case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA_RECOVERY: case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP: buyButton.buyCost = costmagic; break;
			}

			// Prices are rounded down to a multiple of 5: 46 becomes 45, 183 becomes 180.
			int remain = buyButton.buyCost % 5;
			buyButton.buyCost -= remain;
		}

		foreach( BuyButton buyButton in buyButtonArray )
		{
			// Each button gets the balance so it can judge whether its item is affordable.
			buyButton.InitButton( (int)targetCoinCount );
		}

		GameManager.Instance.GetBlackScreenUI().ShowBlackScreen();
		skipButtonObject.SetActiveRecursively( false );
		statusLabelSet.Reset();
	}
	
	public void DisappearPanel()
	{
		// Guards against replaying the close animation and black-screen fade when the panel is
		// already hidden.
		if( false == gameObject.active )
		{
			return;
		}

		// Playing the open clip backward from its end serves as the closing animation.
		animation[ "Window - Forward" ].speed = -1.0f;
		animation[ "Window - Forward" ].time = animation[ "Window - Forward" ].length;	
		animation.Play( "Window - Forward" );

		GameManager.Instance.GetBlackScreenUI().DisappearBlackScreen();
		bEndPanel = true;
	}

	void Update () 
	{
		// The countdown runs only while the panel is open and its animation has stopped, so time
		// spent opening is not counted.
		if( false == bEndPanel && false == animation.IsPlaying( "Window - Forward" ) )
		{
			curTime += Time.deltaTime;
			if( curTime > targetTime )
			{
				curTime = targetTime;
				DisappearPanel();
			}
		} else if( false == animation.IsPlaying( "Window - Forward" ) ) {

			// Reached only when bEndPanel is set and the reverse animation has finished; hiding
			// the object right after stops further calls.
			GameManager.Instance.StageStart();
			// 다시 패널 안보이게함
			gameObject.SetActiveRecursively( false );
		}

		// 스킵버튼		
		if( GameManager.Instance.GetMonsterSpawnManager().IsInitializeMonster() == true &&
			skipButtonObject.active == false )
		{
			// The skip button stays hidden until the spawn manager reports its monsters are
			// initialized.
			skipButtonObject.SetActiveRecursively( true );
		}
		
		// 보유 코인 업데이트
		if( curCoinCount > targetCoinCount )
		{
			// With coinReduceSpeed 1000 and a 0.016 s frame, the shown count drops by 16 coins per
			// frame, clamped at the target.
			curCoinCount -= Time.deltaTime*coinReduceSpeed;
			if( curCoinCount < targetCoinCount )
			{
				curCoinCount = targetCoinCount;
			}
			
			crystalCountLabel.text = String.Format( "{0:F0}", curCoinCount );
		}

		// Truncates toward zero: 4.7 seconds left shows as 4.
		int sec = (int)(targetTime-curTime);
		remainTimeLabel.text = String.Format( Localization.instance.Get("shop_remain_time"), sec );

	}
	
	public void BuyItem( int _cost )
	{
		// Coins are taken at once from the CoinManager; only the label lags, catching up in
		// Update.
		targetCoinCount -= _cost;
		GameManager.Instance.GetCoinManager().DecreaseCoin( _cost );
		GameManager.Instance.GetStatisticsManager().AddShopUseMoney( _cost );

		foreach( BuyButton buyButton in buyButtonArray )
		{
			// Buttons are refreshed with the new balance after each purchase.
			buyButton.ResetButton( (int)targetCoinCount );
		}

		statusLabelSet.ChangeCheck();
	}
	
	#endregion method
	
	#region member variable

	public float targetTime = 20.0f;
	
	public UILabel remainTimeLabel;
	public UILabel crystalCountLabel;

	public BuyButton [] buyButtonArray;
	private float curTime;

	public float coinReduceSpeed = 1000.0f;
	private float targetCoinCount;
	private float curCoinCount;

	public GameObject skipButtonObject;

	public StatusLabelSet statusLabelSet;

	public MagicStoneItem magicStoneItem;
	public MagicStoneItem magicStoneItem2;
	public GameObject HeartItem;

	private bool bEndPanel = false;

	public int costPowerUp;
	public int costHeart;
	public int magicUp;

	#endregion member variable
}
