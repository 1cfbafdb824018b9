using UnityEngine;

/// <summary>
/// A button of the stage-clear shop (MaintenancePanel), selling its current button_type for buyCost
/// coins. It shows its price on the "price" child and is enabled while the coins cover the price.
/// </summary>
public class BuyButton : MonoBehaviour
{
	public enum INGAME_ITEM
	{
		MISSILE_1UP = 0,
		MISSILE_2UP,
		RECOVERY_HP,
		MAGIC_UPGRADE_DAMAGE,
		MAGIC_UPGRADE_CRITICAL,
		MAGIC_UPGRADE_MANA,
		MAGIC_UPGRADE_MANA_RECOVERY,
		MAGIC_UPGRADE_EXP,
	}

	private const float UPGRADE_DAMAGE_RATE		= 0.1f;		// +10% shot damage
	private const float UPGRADE_CRITICAL_RATE	= 0.05f;	// +5% critical chance
	private const float UPGRADE_MANA			= 10f;		// +10 max mana
	private const float UPGRADE_MANA_RECOVERY	= 1f;		// +1 mana a second
	private const float UPGRADE_EXP_RATE		= 0.1f;		// +10% experience

	public INGAME_ITEM button_type;
	public int buyCost;

	private UIButton _button;
	private UILabel _label;

	void Awake()
	{
		_button = GetComponent<UIButton>();
		_label = transform.FindChild("price").GetComponent<UILabel>();
	}

	/// <summary>
	/// The shop opens: shows the price and enables the button if coinCount covers it.
	/// </summary>
	public void InitButton(int coinCount)
	{
		_label.text = string.Format("{0:N0}", buyCost);

		ResetButton(coinCount);
	}

	/// <summary>
	/// The coins changed: enabled while coinCount covers the price.
	/// </summary>
	public void ResetButton(int coinCount)
	{
		_button.isEnabled = (buyCost <= coinCount);
	}

	void OnClick()
	{
		// The item is applied before paying, so the panel's status labels see the change.
		ApplyItem();

		GameManager.Instance.GetMaintenancePanel().BuyItem(buyCost);
		GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.BUY_SOUND);
	}

	void ApplyItem()
	{
		Player player = GameManager.Instance.GetPlayer();

		switch(button_type)
		{
		case INGAME_ITEM.MISSILE_1UP:
			player.ShootMissileLevelUp();
			break;
		case INGAME_ITEM.MISSILE_2UP:
			player.ShootMissileLevelUp();
			player.ShootMissileLevelUp();
			break;
		case INGAME_ITEM.RECOVERY_HP:
			player.RecoveryHp();
			break;
		case INGAME_ITEM.MAGIC_UPGRADE_DAMAGE:
			player.IncreaseDamageRate(UPGRADE_DAMAGE_RATE);
			break;
		case INGAME_ITEM.MAGIC_UPGRADE_CRITICAL:
			player.AddCriticalRate(UPGRADE_CRITICAL_RATE);
			break;
		case INGAME_ITEM.MAGIC_UPGRADE_MANA:
			player.AddMaxMana(UPGRADE_MANA);
			break;
		case INGAME_ITEM.MAGIC_UPGRADE_MANA_RECOVERY:
			player.AddManaRFecoverySpeed(UPGRADE_MANA_RECOVERY);
			break;
		case INGAME_ITEM.MAGIC_UPGRADE_EXP:
			GameManager.Instance.GetExpManager().AddIncreaseExpRate(UPGRADE_EXP_RATE);
			break;
		}
	}
}
