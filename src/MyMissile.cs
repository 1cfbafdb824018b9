/*
 * A pooled projectile that moves each frame along a straight or curving path and fades out near
 * the end of its lifetime. It hides itself when it crosses the camera's vertical bounds or its
 * lifetime ends, and reacts to hits on objects tagged Monster. Awake hides the object and records
 * its starting speed and scale; VirtualCreate shows it and resets its state; VirtualDestroy hides
 * it again. Hits arrive through OnTriggerEnter or a bone-animation collider delegate, and both
 * paths end in CollisionCenter. Piercing missiles also keep a list of instance IDs so each root
 * object is hit only once.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class MyMissile : MonoBehaviour {

	public enum MAGIC_ELEMENT {
		ELEMENT_NONE = 0,
		ELEMENT_FIRE,
		ELEMENT_FROST,
		ELEMENT_KNOCKBACK,
		ELEMENT_POSISON,
	}


	public MAGIC_ELEMENT element;

	const int CUSTOM_HEIGHT = -20;
	public float speed = 10f;											// 스피드
	public int damagePoint = 5;											// 타격 데미지
	public bool bDestroy = true;										// 부서지는 형태 : True, 관통 : false
	private float originalSpeed;										// 미사일 원래 스피드
	private Vector3 originalScale;										// 원래 크기

	public Vector3 targetDirection = Vector3.up;						// 타겟 방향

	public float lifeTime;												// 생존 시간
	private float curTime;												// 현재 시간
	public BoneAnimation boneAnimation;
	public bool bCritical = false;										// 크리티컬인지

	// 회전 값
	public float transRate = 1.0f;										// 변환 비율
	private Vector3 transDirection = Vector3.zero;						// 변환 방향

	public enum Trajectory {
		DEFAULT = 0,
		LEFT_SMOOTH,
		RIGHT_SMOOTH,
		LEFT_RIGHT,
	}
	
	public Trajectory trajectoryType = Trajectory.DEFAULT;

	public MissileManager.MY_MISSILE_TYPE missileType;

	/// <summary>
	/// Created in Start only when bDestroy is false, and only touched on that path, so for
	/// destroying missiles it stays null.
	/// </summary>
	List<int> collisionObjectList; // 부딪치는 게 여러개일 경우

	public SmoothMoves.Sprite sprite;

	float PhoneScreenHeightRate;

	public ParticleSystem particle;

	/// <summary>
	/// Raised from outside through AddCollisionCount; VirtualCreate and VirtualDestroy set it back
	/// to zero.
	/// </summary>
	int collision_count = 0;

	void Awake()
	{
		PhoneScreenHeightRate = Screen.height * 0.1f;
		// Keeps a newly spawned instance hidden until VirtualCreate activates it.
		this.gameObject.SetActiveRecursively (false);

		// Saved so VirtualCreate can restore any speed or scale that changed during the previous
		// use.
		originalSpeed = speed;
		originalScale = transform.localScale;
	}

	
	/// <summary>
	/// Checks only the y position. A destroying missile is recycled at once. A piercing missile
	/// just loses its BoxCollider and keeps flying until its lifetime ends; VirtualCreate turns the
	/// collider back on.
	/// </summary>
	void CheckCameraRect()
	{
			bool bOffScreen = false;

			if( transform.position.y >= GameManager.Instance.GetMainCameraObject().screenMaxHeightY)
			{
				bOffScreen = true;
			}
			else if( transform.position.y <= GameManager.Instance.GetMainCameraObject().screenMinHeightY)
			{
				bOffScreen = true;
			}
			
			if( bOffScreen )
			{
				if( this.bDestroy )
				{
					this.VirtualDestroy();
				}
				else
				{
					BoxCollider boxCollider = this.GetComponent<BoxCollider>();
					if(boxCollider)
					{
						boxCollider.enabled = false;
					}
				}
			}
	}

	void Start () {

		if(boneAnimation)
		{
			boneAnimation.RegisterColliderTriggerDelegate(new ColliderTriggerDelegate (OnCollisionByBoneAnimation));
		}

		if( bDestroy == false )
		{
			collisionObjectList = new List<int>();
		}

		// 영점
		transDirection.x = 0;
		transDirection.y = 0;
		transDirection.z = 0;

		// A curving path starts diagonally, for example (-0.5, 0.5) normalises to about (-0.707,
		// 0.707). transDirection then bends it sideways by transRate per second.
		switch( trajectoryType )
		{
		case Trajectory.DEFAULT:
			targetDirection = Vector3.up;
			break;

			// 왼쪽
		case Trajectory.LEFT_SMOOTH:
			targetDirection = new Vector3(-0.5f, 0.5f, 0);
			transDirection = Vector3.right * transRate;
			break;

			// 오른쪽
		case Trajectory.RIGHT_SMOOTH:
			targetDirection = new Vector3(0.5f, 0.5f, 0);
			transDirection = Vector3.left * transRate;
			break;
		}

		targetDirection.Normalize();

	}
	
	// Update is called once per frame
	void Update () {

		switch( trajectoryType )
		{
		case Trajectory.DEFAULT:
			break;
		
			// 왼쪽
		case Trajectory.LEFT_SMOOTH:
			// With transRate 1 and deltaTime 0.02, (-0.707, 0.707) becomes (-0.687, 0.707). The
			// rotation uses this vector before it is normalised, and normalising afterwards keeps
			// the movement speed constant.
			targetDirection += transDirection * Time.deltaTime;
			transform.localRotation = Quaternion.FromToRotation(Vector3.up, targetDirection);
			targetDirection.Normalize();
			break;

			// 오른쪽
		case Trajectory.RIGHT_SMOOTH:
			targetDirection += transDirection * Time.deltaTime;
			transform.localRotation = Quaternion.FromToRotation(Vector3.up, targetDirection);
			targetDirection.Normalize();
			break;

		}

		transform.position += targetDirection * Time.deltaTime * speed;

		CheckCameraRect();

		// 생존 시간이 있다면
		if( lifeTime != 0)
		{
			curTime += Time.deltaTime;
			
			// Fades alpha over the last 20% of the lifetime. For lifeTime 2, fading starts at 1.6
			// s, and at 1.8 s alpha = 0.2 / 0.4 = 0.5.
			if( lifeTime-(lifeTime*0.2) < curTime )
			{
				if(boneAnimation)
				{
					boneAnimation.mMeshColor.a = (float)((lifeTime - curTime) / (lifeTime*0.2));
				}
			}

			// The particle stops 0.3 s early so its emission ends before the object is
			// deactivated.
			if( lifeTime-curTime < 0.3f )
			{
				// 만약 이펙트가 있다면
				if(particle)
				{
					if( particle.IsAlive() )
					{
						particle.Stop();
					}
				}
			}

			if( lifeTime <= curTime)
			{
				curTime = 0f;
				this.VirtualDestroy();
			}
		}
	}

	/// <summary>
	/// 가상 생성자
	/// </summary>
	public virtual void VirtualCreate( Vector3 pos)
	{
		// Resets alpha, particles, timer, critical flag, start direction and speed, and re-enables
		// the collider that CheckCameraRect may have turned off.
		if(boneAnimation)
		{
			boneAnimation.mMeshColor.a = 1f;
		}

		if( particle)
		{
			particle.Play();
		}

		curTime = 0f;

		this.gameObject.SetActiveRecursively(true);

		bCritical = false;
		
		switch( trajectoryType )
		{
		case Trajectory.DEFAULT:
			targetDirection = Vector3.up;
			break;
			
			// 왼쪽
		case Trajectory.LEFT_SMOOTH:
			targetDirection = new Vector3(-0.5f, 0.5f, 0);
			transDirection = Vector3.right * transRate;
			break;
			
			// 오른쪽
		case Trajectory.RIGHT_SMOOTH:
			targetDirection = new Vector3(0.5f, 0.5f, 0);
			transDirection = Vector3.left * transRate;
			break;
		}
		
		targetDirection.Normalize();
		
		speed = originalSpeed;
		if( bDestroy == false )
		{
			BoxCollider boxCollider = this.GetComponent<BoxCollider>();
			if(boxCollider)
			{
				boxCollider.enabled = true;
			}
		}

		collision_count = 0;
	}

	/// <summary>
	/// 가상 소멸자
	/// </summary>
	public virtual void VirtualDestroy()
	{
		this.gameObject.SetActiveRecursively(false);

		if( bDestroy == false )
		{
			// Clearing the list lets the same targets be hit again after the missile is reused.
			collisionObjectList.Clear();
		}

		collision_count = 0;
		transform.localScale = originalScale;
	}

	public void SetDirection( Vector3 dir )
	{
		this.targetDirection = dir;
	}


	public void AddCollisionCount()
	{
		collision_count++;
		// Only piercing missiles with a lifetime show text, and only from the second hit onward.
		if(collision_count >= 2 && !bDestroy && lifeTime!=0)
		{			
			Vector3 pos = this.transform.position;
			// Each later text moves nearer on z by the hit count. Size is scaled by 0.8 + 0.1 ×
			// count, so two hits give 1.0 and three give 1.1.
			pos.z -= collision_count;
			pos.y -= 5;
			GameObject flowObject = GameManager.Instance.GetUISpawnManager().PickUI(UISpawnManager.UI_TYPE.UI_FLOW_TEXT, pos);
			if( flowObject == null )
			{
				return;
			}

			FlowText flowText = flowObject.GetComponent<FlowText>();
			
			flowText.Text = string.Format("MultiHit{0}",collision_count);
			flowText.TextColor	= new Color(1f,0.3f,0.2f);
			Vector3 size = flowText.Size;
			flowText.SetEffectText(UILabel.Effect.Outline);
			size *= 0.8f+collision_count*0.1f;
			flowText.Size = size;
			

		}
	}

	public int GetCollisionCount()
	{
		return collision_count;
	}

	public void OnCollisionByBoneAnimation(ColliderTriggerEvent triggerEvent)
	{
		// Ignores every root tag except Monster.
		if( IsIgnoreObject(triggerEvent.otherCollider.transform.root.tag) )
		{
			return;
		}

		// Enter 가 아니라면 return
		if( triggerEvent.triggerType != ColliderTriggerEvent.TRIGGER_TYPE.ENTER )
		{
			return;
		}

		// Compares against the root object's instance ID, so several colliders on one monster
		// count as a single hit.
		if( bDestroy == false )
		{
			// 이미 충돌이 한번 되었다면 반환
			bool result = collisionObjectList.Exists(delegate(int value) 
			{
				return value == triggerEvent.otherCollider.transform.root.GetInstanceID();
			});
			
			if( result == true )
			{
				return;
			}        
			
			collisionObjectList.Add(triggerEvent.otherCollider.transform.root.GetInstanceID()); 
		}

		CollisionCenter();
	}

	public void OnTriggerEnter(Collider collider)
	{
		if( IsIgnoreObject(collider.transform.root.tag) )
		{
			return;
		}

		if( bDestroy == false )
		{
			// 이미 충돌이 한번 되었다면 반환
			bool result = collisionObjectList.Exists(delegate(int value) 
			{
				return value == collider.transform.root.GetInstanceID();
			});
			
			if( result == true )
			{
				return;
			}   
			
			collisionObjectList.Add(collider.transform.root.GetInstanceID()); 
		}

		CollisionCenter();
	}

	bool IsIgnoreObject( string tag)
	{
		// 몬스터가 아니면
		if( tag != "Monster")
		{
			return true;
		}

		// 몬스터 미사일이면
		if( tag == "EnemyMissile")
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The sound depends on whether the hit was critical. A non-piercing missile is recycled here,
	/// and a root tag of SpecialMissile also starts GameManager's slow mode.
	/// </summary>
	void CollisionCenter()
	{
		if(bCritical)
		{
			GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.CRITICAL_MISSILE_COLLISION);
		}
		else
		{
			GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.MISSILE_COLLISION);
		}
		
		if( bDestroy == true )
		{
			this.VirtualDestroy();
		}

		if( transform.root.tag == "SpecialMissile")
		{
			GameManager.Instance.SlowMode(0.15f, 0.1f);
		}
	}

}
