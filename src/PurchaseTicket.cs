using UnityEngine;

/// <summary>
/// A play-ticket offer in the Purchase Panel's ticket tab, paid in crystals (the store sells only
/// crystals). Tickets are added without the cap of six.
/// </summary>
public class PurchaseTicket : MonoBehaviour {

	public int price;
	public int count;

	void OnClick()
	{
		// Too few crystals: nothing is charged and the panel switches to the crystal tab.
		if(price > DataManager.Instance.GetCrystalCount())
		{
			GameManager.Instance.GetPurchasePanel().SetType(PurchasePanel.PANEL_TYPE.COIN);
		}
		else
		{
			DataManager.Instance.DecreaseCrystalCount(price);
			DataManager.Instance.AddPlayTicket(count);
			GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.BUY_SOUND);
		}
	}
}
