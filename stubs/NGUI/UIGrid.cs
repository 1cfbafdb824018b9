// Stand-in for NGUI's UIGrid: Reposition lays out the active children in child order, maxPerLine a
// row, left to right and downward (maxPerLine 0: one a row, a list). Not NGUI's code; written from the callers.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int column = maxPerLine > 0 ? index % maxPerLine : 0;
			int row = maxPerLine > 0 ? index / maxPerLine : index;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
			index++;
		}
	}
}
