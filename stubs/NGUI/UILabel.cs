// Stand-in for NGUI's UILabel: a widget keeping its text and its effect style and color.
// Not NGUI's code; written from the callers.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}
}
