// Stand-in for NGUI's UITexture: a widget keeping the texture it shows. Not NGUI's code; written from the callers.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
