/*
 * Runs the player character in a vertically scrolling game. A touch drag moves it sideways within
 * GameManager's screen X limits, and a quick upward swipe spends mana on a special attack that
 * depends on the character class. Start creates the ShootCircle and then calls VirtualDestroy, so
 * nothing is visible until VirtualCreate starts a run, and VirtualDestroy plus Reset clear it
 * again. Each Update moves the player and its vertical bounds along with the camera scroll,
 * regenerates mana into the gauge bar, and counts down the magnet, star and invulnerability
 * timers. Collisions from the bone animation reach OnDamaged, which filters out items, missiles
 * and monsters below the player before Damaged removes health, and damage and critical stats are
 * read from the ShootCircle component.
 */
using UnityEngine;
using SmoothMoves;

/// <summary>
/// textureSearchReplaceList, which SetSkin uses, is not declared here, so it must come from
/// TextureFunctionMonoBehaviour.
/// </summary>
public class Player : TextureFunctionMonoBehaviour
{
	/// <summary>
	/// Mana needed to cast and mana removed per cast; with maxMana 100, one cast leaves 45. It is
	/// also the line between the red and blue gauge colours.
	/// </summary>
	private const float skillManaCost		= 55f;	// 스킬에서 사용하는 Mana양
	/// <summary>
	/// Star mode lasts this many seconds of unpaused time. Update stops the star particles at 6
	/// seconds and turns off the collision box only after this.
	/// </summary>
	private const float starTargetTime		= 7f;
	private const float Fix_Speed			= 5f;

	public float    moveSpeed               = 30f;	// 현재 좌우로 움직이는 속도
	
	public int      healthPoint             = 3;	// 캐릭터 현재 남은 체력
	/// <summary>
	/// The initial value is always replaced in VirtualCreate, which rebuilds it from startMaxHP
	/// plus up to two bonuses.
	/// </summary>
	private int 	maxHealthPoint			= 2;	// 캐릭터 현재 체력의 최대치	
	
	public int 		startMaxHP				= 2;	// 캐릭터 최대 체력의 초기값

	public float  manaGenerationSpeed       = 10f;	// 마나 회복 속도
	public float    maxMana                 = 100f;	// 마나 축적 최대치
	/// <summary>
	/// Update clamps this to maxMana. Casting needs at least skillManaCost, so a cast never takes
	/// it below zero.
	/// </summary>
	private float    curMana                 = 100f;	// 현재 마나
	
	public BoneAnimation playerGameObject;
	public GameObject shootSword;
	public GameObject shootCirclePrefab;
	public GameObject shootCircle;
	
	public UISlider SpecialAttackGaugeBar;
	/// <summary>
	/// Base values are captured in Awake from the inspector values, so Reset can rebuild upgraded
	/// stats from the base without stacking earlier upgrades.
	/// </summary>
	private float originalManaGeneration;
	private float originalMaxMana;

	private bool bStopControl = false; // touch로 스킬사용시 index0 의 input으로 인식되어 잠시 컨트롤 정지
	private float stopControlCurTime = 0f; 
	/// <summary>
	/// The control lock lasts about this many real seconds, because Update scales the threshold by
	/// timeScale while deltaTime is already scaled.
	/// </summary>
	private float stopControlTargetTime = 0.2f; 

	/// <summary>
	/// Built in Reset from SpecialAttackScaleRate and grown by 2.5% on each LevelUp.
	/// </summary>
	private Vector3 SpecialAttackScale;
	public float SpecialAttackScaleRate = 1f; 

	private float originalSpecialLifeTime = 0;
	public float SpecialLifeTime = 0.55f;
	
	/// <summary>
	/// Multiplier applied to ShootCircle damage. With specialSkillDamageRate 3 and special damage
	/// upgrade 2 it is 5, so a 10-damage shot gives a 50-damage special.
	/// </summary>
	private float curSpecialSkillDamage;
	public float specialSkillDamageRate = 3f;
	
	/// <summary>
	/// Invulnerability after a hit. OnDamaged skips Damaged while this is set, and Update clears it
	/// after UndieTargetTime and restores the white mesh colour.
	/// </summary>
	private	bool bUndie = false;
	public float UndieTargetTime = 1f;
	private float UndieCurTime;
	private UISlicedSprite specialSlicedSprite;

	private bool bMagnet = false;
	private float originalMagnetTime;
	public float magnetTargetTime = 10f;

	private float magnetCurTime = 0f;
	
	/// <summary>
	/// Vertical world bounds with a 10-unit margin, set in Start and shifted by the scroll every
	/// frame. A dead player is removed once it falls below the minimum.
	/// </summary>
	public float screenMinHeightY;
	public float screenMaxHeightY;
	
	/// <summary>
	/// Converts touch pixel deltas into sideways world movement and is computed in VirtualCreate.
	/// </summary>
	private float controlSpeed;

	/// <summary>
	/// 2.5% of the screen height in pixels. On an 800-pixel screen an upward drag must pass 20
	/// pixels before it can count as a skill swipe.
	/// </summary>
	float preCalSkillCheckValue;

	private bool bPausePlayerState;
	
	/// <summary>
	/// Anchor for drag deltas. It is refreshed even while control is locked, so unlocking doesn't
	/// make the player jump by the distance moved in the meantime.
	/// </summary>
	private Vector2 oldTouchPosition;
	
	
	
	public ParticleSystem  magnetEffect;
	public ParticleSystem  starEffect;
	public GameObject      starCollisionBox;
	private bool           bStar;
	private float          starCurTime;
	
	/// <summary>
	/// Set by RecoveryHp and cleared only by Reset.
	/// </summary>
	private bool bRecoveryHp;
	
	
	public HeartObject HpUI;
	

	public AudioClip audioDamaged;
	public AudioClip audioAttackVoice;
	public AudioClip audioDeath;
	
	
	public CharacterManager.CHARACTER_INDEX characterIndex;
	
	private  Transform  myTransform;
	
	

	/// <summary>
	/// HpUI must be assigned before VirtualCreate, which calls HpUI.Reset.
	/// </summary>
	public void SetHpUI(HeartObject _ob) {HpUI = _ob;}

	
	/// <summary>
	/// Starts a run. It places the player, replaces the gauge bar, computes maximum health, applies
	/// the boost items once and clears their flags, then fills health and turns star mode off.
	/// </summary>
	public void VirtualCreate()
	{
		gameObject.SetActiveRecursively(true);
		
		shootCircle.SetActiveRecursively(true);
		shootCircle.transform.position = transform.position;
		
		
		// Horizontal centre of the screen at 22.5% of its height, turned into world space with z
		// forced to 0.
		Vector3 ScreenPoint = new Vector3(Screen.width * 0.5f, Screen.height * 0.225f, 0);
		ScreenPoint = (GameManager.Instance.GetMainCamera()).ScreenToWorldPoint(ScreenPoint);
		ScreenPoint.z = 0f;

		SpecialLifeTime = originalSpecialLifeTime;
		
		transform.position = ScreenPoint;
		
		// Ties walk speed to the scroll speed: scroll 20 gives 20 × 0.5 + 5 = 15 fps.
		playerGameObject["Walk"].fps = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.5f + 5;

		
		// The gauge bar is attached to this child so it follows the player.
		Transform hpBar = transform.FindChild("specialbar_pos");
		
		
		
		// Releases the bar from the previous run before picking a new one, so repeated
		// VirtualCreate calls don't leave old bars behind.
		if(SpecialAttackGaugeBar)
		{
			SpecialAttackGaugeBar.gameObject.GetComponent<FloatingGaugeBar>().VirtualDestroy();
		}
		
		SpecialAttackGaugeBar = GameManager.Instance.GetUISpawnManager().PickUI(UISpawnManager.UI_TYPE.UI_HP_BAR,hpBar.gameObject,true).GetComponent<UISlider>();
		
		specialSlicedSprite = SpecialAttackGaugeBar.foreground.GetComponent<UISlicedSprite>();
		
		SpecialAttackGaugeBar.gameObject.SetActiveRecursively(true);

		
		
		// Example: startMaxHP 2, plus the recovery boost, plus a skin at or above EGGPLANT_KNIGHT
		// gives 4. The skin check relies on the enum order.
		maxHealthPoint = startMaxHP;
		
		
		if(GameManager.Instance.boostData[(int)BattleItemManager.ITEM_KIND.KIND_RECOVERY_HP])
		{
			maxHealthPoint++;
		}
		if(DataManager.Instance.GetCurrentCharacter() >= (int)CharacterManager.CHARACTER_SKIN.EGGPLANT_KNIGHT)
		{
			maxHealthPoint++;
		}


		if(GameManager.Instance.boostData[(int)BattleItemManager.ITEM_KIND.KIND_LEVELUP])
		{
			// The level-up boost runs three ExpManager level-ups.
			for(int i=0; i< 3; i++)
			GameManager.Instance.GetExpManager().LevelUp();
		}

		if(GameManager.Instance.boostData[(int)BattleItemManager.ITEM_KIND.KIND_MAGNET])
		{
			// The boost magnet lasts a fixed 30 seconds instead of the upgrade-based time, and
			// DropItemManager is given the same duration.
			SetMagnet(30f);
			
			GameManager.Instance.GetDropItemManager().WaitMagnet(30f);
		}
		if(GameManager.Instance.boostData[(int)BattleItemManager.ITEM_KIND.KIND_DOUBLESHOT])
		{
			PowerUp(20f);
			
			GameManager.Instance.GetDropItemManager().WaitDoubleShot(20f);
		}
		
		// Clears the first four boostData entries so the boosts apply to this run only.
		for(int i=0; i<4; i++)
		{
			GameManager.Instance.boostData[i] = false;
		}
		
			// Scaling by 320/width keeps a drag across the same share of the screen about equal on
			// any width. For width 640 and control speed 5: (10 + 5 × 20 × 0.5) × 0.01 = 0.6 units
			// per pixel.
			float addition = 320f / Screen.width;
		controlSpeed = (10 + DataManager.Instance.GetControlSpeed() * 20 * addition) * 0.01f;
		
		
		
		// Health is filled only after maxHealthPoint is final, and HpUI.Reset receives the same
		// maximum.
		healthPoint = maxHealthPoint;
		Debug.Log(healthPoint);
		HpUI.Reset(maxHealthPoint);
		
		
		bStar = false;
		starCollisionBox.SetActiveRecursively(false);
		
		
		
		
	}
	
	/// <summary>
	/// Hides the player and its ShootCircle and gauge, stops the magnet and star effects, and
	/// resets stats. Start calls it, and so does Update once a dead player has fallen off screen.
	/// </summary>
	public void VirtualDestroy()
	{
		gameObject.SetActiveRecursively(false);
		shootCircle.SetActiveRecursively(false);
		
		
		
		if(SpecialAttackGaugeBar)
		{
			SpecialAttackGaugeBar.gameObject.SetActiveRecursively(false);
		}
		
		
		magnetEffect.Stop();
		
		
		starEffect.Stop();
		
		// 안지워진 헤드도 마저 없앰
		for(int childIndex = 0; childIndex < starEffect.transform.childCount; childIndex ++)
			starEffect.transform.GetChild(childIndex).particleSystem.Stop();
		
		starCollisionBox.SetActiveRecursively(false);
		
		// Reset runs while the player is hidden, so the next VirtualCreate starts from base stats
		// plus permanent upgrades.
		Reset();

		
		magnetCurTime = 0;
		bMagnet = false;
		
		
	}
	
	
	/// <summary>
	/// While paused, Update skips movement and the magnet and star timers, but invulnerability and
	/// mana regeneration keep running.
	/// </summary>
	public void Pause()
	{
		bPausePlayerState = true;
		shootCircle.GetComponent<ShootCircle>().Pause();
		
		SetMoveMotion("Walk");
	}
	
	
	public void Resume()
	{
		bPausePlayerState = false;
		shootCircle.GetComponent<ShootCircle>().Resume();
	}
	
	
	/// <summary>
	/// Uses equality, so health above the maximum doesn't count as full.
	/// </summary>
	public bool IsMaxHp()
	{
		if(healthPoint == maxHealthPoint)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Adds one heart only when below the maximum, and records that a recovery happened.
	/// </summary>
	public void RecoveryHp()
	{
		if(!IsMaxHp())
		{
			bRecoveryHp = true;
			healthPoint++;
			HpUI.recoveryHp();
		}
	}
	
	public bool IsRecoveryHp()
	{
		return bRecoveryHp;
	}
	

	
	/// <summary>
	/// Rebuilds run stats from the Awake base values plus DataManager upgrades, dropping every
	/// in-run Add bonus. For example, originalMaxMana 100 with max mana upgrade 3 gives 136, and
	/// mana starts full.
	/// </summary>
	public void Reset()
	{
		bRecoveryHp = false;  // 마나도 리셋해줘야하니까
		bPausePlayerState = false;  // pause된 상태에서 제거할수도 있으니 리셋
		shootCircle.GetComponent<ShootCircle>().Reset();
		upgradeExpCount = 0;
		upgradeCriticalCount = 0;
		upgradeManaRegenCount = 0;
		upgradeMaxManaCount = 0;
		upgradeSkillDamageCount = 0;

		if(SpecialAttackGaugeBar)
		{
			SpecialAttackGaugeBar.sliderValue = 1;
			
			UISlicedSprite foregroundSprite = SpecialAttackGaugeBar.foreground.GetComponent<UISlicedSprite>();
			foregroundSprite.color = Color.blue;
		}
		
		
		int mana_regenUpgrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_MANA_REGENERATION);
		// Each mana regeneration upgrade level adds 0.6 mana per second.
		manaGenerationSpeed = originalManaGeneration + mana_regenUpgrade * 0.6f;
		
		int itemUpgrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_ITEM);
	
		magnetTargetTime = originalMagnetTime + itemUpgrade * 1;
		
		
		
		int maxManaUpgrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_MAX_MANA);
		maxMana = originalMaxMana  + 12 * maxManaUpgrade;
		
		curMana = maxMana;
		
		curSpecialSkillDamage = specialSkillDamageRate + DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_SPECIAL_DAMAGE_UP) * 1;
		
		SpecialAttackScale = new Vector3(SpecialAttackScaleRate, SpecialAttackScaleRate, SpecialAttackScaleRate);
		
	}
	
	
	/// <summary>
	/// Only index 0 swaps textures, and any other index leaves the skin unchanged. For the
	/// magician, Rupper_arm is replaced a second time and ends with entry 7.
	/// </summary>
	public void SetSkin(int index)
	{
		switch (index) {
				
		case 0 :
			playerGameObject.ReplaceBoneTexture("Lupper_arm", textureSearchReplaceList[1]);
			playerGameObject.ReplaceBoneTexture("Rupper_arm", textureSearchReplaceList[1]);
			playerGameObject.ReplaceBoneTexture("body", textureSearchReplaceList[4]);
			playerGameObject.ReplaceBoneTexture("lower_body", textureSearchReplaceList[5]);
			playerGameObject.ReplaceBoneTexture("Lkata", textureSearchReplaceList[2]);
			playerGameObject.ReplaceBoneTexture("Rkata", textureSearchReplaceList[3]);

			playerGameObject.ReplaceBoneTexture("head", textureSearchReplaceList[0]);

			if(characterIndex == CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT)
			{
				playerGameObject.ReplaceBoneTexture("shield", textureSearchReplaceList[6]);
				playerGameObject.ReplaceBoneTexture("sword", textureSearchReplaceList[7]);
			}
			if(characterIndex == CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER)
			{
				playerGameObject.ReplaceBoneTexture("bow", textureSearchReplaceList[6]);
				playerGameObject.ReplaceBoneTexture("Rbow", textureSearchReplaceList[7]);
			}
			if(characterIndex == CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN)
			{
				playerGameObject.ReplaceBoneTexture("Rupper_arm", textureSearchReplaceList[7]);
				playerGameObject.ReplaceBoneTexture("sword", textureSearchReplaceList[6]);
			}
			break;
		}
	}
	
	public int GetDamagePowerMin()
	{
		// These stat getters all read live values from the ShootCircle component.
		return shootCircle.GetComponent<ShootCircle>().damageMin;
	}
	
	public int GetDamagePowerMax()
	{
		return shootCircle.GetComponent<ShootCircle>().damageMax;
	}
	
	public int GetDamagePower()
	{
	    return shootCircle.GetComponent<ShootCircle>().GetDamagePower();
	}
	
	public float GetIncreaseDamageRate()
	{
		return shootCircle.GetComponent<ShootCircle>().GetIncreaseDamageRate();
	}
	public float GetCriticalRate() 
	{
		return shootCircle.GetComponent<ShootCircle>().GetCriticalRate();
	}
	/// <summary>
	/// Besides raising the rate, it counts critical upgrades, and Reset sets the count back to
	/// zero.
	/// </summary>
	public void AddCriticalRate(float rate) 
	{
		shootCircle.GetComponent<ShootCircle>().AddCriticalRate(rate);
		
		upgradeCriticalCount ++;
	}
	/// <summary>
	/// In-run upgrade counters. AddMaxMana and AddManaRFecoverySpeed use theirs to shrink later
	/// gains, and Reset clears them all.
	/// </summary>
	private int upgradeExpCount;
	private int upgradeMaxManaCount;
	private int upgradeManaRegenCount;
	private int upgradeSkillDamageCount;
	private int upgradeCriticalCount;

	
	public float GetMaxMana() {return maxMana;}
	/// <summary>
	/// Gains shrink with repeats. With a mana of 10, the first four add 10 each, the 5th to 9th add
	/// 5, and the 10th onward add 2.5, because both halvings apply.
	/// </summary>
	public void AddMaxMana(float mana) 
	{
		upgradeMaxManaCount ++;
		if(upgradeMaxManaCount >= 5)
		{
			mana = mana * 0.5f;
		}
		if(upgradeMaxManaCount >= 10)
		{
			mana = mana * 0.5f;
		}
		
		maxMana +=mana;
	}
	
	public float GetManaRecoverySpeed() {return manaGenerationSpeed;}
	/// <summary>
	/// Same curve as AddMaxMana, based on the regeneration counter.
	/// </summary>
	public void AddManaRFecoverySpeed(float speed) 
	{
		upgradeManaRegenCount ++;
		if(upgradeManaRegenCount >= 5)
		{
			speed = speed * 0.5f;
		}
		if(upgradeManaRegenCount >= 10)
		{
			speed = speed * 0.5f;
		}
	
		
		manaGenerationSpeed +=speed;
	}
	
	
	/// <summary>
	/// Base values must be stored before any Reset changes the public fields. This also registers
	/// the player with GameManager and caches the transform.
	/// </summary>
	void Awake()
	{
		originalManaGeneration = manaGenerationSpeed;
		originalMagnetTime = magnetTargetTime;
		originalMaxMana = maxMana;
		originalSpecialLifeTime	= SpecialLifeTime;
		
		GameManager.Instance.SetPlayer(this);

		preCalSkillCheckValue = Screen.height * 0.025f;
		
		myTransform = transform;
	}
	
	public bool IsMagnet() {return bMagnet;}
	/// <summary>
	/// Duration chosen by the caller, used for the boost item. The overload below uses
	/// originalMagnetTime plus one second per item upgrade level, so 10 seconds with upgrade 2
	/// becomes 12.
	/// </summary>
	public void SetMagnet(float targetTime) 
	{
		bMagnet = true;
		magnetCurTime = 0f;
		magnetTargetTime = targetTime;
		magnetEffect.Play();
	}
	public void SetMagnet() 
	{
		bMagnet = true;
		magnetCurTime = 0f;
		
		int itemUpgrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_ITEM);
		magnetTargetTime = originalMagnetTime + itemUpgrade * 1;
		
		magnetEffect.Play();
	}
	
	
	/// <summary>
	/// Makes the player ignore all damage (OnDamaged returns early), refills mana and enables the
	/// star collision box. Calling it again restarts the 7-second timer.
	/// </summary>
	public void StarMode()
	{
		bStar = true;
		
		starCurTime = 0;
		
		
		starEffect.Play();
		curMana = maxMana;
		
		starCollisionBox.SetActiveRecursively(true);
		
		
		for(int childIndex = 0; childIndex < starEffect.transform.childCount; childIndex ++)
		starEffect.transform.GetChild(childIndex).particleSystem.Play();
	}
	
	
	public void MoveSpeedUp(float speed)
	{
		// Same formula as the scroll-based walk speed but with a 0.25 factor: speed 40 gives 15
		// fps.
		playerGameObject["Walk"].fps = speed * 0.25f + 5;
	}
	

	// Use this for initialization
	void Start()
	{
		// Collider triggers on the bone animation go to OnDamaged, and animation user triggers go
		// to TriggerEvent.
		playerGameObject.RegisterColliderTriggerDelegate(OnDamaged);		
		
		playerGameObject["Walk"].fps = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * 0.5f + 5;
		
		playerGameObject.RegisterUserTriggerDelegate(TriggerEvent);
		
		

		// Bottom and top screen edges in world space, widened by 10 units. Update then moves them
		// with the scroll.
		Vector3 screenEdge = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(new Vector3(0, 0, 0));
		screenMinHeightY = screenEdge.y - 10;  // 단말기별로 차이점을 주기위해 약간 보정

		screenEdge = GameManager.Instance.GetMainCamera().ScreenToWorldPoint
			(new Vector3(0, Screen.height, 0));
		screenMaxHeightY = screenEdge.y + 10;  // 단말기별로 차이점을 주기위해 약간 보정
		
		
		
		
		// The ShootCircle is a separate object that only gets a parent reference, so Release must
		// destroy it explicitly. VirtualDestroy then hides everything until VirtualCreate.
		shootCircle = Instantiate(shootCirclePrefab) as GameObject;
		shootCircle.GetComponent<ShootCircle>().parent = gameObject;
		
		VirtualDestroy();
	}
	
	public void Release()
	{
		Destroy(shootCircle);
	}
	
	/// <summary>
	/// The Attack animation's user trigger crossfades back to Walk, which ends the attack lock in
	/// SetMoveMotion.
	/// </summary>
	void TriggerEvent(UserTriggerEvent triggerEvent)
	{
		if(triggerEvent.animationName == "Attack")
		{
			// 발사 정지 
			playerGameObject.CrossFade("Walk");
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// World distance the camera scrolls this frame. The bounds and the player both move by it,
		// so the player keeps its place on screen.
		float changeValue = GameManager.Instance.GetMainCameraObject().GetscrollSpeed() * Time.deltaTime;
		
		screenMinHeightY += changeValue;
		screenMaxHeightY += changeValue;
		
		// A dead player sinks at 150 units per second and gets no scroll movement, while the
		// bounds keep rising. It is hidden once it is below the minimum, and everything else in
		// Update is skipped.
		if(healthPoint <= 0)
		{
			float movedValue = -150f * Time.deltaTime;
			playerGameObject.transform.position += new Vector3(0, movedValue, 0);
			
			if(playerGameObject.transform.position.y < screenMinHeightY)
			{
				VirtualDestroy();
			}
			
			return;
		}
		
		
		// Movement is frozen while locked, paused or at timeScale 0. At timeScale 0 the threshold
		// is 0 and deltaTime adds 0, so the lock is never released while time is stopped.
		if(bStopControl || bPausePlayerState || Time.timeScale == 0f)
		{
			stopControlCurTime += Time.deltaTime;
			
			if(stopControlTargetTime * Time.timeScale < stopControlCurTime)
			{
				bStopControl = false;
				stopControlCurTime = 0f;
			}
			if(Input.touchCount > 0)
				oldTouchPosition = Input.GetTouch(0).position;  //터치 가능한 것으로 판단하여 계속 position저장해둠
		}
		else
		{
			ControlProcess ();
		}
		
		
		// Magnet and star timers only run when the player is not paused, so a pause doesn't use up
		// their duration. The else branches stop any effect still playing after its flag has been
		// cleared.
		if(!bPausePlayerState)
		{

			if(bMagnet)
			{
				magnetCurTime += Time.deltaTime;
				
				if(magnetCurTime > magnetTargetTime)
				{
					magnetCurTime = 0f;
					bMagnet = false;
					
	
					
					magnetEffect.Stop();
				}
			}
			else  
			{
				if(magnetEffect.IsAlive())
				{
					magnetEffect.Stop();
				}
			}
			// 스타이펙트 끝
			
			if(bStar)
			{
				starCurTime += Time.deltaTime;
				
				// The visual effect ends at 6 seconds, one second before the star collision box
				// turns off at starTargetTime.
				if(starCurTime > 6)
				{
					starEffect.Stop();
					
					for(int childIndex = 0; childIndex < starEffect.transform.childCount; childIndex ++)
					starEffect.transform.GetChild(childIndex).particleSystem.Stop();
				}
				if(starCurTime > starTargetTime)
				{
					starCollisionBox.SetActiveRecursively(false);
					starCurTime = 0f;
					bStar = false;
				}
			}
			else
			{
				if(starEffect.IsAlive())
				{
					starEffect.Stop();
					starCollisionBox.SetActiveRecursively(false);
					
					for(int childIndex = 0; childIndex < starEffect.transform.childCount; childIndex ++)
					starEffect.transform.GetChild(childIndex).particleSystem.Stop();
				}
			}
		}
		
		
		if(bUndie)
		{
			UndieCurTime += Time.deltaTime;
			if(UndieCurTime > UndieTargetTime)
			{
				UndieCurTime = 0f;
				bUndie = false;
				
				playerGameObject.SetMeshColor(Color.white);
				
			}
		}
		
		
		
		// At 10 mana per second, an empty gauge reaches the 55 needed to cast after 5.5 seconds.
		curMana += Time.deltaTime * manaGenerationSpeed;
		
		
		
		// A full gauge turns cyan, mana above the cast cost shows blue, and anything lower shows
		// red.
		if(curMana > maxMana)
		{
			curMana = maxMana;
			
			specialSlicedSprite.color = new Color(0.33f, 1f, 1f, 1f);
		}
		else if(curMana > skillManaCost)
		{
			specialSlicedSprite.color = Color.blue;
		}
		else
		{
			specialSlicedSprite.color = Color.red;
		}
		
		SpecialAttackGaugeBar.sliderValue = curMana/maxMana;
		
		playerGameObject.transform.position += new Vector3(0,changeValue,0);
	}
	
	/// <summary>
	/// Only mana is refilled; health, timers and the gauge colour are left as they are.
	/// </summary>
	public void RecoveryMana() // 캐릭터를 지우지 않고 다시 레벨시작 선택시 쓰는 리셋
	{
		curMana = maxMana;
	}
	

		
	/// <summary>
	/// Arrow keys move the player at 100 units per second, Fire1 casts when mana allows, and the
	/// mouse X then sets the final position directly. The clamping and walk direction follow the
	/// same rules as the touch path.
	/// </summary>
	private void DevelopControlProcess ()
	{
		if (Input.GetKey (KeyCode.RightArrow)) {
			SetMoveMotion("RWalk");
			playerGameObject.mLocalTransform.position = playerGameObject.mLocalTransform.position + new Vector3(100f * Time.deltaTime, 0f, 0f);
		} else if (Input.GetKey (KeyCode.LeftArrow)) {
			SetMoveMotion("LWalk");
			playerGameObject.mLocalTransform.position = playerGameObject.mLocalTransform.position - new Vector3(100f * Time.deltaTime, 0f, 0f);
		} else {
			if (GameManager.Instance.GetMainCameraObject ().GetCameraScroll ()) {
				SetMoveMotion ("Walk");
			} else {
				SetMoveMotion ("Idle");	
			}
		}

		if (myTransform.position.x > GameManager.Instance.maxScreenX) {
			Vector3 delta = transform.position;
			delta.x = GameManager.Instance.maxScreenX;
			
			myTransform.position = delta;
		}
		if (myTransform.position.x < GameManager.Instance.minScreenX) {
			Vector3 delta = myTransform.position;
			delta.x = GameManager.Instance.minScreenX;
			
			myTransform.position = delta;
		}
		
		if (Input.GetButtonDown ("Fire1")) {
			if (curMana >= skillManaCost) {
				SpecialAttack ();
			}
		}
		
		Vector3 ScreenPoint = new Vector3 (Input.mousePosition.x, Screen.height * 0.225f, 0);
		ScreenPoint = (GameManager.Instance.GetMainCamera ()).ScreenToWorldPoint (ScreenPoint);
		
		ScreenPoint.z = 0.0f;
		
		if (this.transform.position.x > ScreenPoint.x) {
			SetMoveMotion("LWalk");
		} else if (this.transform.position.x == ScreenPoint.x) {
			SetMoveMotion("Walk");
		} else {
			SetMoveMotion("RWalk");
		}
		
		if (ScreenPoint.x > GameManager.Instance.maxScreenX) {
			ScreenPoint.x = GameManager.Instance.maxScreenX;
		} else if (ScreenPoint.x < GameManager.Instance.minScreenX) {
			ScreenPoint.x = GameManager.Instance.minScreenX;
		}
		this.transform.position = ScreenPoint;
	}

	/// <summary>
	/// Does nothing while Attack is playing, so a movement animation can't cut off the attack;
	/// TriggerEvent returns to Walk afterwards.
	/// </summary>
	void SetMoveMotion(string name)
	{
		if(playerGameObject.IsPlaying("Attack"))
			return;

		playerGameObject.CrossFade(name); 
	}
	
	/// <summary>
	/// Only the first touch is used. Began sets the anchor and Moved measures the distance from it.
	/// An upward drag past preCalSkillCheckValue whose movement this frame is within 30° of
	/// straight up counts as a skill swipe. Any other movement is horizontal, and the position is
	/// clamped to the screen X limits only while a touch exists.
	/// </summary>
	void ControlProcess()
	{
		// 이동
		if(Input.touchCount > 0)
		{
			
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				oldTouchPosition = Input.GetTouch(0).position;
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				float deltaY = Input.GetTouch(0).position.y  - oldTouchPosition.y;

				float deltaX = Input.GetTouch(0).position.x - oldTouchPosition.x;
				
				bool bSkillUsed = false;
				
				if(deltaY > preCalSkillCheckValue)
				{
					if(Vector3.Angle(Vector3.up, Input.GetTouch(0).deltaPosition) < 30)
					{
					
						// Even when there is too little mana to cast, a skill swipe still locks
						// control and blocks movement. The anchor stays where it was, and the
						// locked branch in Update refreshes it.
						if(curMana >= skillManaCost)
						{
							SpecialAttack();
						}
						
						bStopControl = true;
						bSkillUsed = true; // 스킬 공격 했으면 더이상 이동 불가  
					}  
				}
				
				if(!bSkillUsed)
				{
					// Moves by the drag since the last anchor and then re-anchors. On a 640-wide
					// screen with controlSpeed 0.6, a 10-pixel drag moves 6 units.
					myTransform.Translate(new Vector3(deltaX * controlSpeed, 0, 0));
					oldTouchPosition = Input.GetTouch(0).position;  //  0 (터치 있음) 일때만 
					
					if(Input.GetTouch(0).deltaPosition.x > 0)
					{
						SetMoveMotion("RWalk"); 
					}
					else
					{
						SetMoveMotion("LWalk");
					}
				}
			}
			else
			{
				// A touch that is not moving plays Walk while the camera scrolls and Idle
				// otherwise.
				if(GameManager.Instance.GetMainCameraObject().GetCameraScroll())
				{
					SetMoveMotion("Walk"); 
				}
				else
				{
					SetMoveMotion("Idle"); 
				}
			}
			
			if(myTransform.position.x > GameManager.Instance.maxScreenX)
			{
				Vector3 delta = myTransform.position;
				delta.x = GameManager.Instance.maxScreenX;
				
				myTransform.position = delta;
			}
			if(myTransform.position.x < GameManager.Instance.minScreenX)
			{
				Vector3 delta = myTransform.position;
				delta.x = GameManager.Instance.minScreenX;
				
				myTransform.position = delta;
			}
		}
	}
	
	/// <summary>
	/// The checks run in order: star mode, tags on the collider itself, tags on its root, monster
	/// colliders below the player, then pickup root tags. Only what passes all of them can cause
	/// damage.
	/// </summary>
	void OnDamaged(ColliderTriggerEvent triggerEvent)
	{
		if(bStar) // 별 모드면 무시
			return;
		
		
		if(triggerEvent.otherCollider.tag == ITEM_COLLISION_BOX || 
			triggerEvent.otherCollider.tag == SPECIAL_MISSILE)
		{
			return;
		}
		
		if(IgnoreObjectCollision(triggerEvent.otherCollider.transform.root.tag))
		{
			return;
		}
		
		// Monster colliders lower than the player are ignored, so only contact at or above the
		// player's height counts.
		if(IgnoreObjectCollision(triggerEvent.otherCollider.gameObject))
		{
			return;
		}
		
		if(GetItem(triggerEvent.otherCollider.transform.root.tag))
		{
			return;
		}
		
		
		// During invulnerability, hits are ignored completely. A hit that counts plays the hit
		// effect and also locks control for a moment.
		if(!bUndie)
		{
			// 데미지효과 
			
			GameManager.Instance.GetEffectManager().PlayEffect(EffectManager.EFFECT_TYPE.HIT_PLAYER, triggerEvent.otherColliderClosestPointToBone);
			
			Damaged (triggerEvent.otherCollider.transform.root.tag);
			
			
			bStopControl = true;
		}
	}
	
	/// <summary>
	/// Touching objects whose root tag is one of these never causes damage.
	/// </summary>
	private bool GetItem(string tag) // 현재 아이템만 반응하지 않도록 수정
	{
		
		if(tag == "Coin")
			return true;
		if(tag == "ExpItem")
			return true;
		if(tag == "PowerUpItem")
			return true;
		
		
		return false;
	}
	
	/// <summary>
	/// Ignores hits once health is zero. Invulnerability is set even on the killing hit. Death
	/// plays the death sound, ends the game, pauses shooting, halves walk speed and stops the
	/// magnet. A hit that doesn't kill slows time and makes the mesh half transparent until Update
	/// restores it.
	/// </summary>
	private void Damaged (string tag) // 몬스터의 범위를 몬스터에 붙여서 맞았다고 판정하는듯...
	{
		// 디스트로이 되었으면 무시
		if(healthPoint <= 0)
		{
			return;
		}

		healthPoint--;
		HpUI.DecreaseHp();
		
		bUndie = true;
		
		if(healthPoint <= 0)
		{
			GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioDeath);
			
			GameManager.Instance.GameOver();
			
			shootCircle.GetComponent<ShootCircle>().Pause();
			
			playerGameObject["Walk"].fps = playerGameObject["Walk"].fps * 0.5f;
			
			
			bMagnet = false;
			
			
			
			GameManager.Instance.SlowMode(0.05f, 0.25f);
		}
		else
		{
			GameManager.Instance.SlowMode(0.2f, 0.5f);
			
			GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioDamaged);

			Color colorTemp = Color.white;
			colorTemp.a = 0.5f;
			playerGameObject.SetMeshColor (colorTemp);  //  반투명 -0.5f
		}
	}
	
	/// <summary>
	/// Callers check mana first, and this only checks that no attack is already playing. Mana is
	/// taken after the class attack runs, so the attack methods still see curMana == maxMana when
	/// deciding on the full-charge version. A character index that matches no case fires nothing
	/// but still spends mana.
	/// </summary>
	private void SpecialAttack()
	{
		if(playerGameObject.IsPlaying("Attack"))
			return;
		
		playerGameObject.Play("Attack");

		Vector3 emitPos =   transform.FindChild("headUpPos").transform.position; //  References를 판정하여 transform.FindChild로 head를 찾음
		
		
		switch(characterIndex)
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT : 
			KnightAttack();
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER :
			ArcherAttack();
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN :
			MagicianAttack();
			break;
		}
		
		curMana -= skillManaCost;
		
		SpecialAttackGaugeBar.sliderValue = curMana / maxMana;
		
		
		GameManager.Instance.GetStatisticsManager().AddSkillCount();
		
		GameManager.Instance.GetSoundManager().audioSource.PlayOneShot(audioAttackVoice);
	}
	
	
	void KnightAttack()
	{
		Vector3 emitPos =   transform.FindChild("headUpPos").transform.position;
		emitPos.z += 0.1f;
		
		GameObject specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_SWORD_BRUSH,emitPos);
		
		specialMissile.transform.position = emitPos;
		// Special damage is ShootCircle power × curSpecialSkillDamage: power 10 and multiplier 3
		// give 30. At full mana the scale is 1.3× and damage 1.5×, which gives 45.
		specialMissile.transform.localScale = SpecialAttackScale;
				
		// The blood sword skin tints the missile red, and every other skin sets it to white.
		switch((CharacterManager.CHARACTER_SKIN)DataManager.Instance.GetCurrentCharacter())
		{
			case CharacterManager.CHARACTER_SKIN.SKIN_KNIGHT_1 : // 블러드 소드 적용부분
			{
				specialMissile.GetComponent<MyMissile>().boneAnimation.SetMeshColor(new Color(0.8f, 0, 0, 1f));
			}
				break;
			default :
				specialMissile.GetComponent<MyMissile>().boneAnimation.SetMeshColor(new Color(1f, 1f, 1f, 1f));
				break;
		}
		
		MyMissile getPlayerMissile = specialMissile.GetComponent<MyMissile>();
		getPlayerMissile.damagePoint = (int)(shootCircle.GetComponent<ShootCircle>().GetDamagePower() * curSpecialSkillDamage);
		
		// 스페셜 full res효과
		if(curMana == maxMana)
		{
			specialMissile.transform.localScale = SpecialAttackScale * 1.3f;
			getPlayerMissile.speed = getPlayerMissile.speed + GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
			getPlayerMissile.damagePoint = (int)(shootCircle.GetComponent<ShootCircle>().GetDamagePower() * curSpecialSkillDamage * 1.5f);
		}
		else
		{
			// The missile speed always gets the current scroll speed added, so it moves relative
			// to the scrolling screen.
			getPlayerMissile.speed = getPlayerMissile.speed + GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
		}
	}
	
	void MagicianAttack()
	{
		Vector3 emitPos =   transform.FindChild("headUpPos").transform.position;
		emitPos.z -= 0.01f;
		
		//  완전 충전 시 대형 효과로 바꿔줌
		GameObject specialMissile;
		// The missile type depends on two things: the SKIN_MAGICIAN_1 skin picks the blue
		// fireballs, and full mana picks the big variant.
		if(DataManager.Instance.GetCurrentCharacter() == (int)CharacterManager.CHARACTER_SKIN.SKIN_MAGICIAN_1) {
			if(curMana == maxMana)
			{
				specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_FIREBALL_BIG_BLUE,emitPos);
			}
			else
			{
				specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_FIREBALL_BLUE,emitPos);
			}
		}
		else
		{
			if(curMana == maxMana)
			{
				specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_FIREBALL_BIG,emitPos);
			}
			else
			{
				specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_FIREBALL,emitPos);
			}
		}
		
		specialMissile.transform.position = emitPos;
		
		
		MyMissile getPlayerMissile = specialMissile.GetComponent<MyMissile>();
		getPlayerMissile.damagePoint = (int)(shootCircle.GetComponent<ShootCircle>().GetDamagePower() * curSpecialSkillDamage); // 데미지 배율
		
		// 스페셜 full res효과
		if(curMana == maxMana)
		{
			
			getPlayerMissile.speed = getPlayerMissile.speed + GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
			
			getPlayerMissile.damagePoint = (int)(shootCircle.GetComponent<ShootCircle>().GetDamagePower() * curSpecialSkillDamage);
		}
		else
		{
			
			getPlayerMissile.speed = getPlayerMissile.speed + GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
		}
	}
	
	void ArcherAttack()
	{
		Vector3 emitPos =   transform.FindChild("headUpPos").transform.position;
		
		// Fires three arrows, each placed 0.1 further in z. Arrow 0 gets RIGHT_SMOOTH, arrow 1
		// gets DEFAULT, and arrow 2 keeps whatever trajectoryType the missile already has.
		for(int i=0; i<3; i++)
		{
			emitPos.z += 0.1f;
			GameObject specialMissile;
			if(DataManager.Instance.GetCurrentCharacter() == (int)CharacterManager.CHARACTER_SKIN.SKIN_ARCHER_1) {
				specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_ARROW,emitPos);
			}
			else
			{
				specialMissile = GameManager.Instance.GetMissileManager().PickupMySpecialMissile(MissileManager.MY_MISSILE_TYPE.PLAYER_ARROW_BLUE,emitPos);
				
			}

			specialMissile.transform.position = emitPos;
			specialMissile.transform.localScale = SpecialAttackScale;
					
			MyMissile getPlayerMissile = specialMissile.GetComponent<MyMissile>();
			// Each arrow does 0.8× the special damage: power 10 with multiplier 3 gives 24. At
			// full mana it is 1.25 × 0.8 = 1.0×, which gives 30, and the int cast drops fractions.
			getPlayerMissile.damagePoint = (int)(shootCircle.GetComponent<ShootCircle>().GetDamagePower() * curSpecialSkillDamage * 0.8f);
			
			if(i ==0)
			{
				getPlayerMissile.trajectoryType = MyMissile.Trajectory.RIGHT_SMOOTH;
			}
			if(i ==1)
			{
				getPlayerMissile.trajectoryType = MyMissile.Trajectory.DEFAULT;
			}

			if(curMana == maxMana)
			{
				specialMissile.transform.localScale = SpecialAttackScale * 1.3f;
				getPlayerMissile.speed = getPlayerMissile.speed + GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
				getPlayerMissile.damagePoint = (int)(shootCircle.GetComponent<ShootCircle>().GetDamagePower() * curSpecialSkillDamage * 1.25f * 0.8f);
			}
			else
			{
				getPlayerMissile.speed = getPlayerMissile.speed + GameManager.Instance.GetMainCameraObject().GetscrollSpeed();
			}
		}
	}
	
	
	
	private bool IgnoreObjectCollision(string tag)
	{
		// Root tags of friendly missiles and item collision boxes never cause damage.
		if(tag == "MyMissile" || tag == SPECIAL_MISSILE || tag == ITEM_COLLISION_BOX)
		{
			return true;
		}
		
		return false;
	}
	
	
	private bool IgnoreObjectCollision(GameObject ob)
	{
		// Only objects whose root is tagged Monster can be ignored here, and only when they are
		// below the player's y.
		if(ob.transform.root.tag != "Monster")
		{
			return false;
		}
		
		if(ob.transform.position.y < transform.position.y)
		{
			return true;
		}
			
		
		
		return false;
	}
	
	private const string ITEM_COLLISION_BOX = "ItemCollisionBox";
	private const string SPECIAL_MISSILE = "SpecialMissile";
	
	public void LevelUp()
	{
		shootCircle.GetComponent<ShootCircle>().BaseLevelUp();
		
		// Grows by 2.5% each time, compounding: four level-ups give about 1.104×. Reset sets it
		// back to SpecialAttackScaleRate.
		SpecialAttackScale += SpecialAttackScale * 0.025f;
		
		Vector3 emitPos =   transform.FindChild("headUpPos").transform.position;
		emitPos.z -= 0.1f;
		
		emitPos.x = Screen.width * 0.5f;
		emitPos.y = Screen.height * 0.7f;
		emitPos.z = 0;
		emitPos = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(emitPos);

		emitPos.z = -0.1f;
		
		// The level-up effect is attached to the headUpPos child, so it follows the player.
		GameManager.Instance.GetEffectManager().LevelUpEffect(transform.FindChild("headUpPos").gameObject);
	}
	
	public void PowerUp()
	{
		shootCircle.GetComponent<ShootCircle>().PowerUp();
	}
	
	public void ShootMissileLevelUp()
	{
		shootCircle.GetComponent<ShootCircle>().LevelUpMissile();
	}
	
	public void IncreaseDamageRate(float damageRate)
	{
		shootCircle.GetComponent<ShootCircle>().IncreaseDamageRate(damageRate);
	}
	
	/// <summary>
	/// Timed version of PowerUp, used by the double-shot boost in VirtualCreate with 20 seconds.
	/// </summary>
	public void PowerUp(float time)
	{
		shootCircle.GetComponent<ShootCircle>().PowerUp(time);
		
	}
}
