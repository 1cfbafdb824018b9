using UnityEngine;

/// <summary>
/// The buy button under a locked hero's select button. With enough crystals a click opens a confirm
/// popup whose yes answer lands in OnYes; with too few, the button's play animation opens the store.
/// </summary>
public class BuyCharacterButton : MonoBehaviour {
	public int price;
	public CharacterManager.CHARACTER_INDEX character;

	private UIButtonPlayAnimation _connectPurchase;

	void Start () {
		this.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format("{0:N0}", price);
	}

	void Update() {
		// The purchase-link animation is enabled only while the price exceeds the crystal count.
		_connectPurchase.enabled = price > DataManager.Instance.GetCrystalCount();
	}

	void OnClick () {
		if(price > DataManager.Instance.GetCrystalCount())
		{
			GameManager.Instance.GetStoreConnectPanel().SetType(PurchasePanel.PANEL_TYPE.COIN);
			return;
		}
		string name = Localization.instance.Get("archer_name");
		if(character == CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN)
			name = Localization.instance.Get("wizard_name");
		// Passing this object makes the popup call OnYes here on confirmation.
		GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("buy_message"), name, price), this.gameObject);
	}

	void OnYes()
	{
		// Crystals are checked again because the count can change while the popup is open.
		if(price > DataManager.Instance.GetCrystalCount()) return;

		DataManager.Instance.DecreaseCrystalCount(price);
		DataManager.Instance.CharacterUnlock(character);
		GameManager.Instance.GetStatisticsManager().AddCharacterBuy();
		// The item hides this button and enables the hero's select button and its skin's buy button.
		transform.parent.parent.GetComponent<SkinItem>().UpdateItem();
		GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.BUY_SOUND);
	}

	void OnEnable()
	{
		_connectPurchase = GetComponent<UIButtonPlayAnimation>();
	}
}
