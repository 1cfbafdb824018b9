/*
 * Drives a flying monster that moves in screen space toward random points near the top of the
 * screen, hovers there and fires downward missiles on a timer. The position lives in
 * screenPosition and is turned back into world space each frame. OnUpdateEnd moves the monster and
 * starts the Attack animation. That animation's Attack trigger calls ShootMissile and
 * NextTargetPosition, which starts movement again. OnSetLevel tunes speed, health and wait times,
 * and VirtualDestroy restores the wait range captured in OnAwake so a pooled monster starts from
 * defaults.
 */
using UnityEngine;

public class AirMonster : MonsterBase
{

	/// <summary>
	/// Defaults of the wait range. VirtualDestroy copies them back because OnSetLevel overwrites
	/// the public range.
	/// </summary>
	float originalTargetMinWaitTime;
	float originalTargetMaxWaitTime;
	public float nextTargetMinWaitTime = 1.0f;
	public float nextTargetMaxWaitTime = 1.5f;
	
	/// <summary>
	/// Counts hover time only. OnUpdateEnd adds to it only while targetDirectionDelta is zero, so
	/// the attack timer runs only after the monster has stopped.
	/// </summary>
	float curTime = 0;	
	float targetWaitTime = 1.0f;
	
	Vector3 targetPosition;
	Vector3 targetDirectionDelta = Vector3.zero;
	
	float originalAttackMotionSpeed;
	Vector3 screenPosition;
	public MissileManager.ENEMY_MISSILE_TYPE missileType;
	
	protected override void OnAwake()
	{	
			originalTargetMaxWaitTime = nextTargetMaxWaitTime;
			originalTargetMinWaitTime = nextTargetMinWaitTime;
			originalAttackMotionSpeed = monster["Attack"].speed;
			Debug.Log("air monster Attack Speed " + originalAttackMotionSpeed);
		
		base.OnAwake ();
		
	}
	
	protected override void OnStart ()
	{
		
		
		screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
		screenPosition.z = 0;
		targetPosition = new Vector3(Random.Range(Screen.width * 0.05f, Screen.width * 0.95f), Random.Range(Screen.height * 0.95f, Screen.height * 0.8f), 0);
		
		
		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();
		
		monster.RegisterUserTriggerDelegate(MonsterTriggerEvent);
	}
	
	void MonsterTriggerEvent(SmoothMoves.UserTriggerEvent triggerEvent) {
		if(triggerEvent.animationName == "Attack") {
			ShootMissile();
			NextTargetPosition();
		}
		if (triggerEvent.animationName == "Damaged") {
			monster.CrossFade("Idle");	
		}
	}
	
	protected 	override void OnSetLevel ()
	{
		base.OnSetLevel ();
		
		// Speed grows with scroll speed and level: scroll 10 at level 3 adds 3.5 plus 3.
		moveSpeed += GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.35f;
		moveSpeed += level;
		// 5 스테이지 이후 엘리트 몹
		if(GameManager.Instance.GetMonsterSpawnManager().GetStageClearCount() > 3)
		{
			// More than three cleared stages double health, cut the wait between attacks to
			// 0.1–0.5 seconds and double attack speed. A boss level above 3 then replaces the wait
			// range with 0.5–1.0 seconds.
			healthPoint = healthPoint * 2;
			maxHealthPoint = maxHealthPoint * 2;
			
			nextTargetMaxWaitTime = 0.5f;
			nextTargetMinWaitTime = 0.1f;
			monster["Attack"].speed = originalAttackMotionSpeed * 2;
		}
		else if(GameManager.Instance.GetMonsterSpawnManager().GetStageClearCount() > 2)
		{
			monster["Attack"].speed = originalAttackMotionSpeed * 1.5f;
		}
		
		if(GameManager.Instance.GetMonsterSpawnManager().GetBossLevel() > 3)
		{
			nextTargetMaxWaitTime = 1.0f;
			nextTargetMinWaitTime = 0.5f;
			
		}
	}
	
	Vector3 GetScreenToWorldPoint(Vector3 pos)
	{
		Vector3 worldPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(pos);
		worldPos.z = 0;
		return worldPos;
	}
	protected override void OnUpdateEnd ()
	{
		if(bKnockback)
				return;
					
		// moveSpeed is read as percent of screen height per second. On an 800-pixel screen,
		// moveSpeed 5 moves 40 pixels per second.
		float screenSpeed = Screen.height * 0.01f;
		if(targetDirectionDelta == Vector3.zero)
		{
			curTime += Time.deltaTime;
			// While hovering, the monster rises at the scroll speed and its screen position is
			// read again from the transform.
			myTransform.position = myTransform.position + Vector3.up * Time.deltaTime * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
			screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
			screenPosition.z = 0;
		}
		else
		{
			
			Vector3 nextScreenPos = screenPosition + targetDirectionDelta * moveSpeed * Time.deltaTime * screenSpeed;
			
			
			Vector3 nextTargetDelta = targetPosition - nextScreenPos;
			nextTargetDelta.Normalize();
			
			// When the next step would pass the target, the direction to it flips by about 180
			// degrees. An angle over 30 degrees therefore marks arrival, so the monster snaps onto
			// the target and starts hovering.
			if(Vector3.Angle(nextTargetDelta, targetDirectionDelta) > 30)
			{
				targetDirectionDelta = Vector3.zero;
				myTransform.position = GetScreenToWorldPoint(targetPosition);
			}
			else
			{
				screenPosition = nextScreenPos;
				myTransform.position = GetScreenToWorldPoint(screenPosition);
			}
		}
		if(targetWaitTime < curTime)
		{
			curTime = 0;
			// Each hover lasts a random time in the current wait range, so elite settings attack
			// more often.
			targetWaitTime = Random.Range(nextTargetMinWaitTime, nextTargetMaxWaitTime);
			
			monster.Play("Attack");
		}
		
		if(!monster.IsPlaying("Attack"))
		{
			monster.CrossFade("Idle");
		}
	}
		
	protected override void KnockBackStart(Collider collider, float _knockbackTime)
	{
		base.KnockBackStart(collider, _knockbackTime);
		targetDirectionDelta = Vector3.zero;
	}	
	
	protected override void KnockBackEnd ()
	{
		base.KnockBackEnd ();
		curTime = 0;
		
		targetWaitTime = Random.Range(nextTargetMinWaitTime, nextTargetMaxWaitTime);
		// Knockback moved the transform, so screenPosition is read again and the target becomes
		// the current spot.
		screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
		screenPosition.z = 0;
		targetPosition = screenPosition;
	}
	
		
	public override void VirtualDestroy ()
	{
		base.VirtualDestroy ();
		targetPosition = Vector3.zero;
		targetDirectionDelta = Vector3.zero;
		moveSpeed = originalMoveSpeed;
		
		nextTargetMaxWaitTime = originalTargetMaxWaitTime;
		nextTargetMinWaitTime = originalTargetMinWaitTime;
	}
	
	
	public override void VirtualCreate (Vector3 pos)
	{
		base.VirtualCreate (pos);
		screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(pos);
		screenPosition.z = 0;
		myTransform.position = pos;
		
		// Below level 5 the first target lies at 85–90% of screen height. From level 5 it lies at
		// 100–110%.
		if(level < 5)
		{
			targetPosition = new Vector3(screenPosition.x, Random.Range(Screen.height * 0.85f, Screen.height * 0.9f), 0);
		}
		else
		{
			targetPosition = new Vector3(screenPosition.x, Random.Range(Screen.height * 1.0f, Screen.height * 1.1f), 0);
		}
		 
		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();
		
		curTime = 0;	
		// The first attack waits at most half the maximum wait, so a freshly spawned monster fires
		// sooner.
		targetWaitTime = Random.Range(0, nextTargetMaxWaitTime * 0.5f);
		monster["Attack"].speed = originalAttackMotionSpeed;
		
	}
	
	void ShootMissile()
	{
		Vector3 pos = myTransform.position;
		pos.z -= 0.1f;
		
		int fireCount = 1;
		
		if(level > 28)
		{
			fireCount = 3;
		}
		else if(level > 11)
		{
			fireCount = 2;
		}
		
		if(monsterType == MonsterType.BOSS_MONSTER)
		{
			fireCount = 1;
		}
		for(int i=0;i<fireCount;i++)
		{
			int parity = fireCount % 2;
			pos.z = -0.2f;
			Vector3 newPos = pos;
			
			// Missiles are spread 8 units apart around the monster: two go to x−4 and x+4, three
			// go to x−8, x and x+8.
			int pivot = (int)(fireCount * 0.5f);
			if(parity == 0)
			{
				if(pivot > i)
				{
					newPos.x -= 8 * (i + 1) - 4;
				}
				else
				{
					newPos.x += 8 * (i + 1 - pivot) - 4;
				}
			}
			else
			{
				if(pivot > i)
				{
					newPos.x -= 8 * (i + 1); 
				}
				else if(pivot < i)
				{
					newPos.x += 8 * (i  - pivot);
				}
			}
			 
			
			GameObject newMissile = GameManager.Instance.GetMissileManager().PickupEnemyMissile(missileType);
			if(newMissile == null)
				continue;
			
			newMissile.transform.position = newPos;
			newMissile.GetComponent<EnemyMissile>().targetDirection = Vector3.down;
			
			if(monsterType == MonsterType.BOSS_MONSTER)
			{
				newMissile.transform.localScale = newMissile.transform.localScale * 2.15f;
			}
		
			// Each missile pulses to 1.5 times its size every 0.1 seconds. For a boss, that size
			// is already scaled up by 2.15.
			iTween.ScaleTo(newMissile, iTween.Hash("scale" ,newMissile.transform.localScale * 1.5f, "time" ,0.1f, "looptype", "pingPong", "easetype","easeOutCirc"));
			
			// Above level 16 the bonus is 45 plus 0.75 per level over 15, so level 20 adds 48.75.
			// Up to level 16 it is 2.65 per level, so level 16 adds 42.4.
			if(level > 16)
				newMissile.GetComponent<EnemyMissile>().speed += 45 + (level - 15) * 0.75f;
			else
				newMissile.GetComponent<EnemyMissile>().speed += level * 2.65f;
		}
		
	}
	
	void NextTargetPosition()
	{
		// New targets span 5–95% of screen width near the top. The direction is measured from the
		// current screenPosition.
		targetPosition = new Vector3(Random.Range(Screen.width * 0.05f, Screen.width * 0.95f), Random.Range(Screen.height * 0.9f, Screen.height * 0.825f), 0);
		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();
		
	}
}
