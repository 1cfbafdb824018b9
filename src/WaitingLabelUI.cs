using UnityEngine;

public class WaitingLabelUI : MonoBehaviour {
	private UILabel	_label;
	private float	curTime = 0;
	private int		dotCount = 0;
	// Use this for initialization
	void Start () {
		_label	= GetComponent<UILabel>();
		_label.text = "Waiting..";
	}
	
	// Update is called once per frame
	void Update () {
	
		curTime+=Time.deltaTime;
		// Adds a dot every 0.5 s. On the fourth dot it returns to "Waiting..", so at most five
		// dots are visible.
		if(curTime >0.5f)
		{
			curTime	= 0;
			_label.text += ".";
			dotCount++;
			if(dotCount > 3)
			{
				dotCount = 0;
				_label.text = "Waiting..";	
			}
		}
		
	}
}
