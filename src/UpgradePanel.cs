/*
 * Keeps a list of upgrade items that register themselves. Each time the panel is enabled, it shows
 * the current character's face sprite at a per-class scale and asks every registered item to
 * refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradePanel : BasePanel {

	List<UpgradeObject> upgradeObjectList;

	public override void ShowPanel()
	{

	}
	protected override void OnStart()
	{
		upgradeObjectList = new List<UpgradeObject>();
        
	}

	public void RegistUpgradeObject(UpgradeObject ob)
	{
		upgradeObjectList.Add(ob);
    }

	//업그레이드 패널은 항상 활성화 되어있으니 이걸로 제어해도 무방하다 판단
	void OnEnable()
	{
		// A base character other than these three leaves the face sprite and its scale as they
		// were.
		switch(DataManager.Instance.GetCurrentCharacterBase())
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
			transform.FindChild("face").GetComponent<UISprite>().spriteName = "char_face_knight";
			transform.FindChild("face").transform.localScale = new Vector3(34.0f, 34.0f, 1.0f);
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
			transform.FindChild("face").GetComponent<UISprite>().spriteName = "char_face_archer";
			transform.FindChild("face").transform.localScale = new Vector3(30.0f, 32.0f, 1.0f);
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
			transform.FindChild("face").GetComponent<UISprite>().spriteName = "char_face_wizard";
			transform.FindChild("face").transform.localScale = new Vector3(38.0f, 32.0f, 1.0f);
			break;

		}

		// Skips the refresh while OnStart has not yet built the list.
		if(upgradeObjectList == null) return;
		foreach(UpgradeObject _ob in upgradeObjectList)
		{
			_ob.UpdateObject();
        }
	}
  
}
