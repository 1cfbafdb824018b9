/*
 * Drives a boss that glides between random points in the upper part of the screen. Movement is
 * planned in screen pixels and converted back to world space each frame it moves. OnUpdateEnd
 * steps screenPosition toward targetPosition, and on arrival NextPattern picks an attack
 * animation. That animation raises user triggers, which MonsterTriggerEvent turns into a missile
 * shot, a leap toward the player or a return to idle. targetDirectionDelta doubles as the movement
 * state: zero means the boss is parked and only drifts with the camera scroll.
 */
using UnityEngine;

public class DragonBoss : MonsterBase
{
	float targetWaitTime = 1.0f;
	private float curTime;
	/// <summary>
	/// Destination in screen pixels with z forced to 0. It is a random point in the upper band of
	/// the screen, or the player's screen point during a leap.
	/// </summary>
	private Vector3 targetPosition;
	/// <summary>
	/// Unit direction from screenPosition to targetPosition; Vector3.zero marks the boss as
	/// stopped, and OnUpdateEnd checks for it before moving.
	/// </summary>
	Vector3 targetDirectionDelta;
	/// <summary>
	/// Player world position captured when the leap charge starts; OnUpdateEnd scrolls it upward
	/// with the camera and measures the boss's distance to it.
	/// </summary>
	Vector3 leapAttackTargetPosition;
	public MissileManager.ENEMY_MISSILE_TYPE missileType;

	/// <summary>
	/// Current position in screen pixels (z = 0); while moving, myTransform.position is rebuilt
	/// from it every frame.
	/// </summary>
	Vector3 screenPosition;

	public AudioClip audioAttack;
	public AudioClip audioFlyAttack;

	protected override void OnAwake()
	{
		base.OnAwake ();
	}

	protected override void OnStart()
	{
		// Example target band on a 1080-pixel-wide screen: x falls between 54 and 1026.
		screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(this.transform.position);
		screenPosition.z = 0.0f;

		targetPosition = new Vector3(Random.Range(Screen.width * 0.05f, Screen.width * 0.95f), Random.Range(Screen.height * 0.85f, Screen.height * 0.75f), 0.0f);

		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();

		monster.RegisterUserTriggerDelegate(MonsterTriggerEvent);
	}

	/// <summary>
	/// Routes animation user triggers. A trigger on the "head" bone restores normal speed, idles
	/// and picks a new target, skipping the rest of the method. Both attack clips shoot from the
	/// bone that raised the trigger. The leap-ready clip starts the charge, and the leap-end clip
	/// clears the leap flag.
	/// </summary>
	void MonsterTriggerEvent( SmoothMoves.UserTriggerEvent triggerEvent )
	{
		Debug.Log("triggerEventr");
		if (triggerEvent.boneName == "head") {
			moveSpeed = originalMoveSpeed;
			monster.CrossFade("Idle");
			NextTargetPosition();
			Debug.Log("head");
			return;
		}
		if (triggerEvent.animationName == "Attack" ||
		   triggerEvent.animationName == "double_Attack") {
			GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioAttack);
			ShootMissile(triggerEvent.boneTransform.position);
			Debug.Log("Attack trigger");
		}

		if (triggerEvent.animationName == "Leap_Attack_Ready"){
			LeapAttackMove();
		}
		if(triggerEvent.animationName == "Leap_Attack_End"){
			bLeapAttack = false;
		}

	}

	/// <summary>
	/// Retargets onto the player's current screen point and doubles moveSpeed, aiming from the
	/// current screenPosition so the charge runs in a straight line. Normal speed returns on the
	/// head trigger, knockback end or destruction.
	/// </summary>
	void LeapAttackMove()
	{
		monster.CrossFade("Leap_Attack_Move");
		GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioFlyAttack);
		leapAttackTargetPosition = GameManager.Instance.GetPlayerPosition();
		Vector3 newTargetPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(leapAttackTargetPosition);
		newTargetPosition.z = 0.0f;
		targetPosition = newTargetPosition;
		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();
		moveSpeed = originalMoveSpeed * 2.0f;
		Debug.Log("Leap_Attack_Move trigger");
	}

	/// <summary>
	/// Converts a screen point back to world space with z flattened to 0, because all movement here
	/// is computed in screen pixels.
	/// </summary>
	Vector3 GetScreenToWorldPoint(Vector3 pos)
	{
		Vector3 world = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(pos);
		world.z = 0.0f;

		return world;
	}

	/// <summary>
	/// Raised when the leap pattern is chosen. Cleared by the leap-end trigger, a new target,
	/// knockback end or re-creation; while it is set, arriving at the target does not start another
	/// pattern.
	/// </summary>
	bool bLeapAttack = false;
	/// <summary>
	/// Seconds the bone animation has been stopped; after 0.05 s the movement is restarted, because
	/// a stopped animation raises no triggers to move the boss on.
	/// </summary>
	float bugFixTime;
	/// <summary>
	/// Skips everything while knocked back, since the base class moves the transform then. The step
	/// size is moveSpeed * deltaTime * 1% of screen height, so speed scales with resolution:
	/// moveSpeed 20 on a 1920-pixel-tall screen at 60 fps gives 20 / 60 * 19.2 = 6.4 px per frame.
	/// </summary>
	protected override void OnUpdateEnd()
	{
		if(bKnockback)
		{
			return;
		}

		if(monster.isPlaying == false){
			Debug.Log("not play");
			bugFixTime += Time.deltaTime;
			if(bugFixTime > 0.05f){
				if(bLeapAttack){
					LeapAttackMove();
				}else{
					NextTargetPosition();
				}
				bugFixTime = 0.0f;
			}
		}else{
			bugFixTime =0.0f;
		}

		float screenSpeedWeight = Screen.height*0.01f;
		// Parked: the boss moves up with the camera scroll and screenPosition is refreshed from
		// the world position, so a later move starts from the right pixel.
		if (targetDirectionDelta == Vector3.zero)
		{
			myTransform.position += Vector3.up * Time.deltaTime * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
			screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
			screenPosition.z = 0.0f;
			
			curTime += Time.deltaTime;
			return;
		}
		
		Vector3 newScreenPosition = screenPosition + targetDirectionDelta * moveSpeed * Time.deltaTime * screenSpeedWeight;
		Vector3 validateDirection = targetPosition - newScreenPosition;
		validateDirection.Normalize();
		

		// If the step would pass the target, the direction from the new point back to the target
		// flips by about 180°. So any angle above 30° counts as arrival: the boss snaps exactly
		// onto the target and stops.
		if (Vector3.Angle(validateDirection, targetDirectionDelta) > 30.0f)
		{
			targetDirectionDelta = Vector3.zero;
			myTransform.position = GetScreenToWorldPoint(targetPosition);
			// A leap arrival picks no new attack; the leap-end trigger or the stalled-animation
			// recovery moves the boss on.
			if(!bLeapAttack){
				NextPattern();
			}
			return;
		}else if(bLeapAttack){
			// While the leap is closing in, the stored player point follows the camera scroll.
			// Under 30 world units away, the end animation plays, and IsPlaying then keeps this
			// check from repeating.
			if(monster.IsPlaying("Leap_Attack_End")==false){
				leapAttackTargetPosition += Vector3.up * Time.deltaTime * GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
				float distance = (myTransform.position-leapAttackTargetPosition).magnitude;
				if(distance < 30.0f){
					monster.Play("Leap_Attack_End");
				}
				Debug.Log("Leap_Attack_ing");
			}
		}

		screenPosition = newScreenPosition;
		
		myTransform.position = GetScreenToWorldPoint(screenPosition);   
	}

	/// <summary>
	/// Runs on arrival. A boss whose screen y is below half the screen height only gets a new
	/// target, so attacks start from the upper half. Otherwise the int overload Random.Range(0, 3)
	/// yields 0, 1 or 2, choosing double attack, single attack or leap.
	/// </summary>
	void NextPattern()
	{
		const float bodyScreenHeightRatio = 0.5f;
		if(GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position).y < Screen.height*bodyScreenHeightRatio)
		{
			NextTargetPosition();
			return;
		}
		int patternNumber = Random.Range( 0, 3 );
		switch( patternNumber )
		{
		case 0:
			monster.CrossFade( "double_Attack" );
			Debug.Log( "double_Attack" );
			break;
		case 1:
			monster.CrossFade( "Attack" );
			Debug.Log( "Attack" );
			break;
		case 2:
			monster.CrossFade( "Leap_Attack_Ready" );
			Debug.Log( "Leap_Attack_Ready" );
			// The flag is raised before the ready clip's trigger calls LeapAttackMove, which then
			// stores the real player point.
			bLeapAttack = true;
			leapAttackTargetPosition = Vector3.zero;
			break;
		}
	}

	protected override void KnockBackStart(Collider collider, float knockbackTime)
	{
		base.KnockBackStart(collider, knockbackTime);

		// Stops screen-space movement so nothing resumes from a stale direction; KnockBackEnd sets
		// a new one.
		targetDirectionDelta = Vector3.zero;
	}

	/// <summary>
	/// The base class has pushed the transform, so screenPosition is rebuilt from it before
	/// NextTargetPosition aims. Otherwise the next OnUpdateEnd would snap the boss back to its
	/// pre-knockback pixel. This also cancels any leap and restores normal speed.
	/// </summary>
	protected override void KnockBackEnd()
	{
		base.KnockBackEnd();

		targetWaitTime = 2.0f;

		bLeapAttack = false;

		screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(myTransform.position);
		screenPosition.z = 0.0f;
		targetPosition = screenPosition;
		moveSpeed = originalMoveSpeed;
		NextTargetPosition();
		curTime = 0.0f;
	}

	/// <summary>
	/// Clears movement state and restores speed after the base class deactivates the boss and its
	/// UI.
	/// </summary>
	public override void VirtualDestroy()
	{
		base.VirtualDestroy ();
		targetPosition = Vector3.zero;
		targetDirectionDelta = Vector3.zero;
		curTime = 0.0f;
		targetWaitTime = 2.0f;
		moveSpeed = originalMoveSpeed;
	}

	/// <summary>
	/// Start runs only once per component, so a reused boss repeats OnStart's screen-position and
	/// random-target setup here after being placed at pos.
	/// </summary>
	public override void VirtualCreate (Vector3 pos)
	{
		base.VirtualCreate (pos);

		screenPosition = GameManager.Instance.GetMainCamera().WorldToScreenPoint(this.transform.position);
		screenPosition.z = 0.0f;

		targetPosition = new Vector3(Random.Range(Screen.width * 0.05f, Screen.width * 0.95f), Random.Range(Screen.height * 0.85f, Screen.height * 0.75f), 0.0f);
		
		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();

		bLeapAttack = false;
	}

	/// <summary>
	/// Spreads numShoot missiles 25 units apart around pos and sends each straight down. With
	/// numShoot 1, leftMiddleCheck is 1 and middleIndex is 0, so ni 0 takes no offset and the
	/// missile leaves from pos itself. With 2, the offsets are -12.5 and +12.5.
	/// </summary>
	void ShootMissile(Vector3 pos)
	{
		pos.z -= 0.1f;

		int numShoot = 1;
		const float interval = 25.0f;
		for(int ni=0; ni<numShoot; ++ni){
			int leftMiddleCheck = numShoot % 2;
			Vector3 missilePos = pos;
			int middleIndex = (int)(numShoot * 0.5);
			if(leftMiddleCheck==0){
				if(middleIndex > ni){
					missilePos.x -= (interval*(ni+1)-interval*0.5f);
				}else{
					missilePos.x += (interval*(ni+1-middleIndex)-interval*0.5f);
				}
			}else{
				if(middleIndex > ni){
					missilePos.x -= (interval*(ni+1));
				}else if(middleIndex < ni){
					missilePos.x += (interval*(ni-middleIndex));
				}
			}
			GameObject missile = GameManager.Instance.GetMissileManager().PickupEnemyMissile(missileType);
			// When the manager hands out no missile, that shot is skipped.
			if(missile == null)
				continue;
			missile.transform.position = missilePos;
			missile.GetComponent<EnemyMissile>().targetDirection = Vector3.down;
			GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.FIRE_BALL);
		}
	}

	/// <summary>
	/// Picks a random target with x between 5% and 95% of screen width and y between 75% and 90% of
	/// height, aims from the current screenPosition, idles and drops any leap.
	/// </summary>
	void NextTargetPosition()
	{
		targetPosition = new Vector3(Random.Range(Screen.width * 0.05f, Screen.width * 0.95f), Random.Range(Screen.height * 0.90f, Screen.height * 0.75f), 0.0f);
		targetDirectionDelta = targetPosition - screenPosition;
		targetDirectionDelta.Normalize();
		monster.CrossFade("Idle");
		bLeapAttack = false;
		Debug.Log("nextTargetpositon");
	}
}
