/*
 * Highlights a character button while its index matches DataManager's current character, switching
 * between the "WindowFooter" (selected) and "WindowCaption" background sprites. Clicking the
 * button makes that character current.
 */
using UnityEngine;

public class SelectCharacterButton : MonoBehaviour {

	public CharacterManager.CHARACTER_INDEX index;
	bool bSelected;
	UISprite sprite;
	// Use this for initialization
	void Start () {
        
		sprite = transform.FindChild("Background").GetComponent<UISprite>();


        //이미 선택되어있는거면 bSelected 체크
		Debug.Log((CharacterManager.CHARACTER_INDEX)DataManager.Instance.GetCurrentCharacter());
		if(index == (CharacterManager.CHARACTER_INDEX)DataManager.Instance.GetCurrentCharacter())
		{
			bSelected = true;
			sprite.spriteName = "WindowFooter";
			
        }
		else
		{
			sprite.spriteName = "WindowCaption";
			sprite.color = Color.white;
			
        }
    }
	
	// Update is called once per frame
	void Update () {
	
		// Polls every frame, so a selection made through another button clears this button's
		// highlight on the next frame.
		if(bSelected) //자기가 선택되어 있는 상태라면
		{
			if(index != (CharacterManager.CHARACTER_INDEX)DataManager.Instance.GetCurrentCharacter()   )
			{
				bSelected = false;
				sprite.spriteName = "WindowCaption";

            }
		}
		else
		{
			if(index == (CharacterManager.CHARACTER_INDEX)DataManager.Instance.GetCurrentCharacter()   )
			{
				
				bSelected = true;
				sprite.spriteName = "WindowFooter";
			}
		}
	}

	void OnClick()
	{
		// The index is cast to byte, so enum values must fit in 0–255.
		DataManager.Instance.CharacterSelect((byte)index);
    }
}
