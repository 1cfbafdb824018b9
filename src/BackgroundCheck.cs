using UnityEngine;

/// <summary>
/// A pooled map piece, mapHeight high, its position at its centre. When its top edge scrolls into
/// view it asks MapManager for the next piece right above it (and, at a stage change, for the new
/// stage's ground under the joining piece), so the ground never ends; once it is wholly below the
/// screen it goes back to the pool.
/// </summary>
public class BackgroundCheck : MonoBehaviour
{
	private const float TWO_LAYER_DEPTH = 1f;				// how far behind the joining piece its ground lies

	public float mapHeight = 800f;							// height of the piece, world units

	public bool bConectGround = false;						// ground under a joining piece: it asks for no next piece

	private bool bMakeNextMap = false;

	// Update is called once per frame
	void Update()
	{
		MainCamera mainCamera = GameManager.Instance.GetMainCameraObject();
		float topY = transform.position.y + mapHeight * 0.5f;

		if(!bMakeNextMap && !bConectGround && topY <= mainCamera.screenMaxHeightY)
		{
			bMakeNextMap = true;

			MapManager mapManager = GameManager.Instance.GetMapManager();
			Vector3 nextPos = transform.position + Vector3.up * mapHeight;

			// The next piece joins two stages: the new stage's ground goes under it first.
			if(mapManager.IsTwoLayer())
			{
				Vector3 groundPos = nextPos;
				groundPos.z += TWO_LAYER_DEPTH;
				mapManager.MakeTwoLayerBase(groundPos);
			}

			mapManager.GetMapObject(nextPos);
		}

		if(topY < mainCamera.screenMinHeightY)
		{
			VirtualDestroy();
		}
	}

	/// <summary>
	/// 가상 생성자
	/// </summary>
	public void VirtualCreate(Vector3 pos)
	{
		gameObject.SetActiveRecursively(true);

		transform.position = pos;
		bConectGround = false;
		bMakeNextMap = false;
	}

	/// <summary>
	/// 가상 소멸자
	/// </summary>
	public void VirtualDestroy()
	{
		gameObject.SetActiveRecursively(false);
	}
}
