using UnityEngine;

/// <summary>
/// The warning mark of Richking's strike. It stays at the screen position it was created at while the
/// map scrolls, flashes for LifeTime seconds on the prefab's SmoothMoves sprite, then hides itself.
/// </summary>
public class FlashSprite : MonoBehaviour
{
	private const float FLASH_TIME = 0.1f;					// seconds between flashes
	private const float FLASH_MIN_ALPHA = 0.2f;				// alpha of the dim half of a flash

	public float LifeTime = 1f;								// seconds shown

	private SmoothMoves.Sprite _sprite;
	private Vector3 screenPosition;
	private float curTime;
	private float flashCurTime;
	private bool bBright;

	void Awake()
	{
		_sprite = GetComponent<SmoothMoves.Sprite>();
	}

	// Update is called once per frame
	void Update()
	{
		// Kept on the same spot of the screen as the camera scrolls.
		transform.position = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(screenPosition);

		flashCurTime += Time.deltaTime;
		if(flashCurTime > FLASH_TIME)
		{
			flashCurTime = 0f;
			SetBright(!bBright);
		}

		curTime += Time.deltaTime;
		if(curTime > LifeTime)
		{
			VirtualDestroy();
		}
	}

	void SetBright(bool bright)
	{
		bBright = bright;

		Color color = _sprite.color;
		color.a = bright ? 1f : FLASH_MIN_ALPHA;
		_sprite.SetColor(color);
	}

	/// <summary>
	/// 가상 생성자: screenPos is a screen position of the game camera (z: distance in front of it).
	/// </summary>
	public void VirtualCreate(Vector3 screenPos)
	{
		screenPosition = screenPos;
		curTime = 0f;
		flashCurTime = 0f;

		gameObject.SetActiveRecursively(true);

		transform.position = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(screenPosition);
		SetBright(true);
	}

	/// <summary>
	/// 가상 소멸자
	/// </summary>
	public void VirtualDestroy()
	{
		gameObject.SetActiveRecursively(false);
	}
}
