/*
 * Sets the select and buy buttons for one character and one of its skins from unlock flags in
 * DataManager. Start finds the buttons by child name, refreshes once and registers with the
 * character panel. The panel calls UpdateItem again every time it is shown.
 */
using UnityEngine;

public class SkinItem : MonoBehaviour {

	UIButton characterSelectButton;
	UIButton characterBuyButton;

	UIButton skinSelectButton;
	UIButton skinBuyButton;
	public CharacterManager.CHARACTER_INDEX charIndex;
	public CharacterManager.CHARACTER_SKIN skinIndex;
	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
		characterSelectButton = transform.FindChild("default").GetComponent<UIButton>();
		characterBuyButton= characterSelectButton.gameObject.transform.FindChild("buy").GetComponent<UIButton>();
		skinSelectButton = transform.FindChild("skin_1").GetComponent<UIButton>();
		skinBuyButton = skinSelectButton.gameObject.transform.FindChild("buy").GetComponent<UIButton>();
		
		UpdateItem();
        
		GameManager.Instance.GetCharacterPanel().RegistSkinItem(this);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    
	void OnEnable()
	{

	}

	public void UpdateItem()
	{
		// ShowPanel can call this before Start has found the buttons. Returning here skips that
		// refresh, and Start then runs its own.
		if(characterSelectButton == null) return;

		characterBuyButton.gameObject.SetActiveRecursively(false);
		characterSelectButton.isEnabled = false;
		//캐릭터 언락 체크
		bool bUnlocked = DataManager.Instance.GetCharacterUnlock(charIndex);
		// A locked character shows only its buy button and leaves both selects disabled. An
		// unlocked character enables its select and shows the skin buy button only while the skin
		// is locked.
		if(bUnlocked)
		{

			characterSelectButton.isEnabled = true;
			characterBuyButton.gameObject.SetActiveRecursively(false);
			
			if(DataManager.Instance.GetCharacterSkinUnlock(skinIndex))
			{
				skinBuyButton.gameObject.SetActiveRecursively(false);
				skinSelectButton.isEnabled = true;
            }
			else
			{
				skinBuyButton.gameObject.SetActiveRecursively(true);
				skinSelectButton.isEnabled = false;
            }

			
        }
		else
		{
			characterSelectButton.isEnabled = false;
			characterBuyButton.gameObject.SetActiveRecursively(true);
			
			skinBuyButton.gameObject.SetActiveRecursively(false);
			skinSelectButton.isEnabled = false;
        }
    }
}
