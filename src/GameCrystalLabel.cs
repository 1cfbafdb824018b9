using UnityEngine;

public class GameCrystalLabel : MonoBehaviour {
	private UILabel _label;
	
	// Use this for initialization
	void Start () 
	{
		_label = GetComponent<UILabel>();		
		_label.text = "0";
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Shows the run's coin count only while a game runs; until then it keeps "0" from Start.
		if( GameManager.Instance.bGameStart )
		{
			_label.text = GameManager.Instance.GetCoinManager().GetCoinCount().ToString();
		}
	}
}
