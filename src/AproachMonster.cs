/*
 * Drives a walking monster that moves in world space toward points at set fractions of screen
 * height. Each target's y is pushed ahead by the distance the scroll covers during the walk. On
 * arrival, OnUpdateEnd either picks a new point or plays Attack, based on the arrival height and
 * an attack cooldown. The Attack trigger resets the cooldown, picks the next point and fires one
 * missile. StartPosition sets the first leg on start and on each pooled reuse, and NextPosition
 * sets every later leg, including after knockback.
 */
using UnityEngine;

public class AproachMonster : MonsterBase
{
	float originalMoveFps;
	Vector3 targetPosition;
	Vector3 targetDirectionDelta = Vector3.zero;
	
	/// <summary>
	/// Seconds since the last Attack trigger. An attack can start on arrival only once this exceeds
	/// targetAttackTime.
	/// </summary>
	float curAttackTime;
	public float targetAttackTime = 1.0f;
	
	
	protected override void OnAwake ()
	{
		base.OnAwake ();	
		originalMoveFps = 15;			//# 마이코니드 기본 프레임
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();
		monster.RegisterUserTriggerDelegate(MonsterTriggerEvent);
		
		StartPosition();
	}
	
	void MonsterTriggerEvent(SmoothMoves.UserTriggerEvent triggerEvent) {
		if(triggerEvent.animationName == "Attack") {
			NextPosition();
			curAttackTime = 0;
			ShootMissile();
		}
	}
	
	protected override void OnUpdateEnd ()
	{
		base.OnUpdateEnd ();
		if(bKnockback)
				return;
		
		curAttackTime += Time.deltaTime;
		if(targetDirectionDelta != Vector3.zero)
		{
			Vector3 nextPos = myTransform.position + targetDirectionDelta * moveSpeed * Time.deltaTime;
			
			Vector3 nextTargetDelta = targetPosition - nextPos;
			nextTargetDelta.Normalize();
			
			// When the next step would pass the target, the remaining direction turns by about 180
			// degrees. An angle over 30 degrees therefore means arrival, and the monster snaps
			// onto the target.
			if(Vector3.Angle(nextTargetDelta, targetDirectionDelta) > 30)
			{
				targetDirectionDelta = Vector3.zero;
				myTransform.position = targetPosition;
				
				//# 도착
				if(GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position).y < Screen.height * 0.7f)
				{
					//# 아직 위쪽에   
					NextPosition();
				}
				else
				{
					// From 70% of screen height upward, the monster attacks only if the cooldown
					// has passed. Otherwise it walks on.
					if(curAttackTime > targetAttackTime)
					{
						monster.Play("Attack");
					}
					else
					{
						NextPosition();
					}
				}
			}
			else
			{
				myTransform.position = nextPos;
			}
		}
	}
	
	protected override void KnockBackStart(Collider collider, float _knockbackTime)
	{
		base.KnockBackStart(collider, _knockbackTime);
	}
	
	protected override void KnockBackEnd ()
	{
		base.KnockBackEnd ();
		NextPosition();
	}
	
	public override void VirtualCreate (Vector3 pos)
	{
		base.VirtualCreate (pos);
		targetDirectionDelta = Vector3.zero;
		
		
		StartPosition();
	}
	
	public override void VirtualDestroy ()
	{
		base.VirtualDestroy ();
	}
	
	protected 	override void OnSetLevel ()
	{
		base.OnSetLevel ();
		
		int attack_level = level;
		if(attack_level > 30)
			attack_level = 30;
		// Attack frame rate is 10 plus the level, capped at 40 fps: level 45 gives 40.
		monster["Attack"].fps = 10 + attack_level;			//# 마이코니드 공격 모션 프레임
		
		if(GameManager.Instance.GetMonsterSpawnManager().GetStageClearCount() > 3)
		{
			// More than three cleared stages raise health by half, truncated: 15 becomes 22.
			healthPoint = (int)(healthPoint * 1.5f);
			maxHealthPoint = (int)(maxHealthPoint * 1.5f);
		}
	}
	
	void NextPosition()
	{
		monster.Play("Walk");
		Vector3 targetScreenPos;
		if(!GameManager.Instance.GetMainCameraObject().GetCameraScroll())
		{
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.6f, Screen.height * 0.65f), 0);
		}
		else
		{
			//# 기본 스크롤 대비 약 20% 감소
			monster["Walk"].fps = originalMoveFps * GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.05f;
			moveSpeed = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.85f + originalMoveSpeed;
			
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.75f, Screen.height * 0.8f), 0);
		}
		
		targetScreenPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(targetScreenPos);
		// The screen point is converted to world space first. Then x is picked at random between
		// the GameManager's horizontal bounds.
		targetScreenPos.x = Random.Range(GameManager.Instance.minScreenX, GameManager.Instance.maxScreenX);
		
		targetScreenPos.z = 0;
		
		Vector3 distanceVec = (targetScreenPos - myTransform.position);
		float moveTime = distanceVec.magnitude / moveSpeed;
		
		// Target y is moved ahead by the scroll covered during the walk. For example, 100 units at
		// moveSpeed 50 takes 2 seconds, so scroll speed 10 adds 20.
		targetScreenPos.y += moveTime * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
		
		targetPosition = targetScreenPos;
		
		targetDirectionDelta = targetPosition - myTransform.position;
		targetDirectionDelta.Normalize();
	}
	
	void StartPosition()
	{
		monster.Play("Walk");
		Vector3 targetScreenPos;
		if(!GameManager.Instance.GetMainCameraObject().GetCameraScroll())
		{
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.6f, Screen.height * 0.65f), 0);
		}
		else
		{
			monster["Walk"].fps = originalMoveFps * GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.05f;
			moveSpeed = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.5f + originalMoveSpeed;
			
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.7f, Screen.height * 0.75f), 0);
		}

		targetScreenPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(targetScreenPos);
		// The first leg keeps the spawn x and moves only vertically. Its speed boost is half the
		// scroll speed.
		targetScreenPos.x = myTransform.position.x;
		targetScreenPos.z = 0;
		
		Vector3 distanceVec = (targetScreenPos - myTransform.position);
		float moveTime = distanceVec.magnitude / moveSpeed;
		
		targetScreenPos.y += moveTime * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
		
		targetPosition = targetScreenPos;
		
		targetDirectionDelta = targetPosition - myTransform.position;
		targetDirectionDelta.Normalize();
	}
	
	void ShootMissile()
	{
		Vector3 playerpos = GameManager.Instance.GetPlayerPosition();
		
		if(level > 6)
			playerpos.y += 40;
		else
			playerpos.y += 20;

		playerpos.x +=  Random.Range(-60, 60);
		
		
		Vector3 targetDir = playerpos - myTransform.position;
		targetDir.Normalize();
		
		Vector3 pos = myTransform.position;
		pos.z -= 0.1f;
		
		GameObject newMissile = GameManager.Instance.GetMissileManager().PickupEnemyMissile(MissileManager.ENEMY_MISSILE_TYPE.CHANG_MISSILE);
		// A missing missile from the pool skips the shot.
		if(newMissile == null)
			return;
		newMissile.transform.position = pos;
		
		if(monsterType == MonsterType.BOSS_MONSTER)
			newMissile.transform.localScale *= 2;
		// The missile flies straight down from just in front of the monster. It pulses to 1.3
		// times its size every 0.1 seconds, and a boss missile starts at double size.
		newMissile.GetComponent<EnemyMissile>().targetDirection = Vector3.down;
		
		iTween.ScaleTo(newMissile, iTween.Hash("scale" ,newMissile.transform.localScale * 1.3f, "time" ,0.1f, "looptype", "pingPong", "easetype","easeOutCirc"));
		
	}

}
