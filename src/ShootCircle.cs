using UnityEngine;

/// <summary>
/// The hero's auto-fire. Player instantiates it from shootCirclePrefab and sets parent; it follows
/// the hero and fires MissileManager's default missiles of the hero's kind every shootTargetTime
/// seconds while not paused. The missile level (which default prefab) rises with LevelUpMissile,
/// and a power-up fires two missiles side by side for a time.
/// </summary>
public class ShootCircle : MonoBehaviour
{
	private const int LEVEL_UP_DAMAGE			= 1;		// damage added each player level
	private const int MISSILE_LEVEL_UP_DAMAGE	= 2;		// damage added each missile level (shop)
	private const int UPGRADE_POWER_DAMAGE		= 1;		// damage added per UPGRADE_POWER grade
	private const float UPGRADE_CRITICAL_GRADE_RATE = 0.01f;	// critical rate added per UPGRADE_CRITICAL_RATE grade
	private const float CRITICAL_DAMAGE_RATE	= 2f;		// damage multiplier of a critical shot
	private const float DOUBLE_SHOT_INTERVAL	= 10f;		// sideways offset of each double shot

	public GameObject parent;									// the hero (set by Player)

	public int damageMin = 4;									// lowest shot damage
	public int damageMax = 6;									// highest shot damage
	public float criticalRate = 0.05f;							// chance of a critical shot (0..1)

	public float shootTargetTime = 0.25f;						// seconds between shots
	private float shootCurTime = 0f;

	public float powerUpTime = 10f;								// seconds of PowerUp()
	private bool bPowerUp = false;
	private float powerUpCurTime = 0f;
	private float powerUpTargetTime;

	private int originalDamageMin;
	private int originalDamageMax;
	private float originalCriticalRate;

	private float increaseDamageRate = 0f;						// damage rate bought in the shop
	private int missileLevel = 0;								// default missile level

	private bool bPause = false;

	void Awake()
	{
		originalDamageMin = damageMin;
		originalDamageMax = damageMax;
		originalCriticalRate = criticalRate;
	}

	// Use this for initialization
	void Start()
	{
		// Loads the default missiles of the hero's kind.
		switch(parent.GetComponent<Player>().characterIndex)
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
			GameManager.Instance.GetMissileManager().ChangeDefaultMissile(MissileManager.MY_DEFAULT_MISSILE_TYPE.MISSILE_KNIGHT);
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
			GameManager.Instance.GetMissileManager().ChangeDefaultMissile(MissileManager.MY_DEFAULT_MISSILE_TYPE.MISSILE_MAGICIAN);
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
			GameManager.Instance.GetMissileManager().ChangeDefaultMissile(MissileManager.MY_DEFAULT_MISSILE_TYPE.MISSILE_ARCHER);
			break;
		}
	}

	// Update is called once per frame
	void Update()
	{
		transform.position = parent.transform.position;

		if(bPause)
			return;

		if(bPowerUp)
		{
			powerUpCurTime += Time.deltaTime;
			if(powerUpCurTime > powerUpTargetTime)
			{
				powerUpCurTime = 0f;
				bPowerUp = false;
			}
		}

		shootCurTime += Time.deltaTime;
		if(shootCurTime > shootTargetTime)
		{
			shootCurTime = 0f;
			Shoot();
		}
	}

	void Shoot()
	{
		Vector3 shootPos = transform.position;

		if(bPowerUp)
		{
			ShootMissile(shootPos + Vector3.left * DOUBLE_SHOT_INTERVAL);
			ShootMissile(shootPos + Vector3.right * DOUBLE_SHOT_INTERVAL);
		}
		else
		{
			ShootMissile(shootPos);
		}
	}

	void ShootMissile(Vector3 pos)
	{
		GameObject go = GameManager.Instance.GetMissileManager().PickupDefaultMissile(missileLevel, pos);

		// An empty pool skips this shot.
		if(go == null)
			return;

		go.transform.position = pos;

		MyMissile missile = go.GetComponent<MyMissile>();

		float damage = Random.Range(damageMin, damageMax + 1) * (1f + increaseDamageRate);

		if(Random.value < criticalRate)
		{
			missile.bCritical = true;
			damage *= CRITICAL_DAMAGE_RATE;
		}

		missile.damagePoint = (int)damage;
	}

	public int GetDamagePower()
	{
		return (int)((damageMin + damageMax) * 0.5f * (1f + increaseDamageRate));
	}

	public float GetIncreaseDamageRate()
	{
		return increaseDamageRate;
	}

	public void IncreaseDamageRate(float damageRate)
	{
		increaseDamageRate += damageRate;
	}

	public float GetCriticalRate()
	{
		return criticalRate;
	}

	public void AddCriticalRate(float rate)
	{
		criticalRate += rate;
	}

	/// <summary>
	/// Player level up.
	/// </summary>
	public void BaseLevelUp()
	{
		damageMin += LEVEL_UP_DAMAGE;
		damageMax += LEVEL_UP_DAMAGE;
	}

	/// <summary>
	/// Shop missile upgrade: the next default missile prefab and more damage.
	/// </summary>
	public void LevelUpMissile()
	{
		missileLevel++;
		damageMin += MISSILE_LEVEL_UP_DAMAGE;
		damageMax += MISSILE_LEVEL_UP_DAMAGE;
	}

	public void PowerUp()
	{
		PowerUp(powerUpTime);
	}

	public void PowerUp(float time)
	{
		bPowerUp = true;
		powerUpCurTime = 0f;
		powerUpTargetTime = time;
	}

	public void Pause()
	{
		bPause = true;
	}

	public void Resume()
	{
		bPause = false;
	}

	/// <summary>
	/// Back to a run's start: only the permanent power and critical grades count.
	/// </summary>
	public void Reset()
	{
		bPause = false;
		bPowerUp = false;
		powerUpCurTime = 0f;
		shootCurTime = 0f;
		missileLevel = 0;
		increaseDamageRate = 0f;

		int powerUpgrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_POWER);
		damageMin = originalDamageMin + powerUpgrade * UPGRADE_POWER_DAMAGE;
		damageMax = originalDamageMax + powerUpgrade * UPGRADE_POWER_DAMAGE;

		int criticalUpgrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_CRITICAL_RATE);
		criticalRate = originalCriticalRate + criticalUpgrade * UPGRADE_CRITICAL_GRADE_RATE;
	}
}
