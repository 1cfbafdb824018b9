/*
 * Lets the player buy a character skin with crystals. The label shows the price, and a click opens
 * a confirmation popup that names the skin and is passed this object. OnYes spends the crystals,
 * unlocks the skin and selects it.
 */
using UnityEngine;

public class BuySkinButton : MonoBehaviour {
    public int price;
	public CharacterManager.CHARACTER_SKIN skin;
	
	private UIButtonPlayAnimation _connectPurchase;
	
	void Start () {
		_connectPurchase = GetComponent<UIButtonPlayAnimation>();
		this.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format("{0:N0}", price); 
	}

	void Update() {
		// The attached play-animation component is enabled only while the price is above the
		// current crystal count.
		if(price > DataManager.Instance.GetCrystalCount()) 
			_connectPurchase.enabled = true;
		else
			_connectPurchase.enabled = false;
	}
	
	void OnClick () {
        if(price > DataManager.Instance.GetCrystalCount()) 
		{
		}
		else
		{
			// Skins that match none of the three cases keep this default name.
			string name = "기사";
			switch(skin)
			{
			case CharacterManager.CHARACTER_SKIN.SKIN_KNIGHT_1:
				name = Localization.instance.Get("knight_skin1_name");
				break;
			case CharacterManager.CHARACTER_SKIN.SKIN_ARCHER_1:
				name = Localization.instance.Get("archer_skin1_name");
				break;
			case CharacterManager.CHARACTER_SKIN.SKIN_MAGICIAN_1:
				name = Localization.instance.Get("wizard_skin1_name");
				break;
			}
			GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("buy_message"), name, price), this.gameObject);
		}
	}
	
	void OnYes()
	{
		// Crystals are checked again here; if they are short, the store panel is set to the coin
		// type instead of buying.
		if(price > DataManager.Instance.GetCrystalCount()) 
		{
            GameManager.Instance.GetStoreConnectPanel().SetType(global::PurchasePanel.PANEL_TYPE.COIN);
		}
		else
		{
	        DataManager.Instance.DecreaseCrystalCount(price);
	        DataManager.Instance.SkinUnlock(skin);
	        // After a purchase this button hides itself and enables its parent button.
	        this.gameObject.SetActiveRecursively(false);
	        this.transform.parent.GetComponent<UIButton>().isEnabled = true;
			DataManager.Instance.CharacterSelect((byte)skin);
			GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.BUY_SOUND);			
		}
	
	}
	
	void OnEnable()
	{
		_connectPurchase = GetComponent<UIButtonPlayAnimation>();
	}
}
