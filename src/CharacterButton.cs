/*
 * Shows the face sprite of the current character base on a button and, when clicked, asks the
 * shared character panel to open with this button's panel as the one to return to. Update polls
 * DataManager every frame but only rewrites the sprite when the stored base differs from the
 * cached index.
 */
using UnityEngine;

public class CharacterButton : MonoBehaviour {

	public GameObject parentPanel;

	UISprite char_face;

	CharacterManager.CHARACTER_INDEX curIndex;
	// Use this for initialization
	void Start () {

		// Starting from the knight means that if the base is already the knight, the first Update
		// changes nothing and the sprite stays as set up in the scene.
		curIndex = CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT;
		char_face = transform.FindChild("face").GetComponent<UISprite>();


        if(parentPanel == null)
        {
			parentPanel = transform.parent.gameObject;
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(curIndex != DataManager.Instance.GetCurrentCharacterBase())
		{
			//업데이트
			switch(DataManager.Instance.GetCurrentCharacterBase())
            {
            case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
				char_face.spriteName = "char_face_knight";
				char_face.transform.localScale = new Vector3(30.0f, 28.0f, 1.0f);
                break;
            case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
				char_face.spriteName = "char_face_archer";
				char_face.transform.localScale = new Vector3(24.0f, 28.0f, 1.0f);
                break;
            case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
				char_face.spriteName = "char_face_wizard";
				char_face.transform.localScale = new Vector3(28.0f, 24.0f, 1.0f);
                break;
            }
			
			// Caching after the switch keeps the per-frame check to one comparison. A base outside
			// the three cases is still cached and leaves the sprite unchanged.
			curIndex = DataManager.Instance.GetCurrentCharacterBase();
        }
	}

	void OnClick()
	{
		GameManager.Instance.GetCharacterPanel().ShowPanel(parentPanel);
    }
}
