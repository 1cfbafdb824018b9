// Stand-in for NGUI's UIWidget: the base of the drawn widgets, keeping color, alpha (color.a) and depth.
// Nothing is drawn. Not NGUI's code; written from the callers.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}
}
