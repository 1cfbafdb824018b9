// Stand-in for SmoothMoves' TextureFunctionMonoBehaviour and TextureSearchReplace: a script base class
// holding texture replacements for BoneAnimation.ReplaceBoneTexture. The host fills the list (Player
// reads elements 0..7). Not SmoothMoves' code; written from the callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class TextureFunctionMonoBehaviour : MonoBehaviour
	{
		public List<TextureSearchReplace> textureSearchReplaceList = new List<TextureSearchReplace>();
	}

	/// <summary>A texture replacement; there is no art here, so it only stands for one.</summary>
	[Serializable]
	public class TextureSearchReplace
	{
	}
}
