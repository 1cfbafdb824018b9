using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The objective list on a draggable panel: items (itemPrefabs, with ObjectiveItemUI) are laid out by
/// the UIGrid of the "uigrid" child.
/// </summary>
public class ObjectivePanel : MonoBehaviour
{
	public GameObject itemPrefabs;

	private List<GameObject> itemList = new List<GameObject>();

	public void AddObjectiveItem(string title, string desc, bool bClear)
	{
		AddObjectiveItem(title, desc, bClear, 1f);
	}

	public void AddObjectiveItem(string title, string desc, bool bClear, float scale)
	{
		UIGrid grid = transform.FindChild("uigrid").GetComponent<UIGrid>();

		GameObject obj = Instantiate(itemPrefabs) as GameObject;
		obj.transform.parent = grid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = itemPrefabs.transform.localScale * scale;

		obj.GetComponent<ObjectiveItemUI>().Init(title, desc, bClear);

		itemList.Add(obj);
		grid.Reposition();
	}

	public void ClearItem()
	{
		foreach(GameObject item in itemList)
		{
			Destroy(item);
		}
		itemList.Clear();
	}
}
