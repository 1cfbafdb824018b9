using UnityEngine;

/// <summary>
/// A pooled enemy shot (tag "EnemyMissile"). MissileManager picks it with VirtualCreate, the shooter
/// sets targetDirection (and may raise speed or scale); it flies until it leaves the screen.
/// </summary>
public class EnemyMissile : MonoBehaviour
{
	public MissileManager.ENEMY_MISSILE_TYPE missileType;

	public float speed = 100f;										// flight speed, world units a second
	public Vector3 targetDirection = Vector3.down;					// flight direction

	private float originalSpeed;
	private Vector3 originalScale;

	void Awake()
	{
		// Shooters raise speed and scale on a picked missile, so each reuse starts from these.
		originalSpeed = speed;
		originalScale = transform.localScale;

		// Missiles start in the pool, hidden until VirtualCreate.
		gameObject.SetActiveRecursively(false);
	}

	// Update is called once per frame
	void Update()
	{
		transform.position += targetDirection * speed * Time.deltaTime;

		CheckCameraRect();
	}

	void CheckCameraRect()
	{
		MainCamera mainCamera = GameManager.Instance.GetMainCameraObject();
		Vector3 screenPos = GameManager.Instance.GetMainCamera().WorldToScreenPoint(transform.position);

		if(transform.position.y <= mainCamera.screenMinHeightY ||
			transform.position.y >= mainCamera.screenMaxHeightY ||
			screenPos.x < -10f ||
			screenPos.x > Screen.width + 10f)
		{
			VirtualDestroy();
		}
	}

	/// <summary>
	/// 가상 생성자
	/// </summary>
	public void VirtualCreate()
	{
		gameObject.SetActiveRecursively(true);

		speed = originalSpeed;
		transform.localScale = originalScale;
	}

	/// <summary>
	/// 가상 소멸자
	/// </summary>
	public void VirtualDestroy()
	{
		// Stops the pulsing scale some shooters start on the missile.
		iTween.Stop(gameObject);
		transform.localScale = originalScale;

		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// The screen is cleared (boss clear, level up): the shot counts as destroyed and leaves a coin
	/// where it was.
	/// </summary>
	public void DestroyAndDropItemCoin()
	{
		GameManager.Instance.GetStatisticsManager().AddMissileDestroy();
		GameManager.Instance.GetDropItemManager().DropItem(DropItemManager.DROP_ITEM_TYPE.DROP_COIN, transform.position);
		GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.ENEMY_MISSILE_DESTROY);

		VirtualDestroy();
	}
}
