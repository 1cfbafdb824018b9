/*
 * Runs the character and skin selection panel. It registers itself with GameManager in Awake so
 * buttons and skin items can reach it, and on Start it scrolls its item list to the current
 * character. Each frame it shows "back" only while the panel sits at the local origin. ShowPanel
 * records the panel that opened it, points a reusable play-animation component at that panel,
 * refreshes every registered SkinItem and, if present, hands itself to the store connect panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPanel : MonoBehaviour {
    
	List<SkinItem> skinItemList;
	GameObject oldPanel;

	UIButtonPlayAnimation _cloneComponent;
	// Use this for initialization
	void Awake () {
		// This runs in Awake, so it comes before SkinItem.Start calls
		// GetCharacterPanel().RegistSkinItem. The list is created here for the same reason.
		GameManager.Instance.SetCharacterPanel(this);
        skinItemList = new List<SkinItem>();
    }

	void Start () {

		transform.FindChild("back").gameObject.SetActiveRecursively(false);

        
		// Offsets are knight at zero, archer one unit left and magician two units left. After
		// that, Recenter snaps the grid to the nearest child.
		switch(DataManager.Instance.GetCurrentCharacterBase())
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
			transform.FindChild("Item Panel").GetComponent<UIDraggablePanel>().MoveAbsolute(Vector3.zero);
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
			transform.FindChild("Item Panel").GetComponent<UIDraggablePanel>().MoveAbsolute(Vector3.left);
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
			transform.FindChild("Item Panel").GetComponent<UIDraggablePanel>().MoveAbsolute(Vector3.left * 2.0f);
			break;
		}

		transform.FindChild("Item Panel").FindChild("skin_grid").GetComponent<UICenterOnChild>().Recenter();


    }

	// Update is called once per frame
	void Update () {
		Vector2 localPos = new Vector2(transform.localPosition.x, transform.localPosition.y);
		// Only x and y are compared, so any z is ignored. The active checks stop the object from
		// being toggled again every frame.
		if(localPos == Vector2.zero)
		{
			if(!transform.FindChild("back").gameObject.active)
			transform.FindChild("back").gameObject.SetActiveRecursively(true);
		}
		else
		{
			if(transform.FindChild("back").gameObject.active)
				transform.FindChild("back").gameObject.SetActiveRecursively(false);
		}
	}

	public void RegistSkinItem(SkinItem _item)
	{
		skinItemList.Add(_item);
	}
    
	public void ShowPanel(GameObject panel)
	{
		transform.FindChild("back").gameObject.SetActiveRecursively(true);
        
		oldPanel = panel;

		// The component is added once and reused, so repeated ShowPanel calls retarget it instead
		// of stacking copies on "back".
		if(_cloneComponent == null)
		{
			_cloneComponent = transform.FindChild("back").gameObject.AddComponent<UIButtonPlayAnimation>();
		}
		_cloneComponent.clipName = "window - up";
		_cloneComponent.playDirection = AnimationOrTween.Direction.Forward;
		_cloneComponent.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		// oldPanel needs an Animation component. The "window - up" clip plays forward on it, and a
		// disabled target is enabled first.
		_cloneComponent.target = oldPanel.animation;





		foreach(SkinItem _item in skinItemList)
		{
			_item.UpdateItem();
        }
        

		if(GameManager.Instance.GetStoreConnectPanel())
		{
			GameManager.Instance.GetStoreConnectPanel().ParentPanel(this.gameObject);
        }
	}

	public void DisappearPanel()
	{
		transform.FindChild("back").gameObject.SetActiveRecursively(false);
    }

	public void Reset()
	{
		transform.FindChild("back").gameObject.SetActiveRecursively(false);
        
    }

	void OnEnable()
	{

	}
}
