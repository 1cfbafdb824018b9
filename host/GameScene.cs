/*
 * Builds the game side of the scene in code. It makes one GameObject per manager, fills each
 * manager's prefab fields with objects set up by the helper methods below, adds a main camera that
 * draws only layer 0, and builds a game UI tree on layer 9 with the HUD, pause, result and shop
 * panels. Build runs top to bottom, and later steps read what earlier ones set: the music clip
 * comes from a field Sounds has just filled, the fourth stage reuses the first three stage arrays,
 * and the combo and level labels go to managers made before them. The helpers return what they set
 * up, so calls chain.
 */
using AnimationOrTween;
using SmoothMoves;
using UnityEngine;
using static SceneKit;
using Element = MyMissile.MAGIC_ELEMENT;
using EnemyShot = MissileManager.ENEMY_MISSILE_TYPE;
using MonsterIndex = MonsterBase.MonsterIndex;
using MonsterType = MonsterBase.MonsterType;
using MyShot = MissileManager.MY_MISSILE_TYPE;
using Trajectory = MyMissile.Trajectory;

/// <summary>The game scene "shootingRpg" but for the lobby: managers, main camera, game UI and the prefabs their fields hold.</summary>
public static class GameScene
{
	/// <summary>
	/// Each camera's culling mask is 1 &lt;&lt; its layer: the main camera gets 1 and draws layer 0
	/// only, and the UI camera gets 512 and draws layer 9 only.
	/// </summary>
	const int GameLayer = 0, GameUILayer = 9;

	public static void Build()
	{
		// Managers
		new GameObject("GameManager", typeof(GameManager));
		new GameObject("Data Manager", typeof(DataManager));
		new GameObject("StatisticsManager", typeof(StatisticsManager));
		new GameObject("StoreKit", typeof(StoreKit));
		new GameObject("RateMeObject", typeof(RateMeObject));

		// Sounds assigns every public AudioClip field of the SoundManager by its field name, so
		// lobby_music is already set when the music source reads it below. The two AddComponent
		// calls give two separate AudioSource components, so the looping music does not share
		// audioSource.
		GameObject sound = Obj("SoundManager", null);
		SoundManager soundManager = Sounds(sound.AddComponent<SoundManager>());
		soundManager.audioSource = sound.AddComponent<AudioSource>();
		soundManager.musicSource = sound.AddComponent<AudioSource>();
		soundManager.musicSource.clip = soundManager.lobby_music;
		soundManager.musicSource.loop = true;

		// There is one hero prefab per character index, and Hero also stores that index on the
		// Player it adds.
		CharacterManager characters = Obj("CharacterManager", null, typeof(CharacterManager)).GetComponent<CharacterManager>();
		characters.knightPrefabs = Hero("Knight", CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT);
		characters.magicianPrefabs = Hero("Magician", CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN);
		characters.archerPrefabs = Hero("Archer", CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER);

		MonsterSpawnManager spawner = Obj("MonsterSpawnManager", null, typeof(MonsterSpawnManager)).GetComponent<MonsterSpawnManager>();
		// Stage returns four prefabs in a fixed slot order: air, runner, center and archer. Its
		// last argument is the missile the air monster fires.
		spawner.firstStageMonster = Stage(MonsterIndex.ANGRY_BIRD, MonsterIndex.ZOMBI, MonsterIndex.SKELETON_CHANG, MonsterIndex.SKELETON_ARCHER, EnemyShot.BIRD_MISSILE);
		spawner.secondStageMonster = Stage(MonsterIndex.GARGOYLE, MonsterIndex.SKELETON, MonsterIndex.GOBLIN, MonsterIndex.ELF, EnemyShot.GAGOYLE_MISSILE);
		spawner.thirdStageMonster = Stage(MonsterIndex.MINI_DRAGON, MonsterIndex.LEVEL_SKELETON, MonsterIndex.LEVEL_SKELETON_CHANG, MonsterIndex.LEVEL_SKELETON_ARCHER, EnemyShot.MINI_DRAGON_MISSILE);
		// This line reads the three arrays above, so it must come after them. It keeps the slot
		// order: slot 0 comes from stage three (MINI_DRAGON), slot 1 from stage one (ZOMBI), and
		// slots 2 and 3 from stage two (GOBLIN, ELF). The entries are the same prefab objects, not
		// new ones.
		spawner.fourthStageMonster = new[] { spawner.thirdStageMonster[0], spawner.firstStageMonster[1], spawner.secondStageMonster[2], spawner.secondStageMonster[3] };
		spawner.bossMonsterPrefabs = new[] { WolfBoss(), DragonBoss(), Richking() };
		spawner.bossDistanceTable = new[] { 100, 250, 500, 700, 950, 1200, 1500, 1800, 2150, 2500, 2900, 3300, 3750, 4200, 4700, 5200, 5800, 6400 };
		spawner.BossStageLimitMonsterCount = 3;

		MissileManager missiles = Obj("MissileManager", null, typeof(MissileManager)).GetComponent<MissileManager>();
		// DefaultMissiles gives three level prefabs per hero shot, named with the suffixes 0, 1
		// and 2, such as "KnightShot0".
		missiles.myMissilePerfabs = DefaultMissiles("KnightShot");
		missiles.magicianMissilePerfabs = DefaultMissiles("MagicShot");
		missiles.archerMissilePerfabs = DefaultMissiles("ArrowShot");
		// After the type, the arguments are speed, life time, bDestroy, box width, box height,
		// element and trajectory. For example, PLAYER_FIREBALL_BIG moves at 350, has a life time
		// of 2, has bDestroy false and gets a 90 by 90 box.
		missiles.mySpecialMissilePerfabs = new[] {
			Special(MyShot.PLAYER_SWORD_BRUSH, 250f, 1.2f, false, 120, 40, Element.ELEMENT_KNOCKBACK, Trajectory.DEFAULT),
			Special(MyShot.PLAYER_FIREBALL, 400f, 0f, true, 40, 40, Element.ELEMENT_FIRE, Trajectory.DEFAULT),
			Special(MyShot.PLAYER_FIREBALL_BIG, 350f, 2f, false, 90, 90, Element.ELEMENT_FIRE, Trajectory.DEFAULT),
			Special(MyShot.PLAYER_FIREBALL_BLUE, 400f, 0f, true, 40, 40, Element.ELEMENT_FROST, Trajectory.DEFAULT),
			Special(MyShot.PLAYER_FIREBALL_BIG_BLUE, 350f, 2f, false, 90, 90, Element.ELEMENT_FROST, Trajectory.DEFAULT),
			Special(MyShot.PLAYER_ARROW, 500f, 1.5f, false, 16, 40, Element.ELEMENT_NONE, Trajectory.LEFT_SMOOTH),
			Special(MyShot.PLAYER_ARROW_BLUE, 500f, 1.5f, false, 16, 40, Element.ELEMENT_FROST, Trajectory.LEFT_SMOOTH),
		};
		// The array length is the enum's count member, and slot i gets type (EnemyShot)i, so a
		// prefab's index equals its missile type's value. ARROW_MISSILE moves at 200 and the other
		// types at 130; all of them get a 16 by 16 box.
		missiles.enemyMissilePerfabs = new GameObject[(int)EnemyShot.ENEMY_MISSILE_TYPE_COUNT];
		for (int i = 0; i < missiles.enemyMissilePerfabs.Length; i++)
		{
			GameObject shot = Prefab("EnemyMissile" + i, typeof(EnemyMissile));
			shot.tag = "EnemyMissile";
			Box(shot, 16, 16);
			EnemyMissile enemyMissile = shot.GetComponent<EnemyMissile>();
			enemyMissile.missileType = (EnemyShot)i;
			enemyMissile.speed = enemyMissile.missileType == EnemyShot.ARROW_MISSILE ? 200f : 130f;
			missiles.enemyMissilePerfabs[i] = shot;
		}

		MapManager maps = Obj("MapManager", null, typeof(MapManager)).GetComponent<MapManager>();
		// The eight maps come in pairs because i / 2 is integer division. i = 0 and 1 give
		// "Map0_connect" and "Map0_continue", and so on up to "Map3_continue" for i = 7. All of
		// them are 800 high.
		maps.mapList = new GameObject[8];
		for (int i = 0; i < maps.mapList.Length; i++)
		{
			maps.mapList[i] = Prefab("Map" + i / 2 + (i % 2 == 0 ? "_connect" : "_continue"), typeof(BackgroundCheck));
			maps.mapList[i].GetComponent<BackgroundCheck>().mapHeight = 800f;
		}

		DropItemManager drops = Obj("DropItemManager", null, typeof(DropItemManager)).GetComponent<DropItemManager>();
		// The array index is the enum value. The tag follows the type's name: DROP_EXPBOOK gets
		// "ExpItem", any name starting with "DROP_COIN" gets "Coin", and the rest get
		// "PowerUpItem".
		drops.dropPerfabs = new GameObject[8];
		for (int i = 0; i < drops.dropPerfabs.Length; i++)
		{
			DropItemManager.DROP_ITEM_TYPE type = (DropItemManager.DROP_ITEM_TYPE)i;
			GameObject drop = Prefab("Drop_" + type, typeof(DropItem));
			drop.tag = type == DropItemManager.DROP_ITEM_TYPE.DROP_EXPBOOK ? "ExpItem" : type.ToString().StartsWith("DROP_COIN") ? "Coin" : "PowerUpItem";
			Box(drop, 30, 30);
			drop.GetComponent<DropItem>().dropItemType = type;
			drops.dropPerfabs[i] = drop;
		}

		EffectManager effects = Obj("EffectManager", null, typeof(EffectManager)).GetComponent<EffectManager>();
		// The seven effect prefabs are indexed by EFFECT_TYPE value and each lasts 0.5. After
		// that, only THUNDER_BOLT gets a 40 by 120 box, and its object is tagged "EnemyMissile"
		// through Box's result. The two level-up effects reuse the HIT_DEFAULT_MISSILE type with a
		// longer 1.2.
		effects.effectPerfabs = new GameObject[7];
		for (int i = 0; i < effects.effectPerfabs.Length; i++)
			effects.effectPerfabs[i] = Effect((EffectManager.EFFECT_TYPE)i, 0.5f);
		Box(effects.effectPerfabs[(int)EffectManager.EFFECT_TYPE.THUNDER_BOLT], 40, 120).gameObject.tag = "EnemyMissile";
		effects.LevelUpLabelEffectPerfabs = Effect(EffectManager.EFFECT_TYPE.HIT_DEFAULT_MISSILE, 1.2f);
		effects.LevelUpAuraEffectPerfabs = Effect(EffectManager.EFFECT_TYPE.HIT_DEFAULT_MISSILE, 1.2f);

		GameObject coins = Obj("CoinManager", null, typeof(CoinManager));
		// The bonus box is created as a child of the CoinManager object and then stored in that
		// manager's field.
		coins.GetComponent<CoinManager>().bonusBox = Obj("BonusBox", coins);

		// Main camera: one world unit a pixel, scrolling up
		GameObject mainCamera = Obj("Main Camera", null, typeof(Camera));
		mainCamera.transform.position = new Vector3(0f, 0f, -10f);
		mainCamera.GetComponent<Camera>().cullingMask = 1 << GameLayer;
		MainCamera scroll = mainCamera.AddComponent<MainCamera>();
		scroll.scrollSpeed = 50f;
		scroll.MaxMoveSpeed = 100f;

		// Game UI root, far off the field so its buttons never touch it; "Camera" holds the HUD and the panels
		GameObject root = Obj("Game UI Root", null);
		root.layer = GameUILayer;
		root.transform.position = new Vector3(5000f, 0f, 0f);
		root.AddComponent<UIRoot>();
		GameUIRoot gameUIRoot = root.AddComponent<GameUIRoot>();
		GameObject camera = Obj("Camera", root, typeof(Camera));
		camera.GetComponent<Camera>().cullingMask = 1 << GameUILayer;
		// The black screen starts fully transparent (alpha 0). It sits directly under the root
		// rather than under the UI camera, and BlackScreenUI goes on the sprite's own object.
		UISprite black = Sprite(root, "BlackScreen", "black");
		black.color = new Color(0f, 0f, 0f, 0f);
		black.gameObject.AddComponent<BlackScreenUI>();

		GameObject hud = Obj("HUD", camera, typeof(UIPanel));
		// At returns the object it moved, so the label is placed and gets its script in one chain.
		// The top row is at y = 380, with score, distance and crystal at x = -150, 0 and 150.
		At(Label(hud, "Score", "Score 0").gameObject, -150, 380).AddComponent<ScoreUI>();
		At(Label(hud, "Distance", "").gameObject, 0, 380).AddComponent<DistanceLabelUI>();
		At(Label(hud, "Crystal", "0").gameObject, 150, 380).AddComponent<GameCrystalLabel>();
		At(Label(hud, "Desc", "").gameObject, 0, 200).AddComponent<DescUI>();
		// The combo label lives in the HUD but is held by the DropItemManager, so that manager
		// must already exist at this point.
		drops.comboLabel = Label(hud, "Combo", "");
		At(drops.comboLabel.gameObject, 0, 250);

		// The heart prefab is not built under the UI root, so it is put on layer 9 here. It is
		// scaled to 24 by 24 and passed through HeartObject, which gameUIRoot keeps as HP_UI.
		GameObject heart = Prefab("Heart", typeof(UISprite));
		heart.layer = GameUILayer;
		heart.transform.localScale = new Vector3(24f, 24f, 1f);
		heart.GetComponent<UISprite>().spriteName = "heart";
		HeartObject hearts = Obj("Hearts", hud, typeof(HeartObject)).GetComponent<HeartObject>();
		hearts.heart_Prefabs = heart;
		gameUIRoot.HP_UI = hearts;

		GameObject floating = Obj("FloatingUI", hud, typeof(UIPanel));
		UISpawnManager uiSpawner = floating.AddComponent<UISpawnManager>();
		uiSpawner.parentPanel = floating.GetComponent<UIPanel>();
		// These are four pooled prefabs, each given its UI_TYPE through ui_type: a normal and a
		// large gauge bar, each with a slider foreground, and two label-based texts, FlowText and
		// FloatingText.
		uiSpawner.uiPrefabsList = new[] {
			Gauge("HpBar", UISpawnManager.UI_TYPE.UI_HP_BAR),
			Floating<FlowText>("FlowText", UISpawnManager.UI_TYPE.UI_FLOW_TEXT, typeof(UILabel)),
			Floating<FloatingText>("LevelLabel", UISpawnManager.UI_TYPE.UI_LEVEL_LABEL, typeof(UILabel)),
			Gauge("HpBarLarge", UISpawnManager.UI_TYPE.UI_HP_BAR_LARGE),
		};

		// One label serves two owners: its FloatingText goes to gameUIRoot, and the label itself
		// goes to the ExpManager below, so it has to be made first.
		UILabel level = Label(floating, "PlayerLevel", "Lv. 1");
		gameUIRoot.player_level_label = level.gameObject.AddComponent<FloatingText>();
		GameObject expBar = At(Obj("ExpBar", hud, typeof(UISlider)), 0, -200);
		expBar.GetComponent<UISlider>().foreground = Obj("Foreground", expBar, typeof(UISlicedSprite)).transform;
		ExpManager exp = expBar.AddComponent<ExpManager>();
		exp.levelLabel = level;
		// These are twenty ascending experience values, from 100 to 25000.
		exp.expTable = new[] { 100, 250, 450, 700, 1000, 1400, 1900, 2500, 3200, 4000, 5000, 6200, 7600, 9200, 11000, 13000, 15500, 18000, 21000, 25000 };

		// Pause: the button opens the panel, resume closes it; retry and back to main hide it themselves
		GameObject pausePanel = Obj("PausePanel", camera, typeof(PausePanel));
		Clips(pausePanel, 0.3f, "Window - Forward");
		GameObject pause = At(Button(hud, "Pause", typeof(PauseButton)), 210, 340);
		pause.GetComponent<PauseButton>().pausePanel = pausePanel;
		// Opening and closing share one 0.3 clip, "Window - Forward": Pause plays it Forward and
		// Resume plays it Reverse.
		Play(pause, pausePanel, "Window - Forward", Direction.Forward);
		GameObject resume = At(Button(pausePanel, "Resume", typeof(UIButton), typeof(ResumeButton)), 0, 80);
		Play(resume, pausePanel, "Window - Forward", Direction.Reverse);
		// RetryButton is given the UIButton components of Resume and BackToMain, which is why both
		// are built with a UIButton.
		RetryButton retry = At(Button(pausePanel, "Retry", typeof(UIButton), typeof(RetryButton)), 0, 0).GetComponent<RetryButton>();
		retry.resumebutton = resume.GetComponent<UIButton>();
		retry.mainbutton = At(Button(pausePanel, "BackToMain", typeof(UIButton), typeof(BacktoMainButton)), 0, -80).GetComponent<UIButton>();
		// The panel is deactivated only after all its buttons exist under it, so it starts hidden
		// at load.
		pausePanel.SetActive(false);

		// Result panel
		GameObject result = Obj("ResultPanel", camera);
		Clips(result, 0.4f, "Window - Forward");
		ResultPanel resultPanel = result.AddComponent<ResultPanel>();
		resultPanel.distanceLabel = Label(result, "distance", "");
		resultPanel.crystalLabel = Label(result, "crystal", "");
		resultPanel.scoreLabel = Label(result, "score", "");
		resultPanel.multiplyLabel = Label(result, "multiply", "");
		resultPanel.multiplyObject = resultPanel.multiplyLabel.gameObject;
		// The multiply label's object gets its own 0.5 "scaleUpAndDown" clip, separate from the
		// panel's 0.4 window clip.
		Clips(resultPanel.multiplyObject, 0.5f, "scaleUpAndDown");
		GameObject objectives = Obj("objectives", result, typeof(UIDraggablePanel));
		// Rows in the objectives grid are 60 apart. The panel takes its rows from the
		// ObjectiveItem prefab assigned as itemPrefabs.
		Obj("uigrid", objectives, typeof(UIGrid)).GetComponent<UIGrid>().cellHeight = 60f;
		resultPanel.objectivePanel = objectives.AddComponent<ObjectivePanel>();
		resultPanel.objectivePanel.itemPrefabs = ObjectiveItem();
		resultPanel.noneCompleteLabel = Label(result, "noneComplete", "No objective cleared").gameObject;
		resultPanel.increaseScoreSpeed = 1000f;
		// The back button holds the ResultPanel script. The share button's child "Label" is kept
		// by ShareReplay as mylabel.
		Button(result, "back", typeof(ResultMainButton)).GetComponent<ResultMainButton>().parentPanel = resultPanel;
		GameObject share = Button(result, "share", typeof(ShareReplay), typeof(RecordSupportCheck));
		share.GetComponent<ShareReplay>().mylabel = Label(share, "Label", "Share this run").gameObject;

		// Stage-clear shop
		GameObject shop = Obj("MaintenancePanel", camera);
		Clips(shop, 0.4f, "Window - Forward");
		MaintenancePanel maintenance = shop.AddComponent<MaintenancePanel>();
		maintenance.costPowerUp = 150;
		maintenance.costHeart = 200;
		maintenance.magicUp = 60;
		maintenance.remainTimeLabel = Label(shop, "remainTime", "");
		maintenance.crystalCountLabel = Label(shop, "coins", "0");
		// buyButtonArray holds five BuyButtons. The last three are the same components as
		// HeartItem's and the two stones' buyButton, so the array and the single fields reach the
		// same objects.
		maintenance.magicStoneItem = Stone(shop, "stone1");
		maintenance.magicStoneItem2 = Stone(shop, "stone2");
		maintenance.HeartItem = Buy(shop, "heart", BuyButton.INGAME_ITEM.RECOVERY_HP).gameObject;
		maintenance.buyButtonArray = new[] {
			Buy(shop, "powerUp", BuyButton.INGAME_ITEM.MISSILE_1UP),
			Buy(shop, "powerUp2", BuyButton.INGAME_ITEM.MISSILE_2UP),
			maintenance.HeartItem.GetComponent<BuyButton>(),
			maintenance.magicStoneItem.buyButton,
			maintenance.magicStoneItem2.buyButton,
		};
		GameObject status = Obj("status", shop);
		StatusLabelSet statusLabels = status.AddComponent<StatusLabelSet>();
		statusLabels.damageLabel = Label(status, "damage", "");
		statusLabels.criticalLabel = Label(status, "critical", "");
		statusLabels.mpMaxLabel = Label(status, "mpMax", "");
		statusLabels.mpRecoveryLabel = Label(status, "mpRecovery", "");
		statusLabels.expBonusLabel = Label(status, "expBonus", "");
		statusLabels.remainExpLabel = Label(status, "remainExp", "");
		statusLabels.lvLabel = Label(status, "lv", "");
		maintenance.statusLabelSet = statusLabels;
		// The skip button's script gets the shop object itself as parentPanel.
		maintenance.skipButtonObject = Button(shop, "skip", typeof(MaintenanceSkipButton));
		maintenance.skipButtonObject.GetComponent<MaintenanceSkipButton>().parentPanel = shop;
	}

	// Heroes: the Player and its BoneAnimation on one object, which scrolls with the camera
	static GameObject Hero(string name, CharacterManager.CHARACTER_INDEX kind)
	{
		// The hero's body box is 60 by 80. Bones adds four looping clips, and Attack is a 0.5 clip
		// with one trigger at 0.45 on "body".
		GameObject hero = Prefab(name, typeof(BoneAnimation));
		Box(hero, 60, 80);
		BoneAnimation bones = Bones(hero, "Walk", "RWalk", "LWalk", "Idle");
		Clip(bones, "Attack", 0.5f, 0.45f, "body");
		// The item pickup box is 90 by 100, larger than the body box, and is tagged
		// "ItemCollisionBox".
		GameObject items = Obj("ItemCollisionBox", hero);
		items.tag = "ItemCollisionBox";
		Box(items, 90, 100);
		// At returns what it moved, so "level pos" is created under "specialbar_pos" (placed at 0,
		// -55) and then placed at -35, 0 inside it. With unit scales, that is -35, -55 from the
		// hero.
		At(Obj("level pos", At(Obj("specialbar_pos", hero), 0, -55)), -35, 0);
		At(Obj("headUpPos", hero), 0, 50);
		// StarEffect has two looping 6-second particle children. Further down it also gets a
		// particle system of its own, which the Player keeps as starEffect.
		GameObject star = Obj("StarEffect", hero);
		Particles(Obj("sparkle", star), 6f, true);
		Particles(Obj("glow", star), 6f, true);
		GameObject starBox = Obj("StarCollisionBox", hero);
		starBox.tag = "StarCollision";
		Box(starBox, 160, 160);
		// The star box works as a stationary hit: a MyMissile with speed 0, damage 30 and bDestroy
		// false, on a 160 by 160 box.
		MyMissile starHit = starBox.AddComponent<MyMissile>();
		starHit.speed = 0f;
		starHit.damagePoint = 30;
		starHit.bDestroy = false;

		// Sounds fills the Player's AudioClip fields first. The hero starts at 2 of 2 health, and
		// eight empty TextureSearchReplace entries are added.
		Player player = Sounds(hero.AddComponent<Player>());
		player.characterIndex = kind;
		player.playerGameObject = bones;
		player.healthPoint = 2;
		player.startMaxHP = 2;
		player.magnetEffect = Particles(Obj("MagnetEffect", hero), 10f, true);
		player.starEffect = Particles(star, 6f, true);
		player.starCollisionBox = starBox;
		for (int i = 0; i < 8; i++) player.textureSearchReplaceList.Add(new TextureSearchReplace());

		player.shootCirclePrefab = Prefab(name + "ShootCircle", typeof(ShootCircle));
		return hero;
	}

	// Monsters: one of each normal kind a stage; the attack clip's triggers shoot
	static GameObject[] Stage(MonsterIndex air, MonsterIndex runner, MonsterIndex center, MonsterIndex archer, EnemyShot airShot)
	{
		// Only the air monster gets extra settings: its missile type, and a wait of 1.5 to 2.5
		// between targets.
		AirMonster flyer = Normal<AirMonster>(air, MonsterType.AIR_MONSTER, 20f, 0.3f, "body");
		flyer.missileType = airShot;
		flyer.nextTargetMinWaitTime = 1.5f;
		flyer.nextTargetMaxWaitTime = 2.5f;
		// The runner passes no triggers, so its Attack clip has none. The archer's attack has two
		// triggers, at 0.3 on "Bow" and at 0.55 on "head".
		return new[] {
			flyer.gameObject,
			Normal<ZombiMonster>(runner, MonsterType.RUN_TO_PLAYER_MONSTER, 40f).gameObject,
			Normal<AproachMonster>(center, MonsterType.CENTER_ATTACK_MONSTER, 30f, 0.3f, "body").gameObject,
			Normal<ArcherMonster>(archer, MonsterType.ARCHER_MONSTER, 30f, 0.3f, "Bow", 0.55f, "head").gameObject,
		};
	}

	static T Normal<T>(MonsterIndex index, MonsterType type, float speed, params object[] attackTriggers) where T : MonsterBase
	{
		// All normal monsters share a 60 by 60 box, 2 health, 100 kill score, 5 experience and the
		// Walk and Idle loops. Their attack triggers go on to Clip as (time, bone) pairs.
		T monster = Monster<T>(index, type, speed, 60, 60, 2, 100, 5, "Walk", "Idle");
		Clip(monster.monster, "Attack", 0.6f, attackTriggers);
		Clip(monster.monster, "Damaged", 0.2f, 0.15f, "body");
		return monster;
	}

	static T Monster<T>(MonsterIndex index, MonsterType type, float speed, float width, float height, int hp, int score, int exp, params string[] loops) where T : MonsterBase
	{
		GameObject go = Prefab(index.ToString(), typeof(BoneAnimation));
		go.tag = "Monster";
		Box(go, width, height);
		// The level position sits 10 above the top of the box. For example, a 60-high monster gets
		// y = 40 and the 100-high wolf gets y = 60.
		At(Obj("level_pos", go), 0, height * 0.5f + 10f);
		T monster = Sounds(go.AddComponent<T>());
		// The object is created with a BoneAnimation, so Bones adds the loop clips to that
		// component and it becomes monster.
		monster.monster = Bones(go, loops);
		monster.monsterIndex = index;
		monster.monsterType = type;
		monster.moveSpeed = speed;
		monster.healthPoint = hp;
		monster.killScore = score;
		monster.expPoint = exp;
		return monster;
	}

	// Bosses: their patterns run on their clips' triggers ("head" ends a pattern)
	static GameObject WolfBoss()
	{
		// The wolf has speed 200, a 120 by 100 box, 30 health, 1000 score and 40 experience, with
		// three looping clips.
		WolfBoss wolf = Monster<WolfBoss>(MonsterIndex.WOLF, MonsterType.BOSS_MONSTER, 200f, 120, 100, 30, 1000, 40, "Idle", "Walk", "JumpIng");
		Clip(wolf.monster, "Attack", 0.8f, 0.4f, "head");
		Clip(wolf.monster, "JumpStart", 0.5f, 0.4f, "body");
		// JumpEnd has two triggers: "body" at 0.1 and "head" at 0.4, inside its 0.5 length.
		Clip(wolf.monster, "JumpEnd", 0.5f, 0.1f, "body", 0.4f, "head");
		return wolf.gameObject;
	}

	static GameObject DragonBoss()
	{
		DragonBoss dragon = Monster<DragonBoss>(MonsterIndex.DRAGON, MonsterType.BOSS_MONSTER, 15f, 140, 120, 30, 1000, 40, "Idle", "Leap_Attack_Move");
		// The "mouth" child is placed 50 below the dragon's origin and is the bone its attack
		// triggers name.
		At(Obj("mouth", dragon.gameObject), 0, -50);
		Clip(dragon.monster, "Attack", 1f, 0.5f, "mouth", 0.95f, "head");
		// double_Attack lasts 1.4 and fires "mouth" twice, at 0.4 and 0.9, before "head" at 1.35.
		Clip(dragon.monster, "double_Attack", 1.4f, 0.4f, "mouth", 0.9f, "mouth", 1.35f, "head");
		Clip(dragon.monster, "Leap_Attack_Ready", 0.6f, 0.5f, "body");
		Clip(dragon.monster, "Leap_Attack_End", 0.6f, 0.1f, "body", 0.55f, "head");
		dragon.missileType = EnemyShot.DRAGON_MISSILE;
		return dragon.gameObject;
	}

	static GameObject Richking()
	{
		Richking king = Monster<Richking>(MonsterIndex.RICHKING, MonsterType.BOSS_MONSTER, 15f, 100, 130, 30, 1000, 40, "Idle");
		At(Obj("staff", king.gameObject), 30, 40);
		Clip(king.monster, "Attack", 0.8f, 0.4f, "staff");
		Clip(king.monster, "Magic", 1f, 0.5f, "staff");
		// Magic_Long lasts 2 and has six "staff" triggers, 0.3 apart, from 0.3 to 1.8.
		Clip(king.monster, "Magic_Long", 2f, 0.3f, "staff", 0.6f, "staff", 0.9f, "staff", 1.2f, "staff", 1.5f, "staff", 1.8f, "staff");
		king.missileType = EnemyShot.RICHIKING_MISSILE;
		king.warringPrefabs = Prefab("Warning", typeof(SmoothMoves.Sprite), typeof(FlashSprite));
		return king.gameObject;
	}

	// Missiles: the hero's shots by level, and the special attacks
	static GameObject[] DefaultMissiles(string name)
	{
		GameObject[] levels = new GameObject[3];
		for (int i = 0; i < levels.Length; i++)
			levels[i] = Missile(name + i, "MyMissile", MyShot.DEFAULT_PLAYER_MISSILE, 500f + 50f * i, 0f, true, 16 + 4 * i, 32 + 4 * i).gameObject;
		return levels;
	}

	static GameObject Special(MyShot type, float speed, float lifeTime, bool destroy, float width, float height, Element element, Trajectory trajectory)
	{
		// The missile is named after its type and tagged "SpecialMissile". Its child "anim"
		// carries the BoneAnimation held in boneAnimation.
		MyMissile missile = Missile(type.ToString(), "SpecialMissile", type, speed, lifeTime, destroy, width, height);
		missile.boneAnimation = Obj("anim", missile.gameObject, typeof(BoneAnimation)).GetComponent<BoneAnimation>();
		missile.element = element;
		missile.trajectoryType = trajectory;
		return missile.gameObject;
	}

	static MyMissile Missile(string name, string tag, MyShot type, float speed, float lifeTime, bool destroy, float width, float height)
	{
		// Level shots and special shots both come through here; only the tag argument tells them
		// apart.
		GameObject go = Prefab(name, typeof(MyMissile));
		go.tag = tag;
		Box(go, width, height);
		MyMissile missile = go.GetComponent<MyMissile>();
		missile.missileType = type;
		missile.speed = speed;
		missile.lifeTime = lifeTime;
		missile.bDestroy = destroy;
		return missile;
	}

	// Effects: a particle system with a child system, as MoonParticleEffect plays and clears both
	static GameObject Effect(EffectManager.EFFECT_TYPE type, float duration)
	{
		GameObject go = Prefab("Effect_" + type, typeof(MoonParticleEffect));
		go.GetComponent<MoonParticleEffect>().effectType = type;
		Particles(go, duration, false);
		// The child system runs 0.8 of the parent's duration, for example 0.4 for 0.5 or 0.96 for
		// 1.2. Neither system loops.
		Particles(Obj("sub", go), duration * 0.8f, false);
		return go;
	}

	// Floating UI: pooled by UISpawnManager, on the game UI layer
	static GameObject Gauge(string name, UISpawnManager.UI_TYPE type)
	{
		GameObject go = Floating<FloatingGaugeBar>(name, type, typeof(UISlider));
		// The foreground is a UISlicedSprite child, set up the same way as the HUD's exp bar.
		go.GetComponent<UISlider>().foreground = Obj("Foreground", go, typeof(UISlicedSprite)).transform;
		return go;
	}

	static GameObject Floating<T>(string name, UISpawnManager.UI_TYPE type, System.Type widget) where T : FloatingElement
	{
		GameObject go = Prefab(name, widget);
		// These prefabs are not built under the UI root, so they are put on layer 9 here.
		go.layer = GameUILayer;
		go.AddComponent<T>().ui_type = type;
		return go;
	}

	static GameObject ObjectiveItem()
	{
		// The item has a 0.3 "scaleUpAndDown" clip, "title" and "desc" labels, and an
		// "objective_clear" sprite.
		GameObject item = Prefab("ObjectiveItem");
		item.layer = GameUILayer;
		Clips(item, 0.3f, "scaleUpAndDown");
		Label(item, "title", "");
		Label(item, "desc", "");
		Sprite(item, "sprite", "objective_clear");
		item.AddComponent<ObjectiveItemUI>();
		return item;
	}

	// Shop: buttons with a "price" label; a magic stone is a buy button showing its stone
	static BuyButton Buy(GameObject shop, string name, BuyButton.INGAME_ITEM item)
	{
		GameObject go = Button(shop, name, typeof(UIButton));
		// Every shop button gets a child label named "price", whatever item it sells.
		Label(go, "price", "");
		BuyButton buy = go.AddComponent<BuyButton>();
		buy.button_type = item;
		return buy;
	}

	static MagicStoneItem Stone(GameObject shop, string name)
	{
		// Both stones start as MAGIC_UPGRADE_DAMAGE with the "stone_damage" sprite. _descList
		// holds five text keys.
		BuyButton buy = Buy(shop, name, BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE);
		MagicStoneItem stone = buy.gameObject.AddComponent<MagicStoneItem>();
		stone.buyButton = buy;
		stone._sprite = Sprite(buy.gameObject, "sprite", "stone_damage");
		stone._label = Label(buy.gameObject, "desc", "");
		stone._descList = new[] { "stone_damage_desc", "stone_critical_desc", "stone_mana_desc", "stone_mana_recovery_desc", "stone_exp_desc" };
		return stone;
	}

	// Small setup helpers; clip triggers are (time, bone name) pairs, audio clip fields get clips of their names
	static GameObject At(GameObject go, float x, float y)
	{
		// The local position gets z = 0. The same object is returned so placement can wrap a
		// creation call.
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static BoneAnimation Bones(GameObject go, params string[] loops)
	{
		// Objects created with a BoneAnimation reuse that component; one is added only if
		// GetComponent finds none.
		BoneAnimation bones = go.GetComponent<BoneAnimation>() ?? go.AddComponent<BoneAnimation>();
		foreach (string name in loops) bones.AddClip(name, 1f, true);
		return bones;
	}

	static void Clip(BoneAnimation bones, string name, float length, params object[] triggers)
	{
		bones.AddClip(name, length, false);
		// Triggers are read in pairs and unboxed by cast, so a time must be passed as a float
		// literal (0.4f) and a bone name as a string. An int or double time throws
		// InvalidCastException. The i + 1 < Length test skips a trailing value that has no pair.
		for (int i = 0; i + 1 < triggers.Length; i += 2) bones.AddUserTrigger(name, (float)triggers[i], (string)triggers[i + 1]);
	}

	static ParticleSystem Particles(GameObject go, float duration, bool loop)
	{
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		// Only duration and loop are set; everything else keeps ParticleSystem's defaults.
		particles.duration = duration;
		particles.loop = loop;
		return particles;
	}

	static T Sounds<T>(T script) where T : Component
	{
		// GetFields() returns public fields only. Each field of type AudioClip gets Sound of its
		// own name, so a field lobby_music gets Sound("lobby_music"). Other fields are left
		// untouched, and the script is returned for chaining.
		foreach (System.Reflection.FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, Sound(field.Name));
		return script;
	}
}
