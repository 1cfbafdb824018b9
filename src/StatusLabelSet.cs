/*
 * Shows the player's stats and level in a set of labels. Reset fills every label from the current
 * player and experience manager in white and caches the five stat values. ChangeCheck compares
 * each cached value with the live one and rewrites, in yellow, only the labels whose value moved.
 * Reset must therefore run first to set the baseline.
 */
using UnityEngine;

public class StatusLabelSet : MonoBehaviour {

	public UILabel damageLabel;
	public UILabel criticalLabel;
	public UILabel mpMaxLabel;
	public UILabel mpRecoveryLabel;
	public UILabel expBonusLabel;

	public UILabel remainExpLabel;
	public UILabel lvLabel;

	/// <summary>
	/// Stat values cached by the last Reset or ChangeCheck, used as the baseline for spotting
	/// changes.
	/// </summary>
	int damage;
	float critical;
	float mpmax;
	float mpRecovery;
	float expBonus;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Reset()
	{
		damage = GameManager.Instance.GetPlayer().GetDamagePower();
		// Damage shows the raw power plus the increase rate as a percent, so a rate of 0.25 prints
		// "(+25%)".
		damageLabel.text = string.Format("{0} (+{1}%)", GameManager.Instance.GetPlayer().GetDamagePower(),
                                         GameManager.Instance.GetPlayer().GetIncreaseDamageRate() * 100.0f);
		damageLabel.color = Color.white;

		critical = GameManager.Instance.GetPlayer().GetCriticalRate();
		criticalLabel.text = string.Format("{0} %", critical * 100.0f);
		criticalLabel.color = Color.white;

		mpmax = GameManager.Instance.GetPlayer().GetMaxMana();		
		mpMaxLabel.text = mpmax.ToString();
		mpMaxLabel.color = Color.white;

		mpRecovery = GameManager.Instance.GetPlayer().GetManaRecoverySpeed();
		mpRecoveryLabel.text = mpRecovery.ToString();
		mpRecoveryLabel.color = Color.white;

		expBonus = GameManager.Instance.GetExpManager().GetIncreaseExpRate();
		expBonusLabel.text = string.Format("{0} %", expBonus * 100.0f);
		expBonusLabel.color = Color.white;

		// The experience and level labels are written only here, so ChangeCheck never touches
		// them.
		remainExpLabel.text = string.Format("{0}/{1}", GameManager.Instance.GetExpManager().GetCurrentExp(),
                                            GameManager.Instance.GetExpManager().GetCurrentExpTable());
		lvLabel.text = string.Format("Lv.{0}", GameManager.Instance.GetExpManager().GetPlayerLevel());
    }

	public void ChangeCheck()
	{
		Debug.Log("changeCheck");
		Debug.Log(damage);
		Debug.Log(GameManager.Instance.GetPlayer().GetDamagePower());
		// Yellow marks a stat that differs from the baseline. The cache is also updated, so a
		// later ChangeCheck with no change leaves the yellow in place until Reset restores white.
		if(damage != GameManager.Instance.GetPlayer().GetDamagePower())
		{
			damage = GameManager.Instance.GetPlayer().GetDamagePower();
			damageLabel.text = string.Format("{0} (+{1}%)", GameManager.Instance.GetPlayer().GetDamagePower(),
                                        GameManager.Instance.GetPlayer().GetIncreaseDamageRate() * 100.0f);
			damageLabel.color = Color.yellow;
		}
		// Float values are compared exactly, so any tiny difference in a rate counts as a change.
		if(critical != GameManager.Instance.GetPlayer().GetCriticalRate())
		{
			critical = GameManager.Instance.GetPlayer().GetCriticalRate();
			criticalLabel.text = string.Format("{0} %", critical * 100.0f);
			criticalLabel.color = Color.yellow;
		}

		if(mpmax != GameManager.Instance.GetPlayer().GetMaxMana())
		{
			mpmax = GameManager.Instance.GetPlayer().GetMaxMana();		
			mpMaxLabel.text = mpmax.ToString();
			mpMaxLabel.color = Color.yellow;
		}
		
		if(mpRecovery != GameManager.Instance.GetPlayer().GetManaRecoverySpeed())
		{
			mpRecovery = GameManager.Instance.GetPlayer().GetManaRecoverySpeed();
			mpRecoveryLabel.text = mpRecovery.ToString();
			mpRecoveryLabel.color = Color.yellow;
		}
		if(expBonus != GameManager.Instance.GetExpManager().GetIncreaseExpRate())
		{
			expBonus = GameManager.Instance.GetExpManager().GetIncreaseExpRate();
			expBonusLabel.text = string.Format("{0} %", expBonus * 100.0f);
			 expBonusLabel.color = Color.yellow;
		}
	}
}
