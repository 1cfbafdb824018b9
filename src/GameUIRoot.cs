using UnityEngine;

public class GameUIRoot : MonoBehaviour {

	public FloatingText player_level_label ; 
	public FloatingGaugeBar player_mana_bar;
	public HeartObject HP_UI; 
	
	// Use this for initialization
	void Awake () 
	{
		// Registered in Awake so GameManager holds the root before other scripts' Start.
		GameManager.Instance.SetGameUiRoot( GetComponent<UIRoot>() );
		// This root's own camera starts off.
		transform.FindChild("Camera").gameObject.active = false;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Binds the HUD to a new player; the player must have the child path "specialbar_pos/level
	/// pos".
	/// </summary>
	public void ResetGame( GameObject player )
	{
		player_level_label.Target = player.transform.FindChild("specialbar_pos").FindChild( "level pos").gameObject; 
		
		player.GetComponent<Player>().SetHpUI( HP_UI ) ;
	}
}
