using UnityEngine;

/// <summary>
/// The run's coin purse, spent in the stage shop. Every BONUS_BOX_COIN coins picked up, a bonus box
/// falls from the top of the screen; when it reaches the hero it opens into DropItemManager's bonus
/// drop. While the box is on the field the stage can't end (DropItemManager.IsFieldItem).
/// </summary>
public class CoinManager : MonoBehaviour
{
	private const int BONUS_BOX_COIN			= 1000;		// coins picked up per bonus box
	private const int BONUS_BOX_ITEM_COUNT		= 5;		// items in a bonus box
	private const float BONUS_BOX_OPEN_RANGE	= 30f;		// distance to the hero that opens the box

	public GameObject bonusBox;								// the box object shown on the field
	public float bonusBoxSpeed = 80f;						// falling speed of the box, world units a second

	private int coinCount = 0;
	private int bonusCoinCount = 0;							// coins toward the next bonus box
	private bool bFieldBonusBox = false;

	void Awake()
	{
		GameManager.Instance.SetCoinManager(this);
	}

	// Use this for initialization
	void Start()
	{
		bonusBox.SetActiveRecursively(false);
	}

	// Update is called once per frame
	void Update()
	{
		if(!bFieldBonusBox)
			return;

		Vector3 pos = bonusBox.transform.position;
		pos.y -= bonusBoxSpeed * Time.deltaTime;
		bonusBox.transform.position = pos;

		Vector3 playerPos = GameManager.Instance.GetPlayerPosition();

		if(Mathf.Abs(pos.x - playerPos.x) < BONUS_BOX_OPEN_RANGE && Mathf.Abs(pos.y - playerPos.y) < BONUS_BOX_OPEN_RANGE)
		{
			GameManager.Instance.GetEffectManager().PlayEffect(EffectManager.EFFECT_TYPE.BOX_SMOKE, pos);
			GameManager.Instance.GetDropItemManager().DropCoinBonus(pos, BONUS_BOX_ITEM_COUNT);

			HideBonusBox();
		}
		else if(pos.y < GameManager.Instance.GetMainCameraObject().screenMinHeightY)
		{
			HideBonusBox();
		}
	}

	void ShowBonusBox()
	{
		// Somewhere along the top edge of the screen, inside the hero's reach.
		Vector3 pos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		pos.x = Random.Range(GameManager.Instance.minScreenX, GameManager.Instance.maxScreenX);
		pos.z = bonusBox.transform.position.z;

		bonusBox.transform.position = pos;
		bonusBox.SetActiveRecursively(true);
		bFieldBonusBox = true;

		GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.COIN_LEVEL_UP);
	}

	void HideBonusBox()
	{
		bonusBox.SetActiveRecursively(false);
		bFieldBonusBox = false;
	}

	public bool IsFieldBonusBox()
	{
		return bFieldBonusBox;
	}

	public void AddCoin(int point)
	{
		coinCount += point;
		bonusCoinCount += point;

		if(bonusCoinCount >= BONUS_BOX_COIN && !bFieldBonusBox)
		{
			bonusCoinCount -= BONUS_BOX_COIN;
			ShowBonusBox();
		}
	}

	public void DecreaseCoin(int cost)
	{
		coinCount -= cost;
	}

	public int GetCoinCount()
	{
		return coinCount;
	}

	public void Reset()
	{
		coinCount = 0;
		bonusCoinCount = 0;
		HideBonusBox();
	}
}
