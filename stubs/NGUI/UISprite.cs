// Stand-in for NGUI's UISprite and UISlicedSprite: widgets keeping the name of the sprite they show.
// Not NGUI's code; written from the callers.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UISlicedSprite : UISprite
{
}
