/*
 * Each time the object is enabled, sets the assigned sprite to the illustration of the current
 * base character; with no sprite assigned it does nothing, and an unmatched character keeps the
 * knight image.
 */
using UnityEngine;

public class CharacterIllustChanger : MonoBehaviour {
	public UISprite _uiSprite;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		if(_uiSprite == null)
			return;
		
		string imageName = "illust_knight";
		
		switch(DataManager.Instance.GetCurrentCharacterBase())
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
			imageName = "illust_knight";
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
			imageName = "illust_archer";
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
			imageName = "illust_wizard";
			break;
		}
		
		_uiSprite.spriteName = imageName;
	}
}
