/*
 * Drives a walking archer that climbs vertically to points near the top of the screen and shoots
 * arrows aimed at the player. Targets are set in world space, with y pushed ahead by the scroll
 * covered during the walk. OnUpdateEnd steps toward the target and, on arrival, walks again or
 * plays Attack. Two Attack triggers split the work: the Bow bone fires the arrow, and the head
 * bone picks the next point and resets curAttackTime. StartPosition sets the first leg on start
 * and on pooled reuse, and NextPosition sets every later leg.
 */
using UnityEngine;

public class ArcherMonster : MonsterBase 
{
	float originalMoveFps;
	Vector3 targetPosition;
	Vector3 targetDirectionDelta = Vector3.zero;
	
	float curAttackTime;
	public float targetAttackTime = 1.0f;
	
	
	protected override void OnAwake ()
	{
		base.OnAwake ();	
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();
		// Base walk frame rate, which NextPosition and StartPosition scale by scroll speed.
		originalMoveFps = 15;			
		monster.RegisterUserTriggerDelegate(MonsterTriggerEvent);
		
		StartPosition();
	}
	
	void MonsterTriggerEvent(SmoothMoves.UserTriggerEvent triggerEvent) {
		// Triggers are matched on both animation and bone name. Other bones in Attack are ignored.
		if(triggerEvent.animationName == "Attack" && triggerEvent.boneName == "head") {
			NextPosition();
			curAttackTime = 0;
		}
		if(triggerEvent.animationName == "Attack" && triggerEvent.boneName == "Bow")
		{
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
			
			// An angle over 30 degrees means the next step would pass the target, so the archer
			// snaps onto it.
			if(Vector3.Angle(nextTargetDelta, targetDirectionDelta) > 30)
			{
				targetDirectionDelta = Vector3.zero;
				myTransform.position = targetPosition;
				
				//# 도착
				if(GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position).y < Screen.height * 0.9f)
				{
					//# 아직 위쪽에   
					NextPosition();
				}
				else
				{
					
					// Every arrival from 90% of screen height upward starts an attack. This branch
					// does not check curAttackTime.
					monster.Play("Attack");
				}
			}
			else
			{	
				myTransform.position = nextPos;
			}
		}
	}
	
	protected override void KnockBackStart(Collider collider, float knockbacktime)
	{
		base.KnockBackStart(collider, knockbacktime);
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
		//# 3층 0.6
		attack_level =  (int)(level * 0.6f);
		
		// Attack frame rate is 10 plus 60% of the level, truncated: level 5 gives 13 fps.
		monster["Attack"].fps = 10 + attack_level;			//# 아처 몬스터 공격 모션 프레임 
		
		if(GameManager.Instance.GetMonsterSpawnManager().GetStageClearCount() > 2)
		{
			// More than two cleared stages raise health by half, truncated.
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
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.8f, Screen.height * 0.9f), 0);
		}
		else
		{
			monster["Walk"].fps = originalMoveFps * GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.05f;
			// While scrolling, speed is the full scroll speed plus the base speed, and targets lie
			// at 88–99% of screen height.
			moveSpeed = GameManager.Instance.GetMainCameraObject().GetscrollSpeed()+ originalMoveSpeed;
			
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.88f, Screen.height * 0.99f), 0);
		}
		
		targetScreenPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(targetScreenPos);
		
		// x is kept, so the archer moves only vertically.
		targetScreenPos.x = myTransform.position.x;
		targetScreenPos.z = 0;
		
		Vector3 distanceVec = (targetScreenPos - myTransform.position);
		float moveTime = distanceVec.magnitude / moveSpeed;
		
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
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 0.8f, Screen.height * 0.9f), 0);
		}
		else
		{
			monster["Walk"].fps = originalMoveFps * GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.05f;
			moveSpeed = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.5f + originalMoveSpeed;
			
			// With scrolling, the first target is at 100–110% of screen height.
			targetScreenPos = new Vector3(0, Random.Range(Screen.height * 1.0f, Screen.height * 1.1f), 0);
		}

		targetScreenPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(targetScreenPos);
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

		
		// The arrow aims at the player's position with up to 20 units of random horizontal spread.
		playerpos.x +=  Random.Range(-20, 20);
		
		
		Vector3 targetDir = playerpos - myTransform.position;
		targetDir.Normalize();
		
		Vector3 pos = myTransform.position;
		pos.z -= 0.1f;
		
		GameObject newMissile = GameManager.Instance.GetMissileManager().PickupEnemyMissile(MissileManager.ENEMY_MISSILE_TYPE.ARROW_MISSILE);
		// A missing missile from the pool skips the shot.
		if(newMissile == null)
			return;
		newMissile.transform.position = pos;

		newMissile.GetComponent<EnemyMissile>().targetDirection = targetDir;
		// Rotates the arrow so its down axis points along the flight direction.
		newMissile.transform.localRotation = Quaternion.FromToRotation(Vector3.down, targetDir);
		
	}

}
