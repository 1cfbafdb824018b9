using UnityEngine;

/// <summary>
/// The boosts bought before a run. Each kind indexes GameManager.boostData, which Player.VirtualCreate
/// reads and clears when the run starts.
/// One sits on each boost's checkbox in the Boost Panel: checking it picks the boost and moves its price onto
/// the panel's CrystalCheckOutLabel, unchecking gives the price back.
/// </summary>
public class BattleItemManager : MonoBehaviour
{
	public enum ITEM_KIND
	{
		KIND_RECOVERY_HP = 0,		// +1 max HP
		KIND_LEVELUP,				// three player levels
		KIND_MAGNET,				// a 30 s magnet
		KIND_DOUBLESHOT,			// 20 s of double shot
	}

	public ITEM_KIND kind;
	public int price;
	public CrystalCheckOutLabel checkOut;

	//#--------------------------------------------------
	//# The picks start cleared each time the panel opens, as the checkout label's sum does.
	//#--------------------------------------------------
	void OnEnable()
	{
		GameManager.Instance.boostData[(int)kind] = false;
		GetComponent<UICheckbox>().isChecked = false;
	}

	void OnActivate( bool _check )
	{
		if( _check == GameManager.Instance.boostData[(int)kind] )
		{
			return;
		}

		if( _check )
		{
			// A boost the balance left on the label can't cover stays unpicked.
			if( checkOut.GetCurrentCrystal() < price )
			{
				GetComponent<UICheckbox>().isChecked = false;
				return;
			}
			GameManager.Instance.boostData[(int)kind] = true;
			checkOut.OnCheckOut( price );
		}
		else
		{
			GameManager.Instance.boostData[(int)kind] = false;
			checkOut.OnCancleCheckOut( price );
		}
	}
}
