/*
 * Pays a crystal bonus scaled to the stored rival score, records the bonus as given for the day,
 * and shows the amount in a localized popup.
 */
using UnityEngine;

public class RivalBonusButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick()
	{
		GetComponent<UIButton>().isEnabled = false;
		// give point
		int givecoin = 1000;
		// The limits are strict. A score of 2000001 pays 3000, exactly 2000000 falls to the next
		// tier and pays 2500, and 500000 or less pays 1000.
		if(DataManager.Instance.GetRivalScore() > 2000000)
		{
			givecoin = 3000;
		}
		else if(DataManager.Instance.GetRivalScore() > 1500000)
		{
			givecoin = 2500;	
		}
		else if(DataManager.Instance.GetRivalScore() > 1000000)
		{
			givecoin = 2000;	
		}
		else if(DataManager.Instance.GetRivalScore() > 500000)
		{
			givecoin = 1500;	
		}
		else
		{
			givecoin = 1000;	
		}
		
		DataManager.Instance.AddCrystalCount(givecoin);
		
		DataManager.Instance.GiveRivalBonusDay();
		GameManager.Instance.GetPopupPanel().PopupMesseage(string.Format(Localization.instance.Get("get_coin"), givecoin), null);
	}
}
