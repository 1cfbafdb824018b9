/*
 * Shared behaviour for pooled enemies built on a SmoothMoves bone animation: level-based stats,
 * damage from player missiles, knockback, frost slowdown, hit tints, floating HP bars and damage
 * numbers, and death rewards. Unity's Awake, Start and Update live here and call virtual hooks
 * that subclasses override. The original* values captured in Awake are the base for every level
 * calculation, so Awake must run before SetLevel. Collider triggers arrive in OnDamaged, which
 * hands missile hits to DamageProcess; Update then notices health at or below zero and calls
 * DestroyProcess. VirtualDestroy and VirtualCreate deactivate and reactivate an instance so it can
 * be reused.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterBase : MonoBehaviour
{
	/// <summary>
	/// DestroySoundPlay passes this value to SoundManager.PlaySFX.
	/// </summary>
	public enum MonsterIndex
	{
		ANGRY_BIRD ,
		SKELETON ,
		SKELETON_CHANG ,
		SKELETON_ARCHER ,
		WOLF ,
		MINI_DRAGON ,
		GOBLIN ,
		ELF ,
		ZOMBI ,
		GARGOYLE ,
		DRAGON ,
		RICHKING ,
		LEVEL_SKELETON ,
		LEVEL_SKELETON_CHANG ,
		LEVEL_SKELETON_ARCHER ,
		MAX_MONSTER_INDEX_NUM ,
	};

	/// <summary>
	/// BOSS_MONSTER turns off screen-out removal, the faint tint below the player and the level
	/// label. It also selects the large HP bar, the boss damage-label handling and the big smoke
	/// effect.
	/// </summary>
	public enum MonsterType
	{
		AIR_MONSTER,
		RUN_TO_PLAYER_MONSTER,
		CENTER_ATTACK_MONSTER,
		ARCHER_MONSTER,
		NUM_NORMAL_MONSTER,
		BOSS_MONSTER,
		NUM_MONSTER_TYPE_ALL
	};

	/// <summary>
	/// Bone animation that raises the collider triggers handled in OnDamaged and carries the mesh
	/// tint used for hit, frost and fade effects.
	/// </summary>
	public SmoothMoves.BoneAnimation monster;
	protected MonsterSpawnManager manager;
	public int healthPoint = 2;
	protected int maxHealthPoint;

	public int killScore = 100;
	public int expPoint = 5;
	
	/// <summary>
	/// Inspector values captured in Awake; SetLevel and SetGiantLevel always scale from these, so
	/// repeated calls do not compound.
	/// </summary>
	private int originalHP;
	private int originalKillScore;
	private int originalExpPoint;

	private Vector3 originalScale;

	private MonsterType originalMonsterType;
	public MonsterType monsterType;

	public MonsterIndex monsterIndex;

	/// <summary>
	/// True while Update pushes the transform; subclasses read it to suspend their own movement.
	/// </summary>
	protected bool bKnockback = false;
	private float KnockbackCurTime;
	public float KnockbackTime = 0.2f;
	private Vector3 KnockbackDir;

	private FloatingGaugeBar hpBar;
	private FloatingText levelLabel;

	/// <summary>
	/// Running total shown on the current damage label; reset whenever a new label is picked or the
	/// old one goes inactive.
	/// </summary>
	private int damageSum;

	private bool bDamageMotion = false;
	private GameObject level_pos;
	
	private GameObject damageLabel;

	private float curColorTime;

	public int level = 1;

	private System.Collections.Generic.List<int> collisionObjectList;
	/// <summary>
	/// Frost slow: while set, Update halves moveSpeed until slowCurTime passes 0.1 s, then restores
	/// full speed and a white tint.
	/// </summary>
	bool bSlowMove;
	float slowCurTime;
	readonly float slowTargetTime = 0.1f;
	protected float originalMoveSpeed;
	public float moveSpeed = 20.0f;

	protected Transform myTransform;

	/// <summary>
	/// Set by SetGiantLevel; if that runs before Start, Start skips SetLevel so the giant stats
	/// stay.
	/// </summary>
	private bool bGiantMonster;

	/// <summary>
	/// Snapshots inspector values, caches the transform and finds the level_pos child that anchors
	/// UI, then calls OnAwake. A missing child logs an error and the object itself becomes the
	/// anchor.
	/// </summary>
	void Awake()
	{
		originalMoveSpeed = moveSpeed;

		originalHP = healthPoint;
		originalExpPoint = expPoint;
		originalKillScore = killScore;

		myTransform = this.transform;

		originalMonsterType = monsterType;

		originalScale = this.transform.localScale;

		Transform level_trans = myTransform.FindChild("level_pos");
		if(level_trans == null){
			Debug.LogError("level_pos is null" + this.gameObject);
			level_pos = this.gameObject;
		}else{
			level_pos = level_trans.gameObject;
		}
		collisionObjectList = new System.Collections.Generic.List<int>();
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}


	void Start()
	{
		// OnStart runs first, then the damage delegate is registered and level stats are applied.
		OnStart();

		manager = GameManager.Instance.GetMonsterSpawnManager();
		monster.RegisterColliderTriggerDelegate(OnDamaged);
		if(bGiantMonster == false)
			SetLevel (level);
	}

	void Update()
	{
		OnUpdateStart();
		if(IsCheckScreenOut() && monsterType != MonsterType.BOSS_MONSTER)
		{
			manager.NotifyDestroyMonster(this.gameObject);
		}

		// An inactive damage label has finished showing, so the next hit starts a fresh total.
		if(damageLabel && damageLabel.active == false)
		{
			damageLabel = null;
			damageSum = 0;
		}

		if(bSlowMove)
		{
			slowCurTime += Time.deltaTime;
			if(slowCurTime > slowTargetTime)
			{
				bSlowMove = false;
				slowCurTime = 0.0f;

				moveSpeed = originalMoveSpeed;

				monster.SetMeshColor(Color.white);
			}else{
				moveSpeed = originalMoveSpeed * 0.5f;
			}
		}

		CheckPlayerPosition ();

		// Death is handled by polling health here, not at the moment of the hit.
		if(healthPoint <= 0)
		{
			DestroyProcess();
		}
		
		if(bKnockback)
		{
			KnockbackCurTime += Time.deltaTime;

			// Pushes 300 units per second along KnockbackDir and clamps x to GameManager's
			// minScreenX..maxScreenX. KnockBackEnd runs once KnockbackCurTime exceeds
			// KnockbackTime, before bKnockback is cleared.
			myTransform.Translate(KnockbackDir * Time.deltaTime * 300.0f);
			Vector3 pos = myTransform.position;
			if(myTransform.position.x > GameManager.Instance.maxScreenX)
			{
				pos.x = GameManager.Instance.maxScreenX;
				myTransform.position = pos;
			}else if(myTransform.position.x < GameManager.Instance.minScreenX){
				pos.x = GameManager.Instance.minScreenX;
				myTransform.position = pos;
			}
			if(KnockbackCurTime > KnockbackTime)
			{
				KnockBackEnd();
				bKnockback = false;
			}
		}
		if(bDamageMotion)
		{
			curColorTime += Time.deltaTime;
			if(curColorTime >= 0.05f)
			{
				bDamageMotion  = false;
				monster.mMeshColor = Color.white;
				curColorTime = 0.0f;
			}
		}
		OnUpdateEnd();
	}

	/// <summary>
	/// Non-boss monsters below the player's y are tinted white at 35% alpha.
	/// </summary>
	void CheckPlayerPosition(){
		if(myTransform.position.y < GameManager.Instance.GetPlayerPosition().y
		   && monsterType != MonsterType.BOSS_MONSTER){
			Color faintness = Color.white;
			faintness.a = 0.35f;
			monster.SetMeshColor(faintness);
		}
	}

	/// <summary>
	/// Starts knockback with the current KnockbackTime but without normalizing dir, so its length
	/// scales the push. The KnockBackStart override is not called.
	/// </summary>
	public void SetKnockBack(Vector3 dir)
	{
		bKnockback = true;
		KnockbackCurTime = 0.0f;
		KnockbackDir = dir;
	}

	/// <summary>
	/// Levels below 1 are rejected. Health grows 4.5× original per level, then gains a further 25%
	/// × level of that result; score and exp get the 4.5× growth only. For original HP 2 at level
	/// 2: 2 + (int)18 = 20, then 20 + (int)10 = 30. The result becomes maxHealthPoint, and
	/// non-bosses get one level label.
	/// </summary>
	public void SetLevel(int _level)
	{
		if(_level <= 0)
		{
			Debug.LogError("level invalid");
			return;
		}

		level = _level;

		healthPoint = originalHP + (int)(originalHP * level * 4.5f);
		healthPoint += (int)(healthPoint * level * 0.25f); // hp bonus
		killScore = originalKillScore + (int)(originalKillScore * level * 4.5f);
		expPoint = originalExpPoint + (int)(originalExpPoint * level * 4.5f);

		maxHealthPoint = healthPoint;
		this.transform.localScale = originalScale;

		if (monsterType != MonsterType.BOSS_MONSTER 
           && levelLabel == null) 
		{
			GameObject obj = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_LEVEL_LABEL, level_pos);
			// Without a free label the method returns before OnSetLevel, so that hook is skipped
			// for this call.
			if(obj == null){
				return;
			}
			levelLabel = obj.GetComponent<FloatingText> ();
			levelLabel.Text = string.Format ("Lv.{0}", level);

		}
		OnSetLevel();
	}

	/// <summary>
	/// Giant variant: per-level growth is multiplied by 16 for health and by 20 for score and exp,
	/// the scale doubles and the monster becomes a boss. For original HP 2 at level 1: 2 + 8 * 16 =
	/// 130, then 130 + (int)32.5 = 162.
	/// </summary>
	public void SetGiantLevel(int _level)
	{
		if(_level <= 0)
		{
			Debug.LogError("level invalid");
			return;
		}
		
		level = _level;
		healthPoint = originalHP + (int)(originalHP * level * 4.0f) * 16;
		healthPoint += (int)(healthPoint * level * 0.25f); // hp bonus
		killScore = originalKillScore + (int)(originalKillScore * level * 4.0f) * 20;
		expPoint = originalExpPoint + (int)(originalExpPoint * level * 4.0f) * 20;
		
		maxHealthPoint = healthPoint;
		this.transform.localScale = originalScale;
		this.transform.localScale *= 2.0f;
		monsterType = MonsterType.BOSS_MONSTER;
		bGiantMonster = true;
		if (monsterType != MonsterType.BOSS_MONSTER
		    && levelLabel == null) 
		{
			GameObject obj = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_LEVEL_LABEL, level_pos);
			levelLabel = obj.GetComponent<FloatingText> ();
			levelLabel.Text = string.Format ("Lv.{0}", level);

		}
		OnSetLevel();
	}

	/// <summary>
	/// Refills health to the last computed maxHealthPoint, so a reused monster keeps its previous
	/// level's stats unless SetLevel runs again.
	/// </summary>
	public void Reset()
	{
		bKnockback = false;
		KnockbackCurTime = 0.0f;
		healthPoint = maxHealthPoint;
		collisionObjectList.Clear();
	}


	/// <summary>
	/// Deactivates the monster and releases its level label and HP bar; the references are cleared
	/// so later hits and levels pick fresh UI.
	/// </summary>
	public virtual void VirtualDestroy()
	{
		this.gameObject.SetActiveRecursively (false);
		if(levelLabel)
		{
			levelLabel.gameObject.SetActiveRecursively(false);
			levelLabel.VirtualDestroy();
		}
		if(hpBar)
		{
			hpBar.gameObject.SetActiveRecursively(false);
			hpBar.VirtualDestroy();
		}
		hpBar = null;
		levelLabel = null;
		damageLabel = null;
	}

	/// <summary>
	/// Reactivates a pooled monster at pos with full health, an opaque white tint and its inspector
	/// type, which undoes SetGiantLevel's switch to boss.
	/// </summary>
	public virtual void VirtualCreate(Vector3 pos){

		Reset ();

		damageLabel = null;
		hpBar = null;
		levelLabel = null;

		this.gameObject.SetActiveRecursively(true);
		myTransform.position = pos;

		Color color = Color.white;
		color.a = 1.0f;
		monster.SetMeshColor (color);
		monsterType = originalMonsterType;
	}

	protected virtual void OnSetLevel()
	{
	}

	protected virtual void OnDamageMotionEnd()
	{
	}

	/// <summary>
	/// True once the monster's world y falls below the camera's screenMinHeightY.
	/// </summary>
	public bool IsCheckScreenOut()
	{
		if( myTransform.position.y < GameManager.Instance.GetMainCameraObject().screenMinHeightY)
		{
			return true;
		}
		return false;
	}

	protected virtual void OnUpdateStart(){}
	protected virtual void OnUpdateEnd(){}
	/// <summary>
	/// The push points from the hitting collider to a spot 30 units above the monster, with y
	/// stretched by 1.5 and never downward. After normalizing, y is stretched by 1.5 again when the
	/// monster is less than 60 units above the player, giving a stronger upward shove there.
	/// </summary>
	protected virtual void KnockBackStart(Collider collider, float _knockbackTime)
	{
		KnockbackCurTime = 0.0f;
		KnockbackTime = _knockbackTime;
		
		KnockbackDir = myTransform.position + Vector3.up * (30.0f) - collider.transform.position;
		KnockbackDir.y *= 1.5f;
		if(KnockbackDir.y <0){
			KnockbackDir.y *= -1;	
		}
		
		bKnockback = true;
		KnockbackDir.Normalize();
		
		float distance = myTransform.position.y - GameManager.Instance.GetPlayerPosition().y;
		if(distance < 60.0f){
			KnockbackDir.y *= 1.5f;
		}
	}
	
	protected virtual void KnockBackEnd(){
	}
	protected virtual void OnStart(){}
	/// <summary>
	/// Applies one hit. On the first hit it picks an HP bar, large for bosses, then subtracts
	/// damagePoint and shows the remaining fraction: 45 of 60 gives 0.75. If no bar can be picked,
	/// the whole hit is ignored.
	/// </summary>
	protected virtual void DamageProcess(SmoothMoves.ColliderTriggerEvent col_trigger_event, MyMissile missile)
	{
		// hp bar
		if(hpBar == null)
		{
			GameObject obj;
			if(monsterType == MonsterType.BOSS_MONSTER)
			{
				obj = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_HP_BAR_LARGE, level_pos);
			}else{
				obj = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_HP_BAR, level_pos);
			}
			if(obj == null){
				return;
			}
			hpBar = obj.GetComponent<FloatingGaugeBar>();
			hpBar.ForegroundColor = Color.green;
		}
		healthPoint -= missile.damagePoint;
		hpBar.SliderValue = (float)healthPoint / maxHealthPoint;
		
		// label
		if(monsterType == MonsterType.BOSS_MONSTER){
			if(damageLabel == null)
			{
				damageSum = 0;
				damageLabel = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_FLOW_TEXT, this.gameObject);
			}
			bDamageMotion = true;
			monster.mMeshColor = new Color(1.0f, 0.65f, 0.55f, 1.0f);
			curColorTime = 0.0f;

			damageSum += missile.damagePoint;
			if(damageLabel != null)
			{
				FlowText ft = damageLabel.GetComponent<FlowText>();
				ft.Text = string.Format("{0}", damageSum);
				ft.TextColor = Color.white;
			}
		}
		else
		{
			if(missile.bDestroy == false)
			{
				if(damageLabel == null)
				{
					damageSum = 0;
					damageLabel = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_FLOW_TEXT, this.gameObject);
				}
				
				if(damageLabel != null)
				{
					damageSum += missile.damagePoint;
					FlowText ft = damageLabel.GetComponent<FlowText>();
					ft.Text = string.Format("{0}", damageSum);
					ft.Size = ft.Size * 1.2f;
					ft.TextColor = Color.white;
				}
			}
		}

		// hit effect
		missile.AddCollisionCount();

		// Critical hits add a separate yellow outlined number at the contact point, 1.5× size and
		// one depth higher, plus a hit effect offset by -0.1 in z.
		if(missile.bCritical)
		{
			Vector3 hitPos = col_trigger_event.otherColliderClosestPointToBone;
			GameObject obj = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_FLOW_TEXT, hitPos);
			if(obj == null){
				Debug.Log("flow text is null");
			}else{
				FlowText ft = obj.GetComponent<FlowText>();
				ft.Text = string.Format("{0}", missile.damagePoint);
				ft.TextColor = Color.yellow;
				ft.SetDepth(ft.GetDepth()+1);
				ft.EffectScale();
				ft.SetEffectText(UILabel.Effect.Outline, Color.black);
				Vector3 labelSize = ft.Size;
				labelSize *= 1.5f;
				ft.Size = labelSize;
			}


			hitPos = col_trigger_event.otherColliderClosestPointToBone;
			hitPos.z -= 0.1f;
			GameManager.Instance.GetEffectManager().PlayEffect (EffectManager.EFFECT_TYPE.HIT_DEFAULT_MISSILE, hitPos);
		}

		// Knockback-element missiles give a 0.025 s push; frost starts the slow timer and tints
		// the mesh blue until it runs out.
		switch( missile.element )
		{
		case MyMissile.MAGIC_ELEMENT.ELEMENT_KNOCKBACK:
			KnockBackStart(col_trigger_event.otherCollider, 0.025f);
			break;
		case MyMissile.MAGIC_ELEMENT.ELEMENT_FROST:
			bSlowMove = true;
			slowCurTime = 0.0f;

			monster.SetMeshColor(Color.blue);
			break;
		}
	}
	/// <summary>
	/// Grants score, item drop, a kill statistic and experience at the current position, and tells
	/// the spawn manager to remove the monster. Then it plays boss-sized or normal smoke and the
	/// death sound.
	/// </summary>
	public virtual void DestroyProcess()
	{
		GameManager.Instance.AddScore(killScore);
		GameManager.Instance.GetDropItemManager().DropItem(monsterType, myTransform.position);

		manager.NotifyDestroyMonster(this.gameObject);

		GameManager.Instance.GetStatisticsManager().AddMonsterKill();
		GameManager.Instance.AddExp(expPoint, myTransform.position);

		if(monsterType == MonsterType.BOSS_MONSTER)
		{
			GameManager.Instance.GetEffectManager().PlayEffect(EffectManager.EFFECT_TYPE.SMOKE_ALT_BIG, myTransform.position);
		}else{
			GameManager.Instance.GetEffectManager().PlayEffect(EffectManager.EFFECT_TYPE.SMOKE_ALT, myTransform.position);
		}

		DestroySoundPlay();
	}

	public virtual void DestroySoundPlay()
	{
		GameManager.Instance.GetSoundManager().PlaySFX(monsterIndex);
	}

	/// <summary>
	/// Only ENTER triggers count. The hitter is classified by the tag on its root object, and
	/// special and star hits also by the collider's own tag; MyMissile is looked up on the root
	/// first, then on the collider.
	/// </summary>
	public void OnDamaged(SmoothMoves.ColliderTriggerEvent triggerEvent)
	{
		if(triggerEvent.triggerType != SmoothMoves.ColliderTriggerEvent.TRIGGER_TYPE.ENTER)
		{
			return;
		}

		string tag = triggerEvent.otherCollider.transform.root.tag;
		MyMissile missile = null;
		if( tag == "MyMissile" || tag == "SpecialMissile" || triggerEvent.otherCollider.tag == "SpecialMissile" 
		   || tag == "StarCollision" || triggerEvent.otherCollider.tag == "StarCollision" )
		{
			missile = triggerEvent.otherCollider.transform.root.GetComponent<MyMissile>();
			if(missile == null){
				missile = triggerEvent.otherCollider.GetComponent<MyMissile>();
			}
			DamageProcess(triggerEvent, missile);
		}

		// Special and star hits also apply knockback and a second, highlighted number. damageSum
		// takes the hit here only where DamageProcess did not (a breaking shot on a normal enemy).
		if(tag == "SpecialMissile" || triggerEvent.otherCollider.tag == "SpecialMissile" 
		   || tag == "StarCollision" || triggerEvent.otherCollider.tag == "StarCollision" )
		{
			GameManager.Instance.GetEffectManager().PlayEffect( EffectManager.EFFECT_TYPE.HIT_SPECIAL_MISSILE, triggerEvent.otherColliderClosestPointToBone );
			
			{
				// Star hits push for 0.125 s, special missiles for 0.1 s.
				if(tag == "StarCollision" || triggerEvent.otherCollider.tag == "StarCollision" ){
					KnockBackStart(triggerEvent.otherCollider, 0.125f);
				}else{
					KnockBackStart(triggerEvent.otherCollider, 0.1f);
				}
				GameManager.Instance.GetSoundManager().PlaySFX( SoundManager.SOUND_EFFECT.SWORD_SHOT_HIT );
				if(damageLabel == null)
				{
					damageSum = 0;
					damageLabel = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_FLOW_TEXT, this.gameObject);
				}
				
				GameObject groupLabel = GameManager.Instance.GetUISpawnManager().PickUI (UISpawnManager.UI_TYPE.UI_FLOW_TEXT, myTransform.position);
				if(groupLabel != null)
				{
					FlowText ftd = groupLabel.GetComponent<FlowText>();
					ftd.EffectScale();
					ftd.Text = string.Format("{0}", missile.damagePoint);
					ftd.TextColor = Color.yellow;
					ftd.SetDepth(ftd.GetDepth()+1);
					ftd.SetEffectText(UILabel.Effect.Outline, Color.black);
					
					
					Vector3 labelSize = ftd.Size;
					labelSize *= 1.5f;
					ftd.Size = labelSize;
				}

				GameManager.Instance.GetEffectManager().PlayEffect(EffectManager.EFFECT_TYPE.HIT_DEFAULT_MISSILE, myTransform.position);

				if(monsterType != MonsterType.BOSS_MONSTER && missile.bDestroy)
				{
					damageSum += missile.damagePoint;
				}
				if(damageLabel != null)
				{
					FlowText ft = damageLabel.GetComponent<FlowText>();
					ft.Text = string.Format("{0}", damageSum);
					ft.TextColor = Color.white;
				}
			}
		}
	}
}
