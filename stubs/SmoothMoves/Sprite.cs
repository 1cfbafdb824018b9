// Stand-in for SmoothMoves' Sprite: keeps its color (a field, the scripts change color.a in place).
// Nothing is drawn. Not SmoothMoves' code; written from the callers.
using UnityEngine;

namespace SmoothMoves
{
	public class Sprite : MonoBehaviour
	{
		public Color color = Color.white;

		public void SetColor(Color color) { this.color = color; }
	}
}
