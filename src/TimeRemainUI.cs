/*
 * Shows the time left until GameManager's week deadline in a localized label, refreshed at start
 * and then about every three seconds.
 */
using UnityEngine;
using System;
public class TimeRemainUI : MonoBehaviour {
	private UILabel _label;
	private float curTime=0;
	private DateTime _week;
	// Use this for initialization
	void Start () {
		_label = GetComponent<UILabel>();
		
		UpdateRemainTime();
	}
	
	void UpdateRemainTime()
	{
		TimeSpan	gap	=	GameManager.Instance.GetThisWeek() - DateTime.UtcNow;
					
		// Only the largest nonzero unit is shown. With 2 days 5 hours left it shows 2 days, and
		// with 0 days 3 hours it shows 3 hours. After the deadline every part is zero or negative,
		// so the no-time text shows.
		if(gap.Days > 0)
		{
			_label.text = string.Format(Localization.instance.Get("remain_time_day"), gap.Days);
		}
		else if(gap.Hours > 0)
		{
			_label.text = string.Format(Localization.instance.Get("remain_time_hour"), gap.Hours);
		}
		else if(gap.Minutes > 0)
		{
			_label.text = string.Format(Localization.instance.Get("remain_time_minute"), gap.Minutes);
		}
		else
		{
			_label.text = string.Format(Localization.instance.Get("remain_time_notime"));
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		curTime+=Time.deltaTime;
		if(curTime>3f)
		{
			// Resetting to zero drops any time past three seconds.
			curTime = 0;
			UpdateRemainTime();			
		}
	}
}
