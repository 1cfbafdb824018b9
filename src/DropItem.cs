using UnityEngine;

/// <summary>
/// A pooled pick-up of dropItemType. DropItemManager picks it with VirtualCreate and places it; it
/// falls down the screen, is drawn to the hero while the magnet is on, and when it meets the hero's
/// "ItemCollisionBox" it applies its effect and goes back to the pool. A coin that leaves the screen
/// unpicked breaks the combo.
/// </summary>
public class DropItem : MonoBehaviour
{
	private const string ITEM_COLLISION_BOX = "ItemCollisionBox";

	private const int COIN_POINT		= 10;		// coins for DROP_COIN
	private const int COIN_2_POINT		= 20;		// coins for DROP_COIN_2 (combo fever)
	private const int COIN_RARE_POINT	= 50;		// coins for DROP_COIN_RARE

	public DropItemManager.DROP_ITEM_TYPE dropItemType;

	public float fallSpeed = 80f;					// falling speed, world units a second
	public float magnetSpeed = 400f;				// speed toward the hero while the magnet is on

	void Awake()
	{
		// Items start in the pool, hidden until VirtualCreate.
		gameObject.SetActiveRecursively(false);
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 pos = transform.position;

		if(GameManager.Instance.GetPlayer().IsMagnet())
		{
			Vector3 playerPos = GameManager.Instance.GetPlayerPosition();
			playerPos.z = pos.z;
			pos = Vector3.MoveTowards(pos, playerPos, magnetSpeed * Time.deltaTime);
		}
		else
		{
			pos.y -= fallSpeed * Time.deltaTime;
		}

		transform.position = pos;

		// Off the bottom of the screen: back to the pool.
		if(pos.y < GameManager.Instance.GetMainCameraObject().screenMinHeightY)
		{
			if(IsCoin())
			{
				GameManager.Instance.GetDropItemManager().ComboCrash();
			}

			VirtualDestroy();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag != ITEM_COLLISION_BOX)
			return;

		GetItem();

		VirtualDestroy();
	}

	bool IsCoin()
	{
		return dropItemType == DropItemManager.DROP_ITEM_TYPE.DROP_COIN ||
			dropItemType == DropItemManager.DROP_ITEM_TYPE.DROP_COIN_2 ||
			dropItemType == DropItemManager.DROP_ITEM_TYPE.DROP_COIN_RARE;
	}

	void GetItem()
	{
		SoundManager soundManager = GameManager.Instance.GetSoundManager();

		switch(dropItemType)
		{
		case DropItemManager.DROP_ITEM_TYPE.DROP_COIN:
			GameManager.Instance.AddCoinPoint(COIN_POINT);
			GameManager.Instance.GetDropItemManager().AddCombo();
			soundManager.PlaySFX(SoundManager.SOUND_EFFECT.GET_COIN);
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_COIN_2:
			GameManager.Instance.AddCoinPoint(COIN_2_POINT);
			GameManager.Instance.GetDropItemManager().AddCombo();
			soundManager.PlaySFX(SoundManager.SOUND_EFFECT.GET_COIN);
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_COIN_RARE:
			GameManager.Instance.AddCoinPoint(COIN_RARE_POINT);
			GameManager.Instance.GetDropItemManager().AddCombo();
			soundManager.PlaySFX(SoundManager.SOUND_EFFECT.GET_COIN_RARE);
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_EXPBOOK:
			GameManager.Instance.GetExpManager().ExpBoost();
			soundManager.PlaySFX(SoundManager.SOUND_EFFECT.GET_EXP_BOOK);
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_POWERUP:
			GameManager.Instance.GetPlayer().PowerUp();
			soundManager.PlaySFX(SoundManager.SOUND_EFFECT.GET_DOUBLE_SHOT);
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_MAGNET:
			GameManager.Instance.GetPlayer().SetMagnet();
			soundManager.PlaySFX(SoundManager.SOUND_EFFECT.GET_MAGNET);
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_SHIELD:
			GameManager.Instance.GetPlayer().RecoveryHp();
			break;

		case DropItemManager.DROP_ITEM_TYPE.DROP_STAR:
			GameManager.Instance.GetPlayer().StarMode();
			break;
		}
	}

	/// <summary>
	/// 가상 생성자
	/// </summary>
	public void VirtualCreate()
	{
		gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// 가상 소멸자
	/// </summary>
	public void VirtualDestroy()
	{
		gameObject.SetActiveRecursively(false);
	}
}
