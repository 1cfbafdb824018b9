/*
 * A persistent singleton coordinates one run of the game: scene objects hand it their managers,
 * panels and labels through the Set methods, and other code reads them back through the Get
 * methods or the static Instance. GameStart computes the horizontal play bounds, resets the map,
 * spawn, drop and missile managers and raises a wait flag. Update sees that flag and, once the
 * spawn manager reports its monsters ready, hides the lobby, calls ResetGame and starts play.
 * While a run is going, Update turns camera scroll into distance and score. GameOver records
 * statistics, Update shows the result panel after a short delay, and ShowLobby tears the run back
 * down.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// UPGRADE_COUNT sits last, so its integer value equals the number of entries before it, which
	/// is six.
	/// </summary>
	public enum UPGRADE_TYPE
	{
	 	UPGRADE_POWER,
		UPGRADE_CRITICAL_RATE,
		UPGRADE_MAX_MANA,
		UPGRADE_MANA_REGENERATION,
		UPGRADE_ITEM,
		UPGRADE_EXP,
		UPGRADE_COUNT
	}

	private MainCamera mainCamera;
	private Camera m_camera;
	private Player player;
	private Transform playerCenter;
	/// <summary>
	/// Accumulates frame time so that Update runs the weekly check roughly every five seconds and
	/// then sets it back to zero.
	/// </summary>
	private float curTime;
	//UILabel: The label component should be used with UIFont prefabs and dynamic fonts.
	private UILabel scoreLabel;
	private int myScore;
	private UILabel distanceLabel;
	/// <summary>
	/// Returned as the player position after game over. GameOver sets it from the player's
	/// transform, and Update then moves it upward each frame at the camera scroll speed, so it
	/// keeps drifting with the screen.
	/// </summary>
	private Vector3 deadPosition;
	private static GameManager _instance;
	
	public float hardwareScreenInchDiagonal;
	public float hardwareScreenInchWidth;
	public float hardwareScreenInchHeight;
	
	//콤보히트 ui퍼블릭
	private UILabel descLabel;
	public int multiHitCount;
	/// <summary>
	/// The combo description label is cleared once this many seconds have passed since the last
	/// MultiHit call.
	/// </summary>
	private float descShowTime = 2.5f;
	private float descCurTime;
	private bool bDescShow;
	/// <summary>
	/// Set in GameStart from the camera's visible world width, with 5% of that width cut off on
	/// each side.
	/// </summary>
	public float maxScreenX;
	public float minScreenX;
	/// <summary>
	/// Kept in scroll units. The label and GetMoveDistance both report it multiplied by 0.1.
	/// </summary>
	private float moveDistanceTotal;

	private SoundManager soundManager;
	private ExpManager expManager;
	private DropItemManager dropItemManager;
	public int player_exp;
	public int coin_point;
	private bool bGameOver;
	private bool bResultPanel;
	private bool bWaitGame; // Logo -> GameScene 넘어가는 Flag..??
	private CoinManager coinManager;
	private GameObject popupWindow;
	private MonsterSpawnManager monsterSpawnManager;
	private MissileManager missileManager;
	private EffectManager effectManager;
	private UISpawnManager uiSpawnManager;
	private MapManager mapManager;
	private MaintenancePanel maintenancePanel;
	private GameObject startButton;
	public bool bGameStart;
	private UIRoot lobbyUiRoot;
	private UIRoot gameUiRoot;
	private LeaderBoard leaderBoard;
	private int coinGet;
	private float curSceneChangeTime;
	/// <summary>
	/// The delay in scaled seconds between GameOver and the result panel appearing.
	/// </summary>
	private float TargetSceneChangeTime = 1f;
	private ResultPanel resultPanel;
	private bool bPause;
	private bool bSlowMode;
	private float slowCurTime;
	/// <summary>
	/// slowRate becomes Time.timeScale while slow mode lasts. slowTargetTime sets how long slow
	/// mode runs, as traced in Update.
	/// </summary>
	private float slowRate = 0.3f;
	private float slowTargetTime = 0.5f;
	private float curPlayTime; // 현재게임 플레이 시간
	private StatisticsManager statisticsManager;
	private DataManager dataManager;
	private CharacterManager characterManager;
	private CharacterPanel characterPanel;
	private PurchasePanel purchasePanel;
	private StoreConnectPanel storeConnectPanel;
	private BlackScreenUI blackScreen;
	private PopupPanel popupPanel;
	
	//BoostPowerUp 상태
	//APE_WING_POWER_UP, SEARCH_MISSILE, POWER_UP_BOMB,CRITICAL
	public bool[] boostData;

	
	/// <summary>
	/// Holds the next weekly boundary at or after the current UTC time. GetThisWeek computes it on
	/// first use, bInitWeekTime marks that it has been computed, and ChangedWeek moves it forward
	/// afterwards.
	/// </summary>
	private System.DateTime thisWeek;
	private bool bInitWeekTime;
	
	void Awake()
	{
		// Keeps this manager, and every reference registered on it, alive across scene loads, so
		// Instance keeps returning the same object.
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start()
	{
		deadPosition = new Vector3(0, 0, 0);
		// boostData is null until Start runs and always has four entries after that.
		boostData = new bool[4];
		for(int index = 0 ; index < boostData.Length; index++)
		{
			boostData[index] = false;
		}
		Screen.sleepTimeout = 20;
		Application.runInBackground = true;
		Application.targetFrameRate = 60;
		
		// Maps the device language to a localization key. Any language other than Korean or
		// Japanese falls back to english.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Korean:
				Localization.instance.currentLanguage = "korea";
				break;
			case SystemLanguage.Japanese:
				Localization.instance.currentLanguage = "japan";
				break;
			default:
				Localization.instance.currentLanguage = "english";
				break;
		}

		Everyplay.SharedInstance.SetDisableSingleCoreDevices(true);
		Everyplay.SharedInstance.SetLowMemoryDevice(true);
		Everyplay.SharedInstance.SetMaxRecordingMinutesLength(5);
	}
	
	public SystemLanguage CurrentLanguage()
	{
		return Application.systemLanguage;
	}
	
	public System.DateTime GetThisWeek()
	{
		if(!bInitWeekTime)
		{
			// Starts from a fixed anchor and steps forward seven days at a time until it is no
			// longer earlier than UtcNow, so the result keeps the anchor's weekday and time of
			// day. For example, if now is ten days after the anchor, the loop adds seven twice and
			// returns the anchor plus fourteen days. This runs only once; after that, only
			// ChangedWeek moves the value.
			thisWeek = new System.DateTime(2012,12,3,15,0,0);
			while(true)
			{
				if(thisWeek < System.DateTime.UtcNow)
				{
					thisWeek = thisWeek.AddDays(7);
				}
				else
				{
					break;
				}
			}
			bInitWeekTime = true;
		}
		return thisWeek;
	}
	
	public void ChangedWeek()
	{
		// Advances by exactly one week per call and clears the leaderboard scores. If several
		// weeks have passed, the five-second check in Update catches up one week at a time and
		// clears the scores each time.
		if(thisWeek < System.DateTime.UtcNow)
		{
			thisWeek = thisWeek.AddDays(7);
			leaderBoard.ScoreClear();
		}
	}
	/// <summary>
	/// Stops spawning and camera speed-up and sets bPause, which stops distance and score from
	/// growing in Update. Unlike StageClear, it does not pause the player.
	/// </summary>
	public void Pause()
	{
		bPause = true;
		monsterSpawnManager.Pause ();
		mainCamera.EnableSpeedUpProcess (false);
	}

	public void Resume()
	{
	}

	/// <summary>
	/// Freezes the stage behind the maintenance panel. StageStart reverses each of these steps and
	/// clears bPause.
	/// </summary>
	public void StageClear()
	{
		monsterSpawnManager.Pause ();
		mainCamera.EnableSpeedUpProcess (false);
		maintenancePanel.ShowPanel ();
		player.Pause ();
		bPause = true;
	}
	
	public void StageStart()
	{
		player.Resume ();
		monsterSpawnManager.Resume ();
		mainCamera.EnableSpeedUpProcess (true);
		bPause = false;
	}

	public void SetMaintenancePanel(MaintenancePanel panel)
	{
		maintenancePanel = panel;
	}

	public MaintenancePanel GetMaintenancePanel()
	{
		return maintenancePanel;
	}

	// Update is called once per frame
	void Update()
	{
		curTime += Time.deltaTime;
		// Once GetThisWeek has cached a boundary, the boundary stays fixed, so this comparison
		// becomes true only after real time passes it.
		if (curTime >= 5)
		{
			curTime += Time.deltaTime;
			
			//주간이 바뀌었는지 체크
			if (System.DateTime.UtcNow > GetThisWeek())
			{
				Instance.ChangedWeek();			
			}
			
			curTime = 0;
		}
		
		//LoadingScene -> Gamescene Change
		if (bWaitGame && monsterSpawnManager.IsInitializeMonster())
		{
			bGameStart = true;
			bGameOver = false;
		
			lobbyUiRoot.GetComponent<LobbyUIRoot>().HideLobby();
			gameUiRoot.transform.FindChild("Camera").gameObject.active = true;
			
			ResetGame();
			
			resultPanel.DisapperPanel();
			maintenancePanel.DisappearPanel();
			blackScreen.DisappearBlackScreen();
			
			Instance.GetSoundManager().PlayGameMusic();
			
			bWaitGame = false;
		}
		
		if (bGameStart && distanceLabel && !bPause)
		{
			// Each frame, distance grows by scroll speed times deltaTime. The score adds
			// (int)(delta × 0.1 × 50), which AddScore then scales by 1.2. For example, a delta of
			// 0.3 gives (int)1.5 = 1, and AddScore turns that into (int)1.2 = 1. A delta under 0.2
			// adds nothing.
			float moveDelta = Time.deltaTime * mainCamera.GetscrollSpeed();
			moveDistanceTotal += moveDelta;
			distanceLabel.text = string.Format("{0:F1}m", (moveDistanceTotal * 0.1f));
			
			//거리점수
			AddScore((int)(moveDelta * 0.1f * 50));
			
			// The statistics manager is given the current distance only while the skill count is
			// zero.
			if (statisticsManager.GetCurrentSkillCount() == 0)
			{
				statisticsManager.CheckNoskillDistance(GetMoveDistance());	
			}
		}
		
		// Clears the description label 2.5 seconds after the last MultiHit. Each MultiHit restarts
		// this timer.
		if (bDescShow)
		{
			descCurTime += Time.deltaTime;
			if (descShowTime < descCurTime)
			{
				descCurTime = 0;
				bDescShow = false;
				descLabel.text = string.Empty;
			}
		}

		if (bGameStart) curPlayTime += Time.deltaTime;
		
		// After GameOver, this waits TargetSceneChangeTime and then shows the result panel once.
		// bResultPanel blocks repeats until ResetGame clears it.
		if (bGameOver && !bResultPanel)
		{
			curSceneChangeTime += Time.deltaTime;
			if (TargetSceneChangeTime < curSceneChangeTime)
			{
				curSceneChangeTime = 0;
				resultPanel.ShowPanel();
				bResultPanel = true;
				
				//DistanceLabel 초기화
				distanceLabel.text = string.Empty;
			}
		}
		
		// Time.deltaTime is already scaled by slowRate, so waiting for slowTargetTime × slowRate
		// of scaled time lasts about slowTargetTime in real seconds. For example, with a rate of
		// 0.3 and a target of 0.5, slow mode ends after 0.15 scaled seconds, which is about 0.5
		// real seconds.
		if (bSlowMode)
		{
			slowCurTime += Time.deltaTime;
			if ((slowTargetTime * slowRate) < slowCurTime)
			{
				bSlowMode = false;
				Time.timeScale = 1f;		
			}	
		}

		
		if (bGameOver == true)
		{
			deadPosition.y += mainCamera.GetscrollSpeed() * Time.deltaTime;
		}
	}
	
	public int GetStageNumber()
	{
		return mapManager.GetMapStage();
	}

	/// <summary>
	/// A new call overwrites the rate and target and restarts the timer, even if slow mode is
	/// already running.
	/// </summary>
	public void SlowMode(float slowRate, float targetTime)
	{
		slowCurTime = 0;
		bSlowMode = true;
		slowTargetTime = targetTime;
		this.slowRate = slowRate;
		Time.timeScale = slowRate;
	}
	
	/// <summary>
	/// Hides the game camera, clears monsters, missiles and camera state, forces a garbage
	/// collection, then brings up the lobby and its music before removing the player.
	/// </summary>
	public void ShowLobby()
	{
		gameUiRoot.transform.FindChild("Camera").gameObject.active = false;
		monsterSpawnManager.ClearMonster();
		missileManager.Reset();
		mainCamera.Reset();
		System.GC.Collect();
		
		lobbyUiRoot.GetComponent<LobbyUIRoot>().ShowLobby();
		
		Instance.GetSoundManager().PlayLobbyMusic();
		
		
		Instance.GetPlayer().VirtualDestroy();
	}
	
	public int GetStageClearCount()
	{
		return mapManager.GetMapClearCount();
	}
	
	/// <summary>
	/// Returns the same 0.1-scaled value that the distance label shows.
	/// </summary>
	public float GetMoveDistance()
	{
		return moveDistanceTotal * 0.1f;
	}

	public void SetCharacterManager(CharacterManager _manager)
	{
		characterManager = _manager;
	}

	public CharacterManager GetCharacterManager()
	{
		return characterManager;
	}
	
	public void TestText(string text)
	{
		descLabel.text = text;
	}
	
	
	public void MoveSpeedUp(float speed)
	{
		player.MoveSpeedUp(speed);
	}
	
	public void SetStatisticsManager(StatisticsManager _manager)
	{
		statisticsManager = _manager;		
	}
	
	public StatisticsManager GetStatisticsManager()
	{
		return statisticsManager;	
	}

	public void SetResultPanel(ResultPanel _panel)
	{
		resultPanel = _panel;
	}
	
	public void SetPurchasePanel(PurchasePanel _panel)
	{
		purchasePanel = _panel;
	}

	public PurchasePanel GetPurchasePanel()
	{
		return purchasePanel;	
	}
	
	public void SetBlackScreenUI(BlackScreenUI _ui)
	{
		blackScreen = _ui;
	}
	
	public BlackScreenUI GetBlackScreenUI()
	{
		return blackScreen;
	}

	public void SetStoreConnectPanel(StoreConnectPanel _panel)
	{
		storeConnectPanel = _panel;
	}

	public StoreConnectPanel GetStoreConnectPanel()
	{
		return storeConnectPanel;
	}

	public void MoveStop(bool bStop)
	{
		mainCamera.SetCameraScroll(!bStop);
	}

	public PopupPanel GetPopupPanel()
	{
		return popupPanel;
	}
	
	public void SetPopupPanel(PopupPanel _panel)
	{
		popupPanel = _panel;
	}

	/// <summary>
	/// Returns the Camera component cached by SetMainCamera. It logs and returns null only when no
	/// MainCamera has been registered.
	/// </summary>
	public Camera GetMainCamera()
	{
		if (mainCamera == null)
		{
			print("error main camera Null!");
			return null;
		}
		return m_camera;
	}

	public MainCamera GetMainCameraObject()
	{
		return mainCamera;
	}

	public void SetCharacterPanel(CharacterPanel panel)
	{
		characterPanel = panel;
	}

	public CharacterPanel GetCharacterPanel()
	{
		return characterPanel;
	}

	public void SetMainCamera(MainCamera _camera)
	{
		mainCamera = _camera;
		m_camera = mainCamera.GetComponent<Camera>();
	}
	
	public void SetPlayer(Player _player)
	{
		player = _player;
		// GetPlayerPosition reads this ItemCollisionBox child while the game is not over, so
		// SetPlayer must run before that call.
		playerCenter = player.gameObject.transform.Find("ItemCollisionBox");
	}

	public Vector3 GetPlayerPosition()
	{
		if (bGameOver)
		{
			return deadPosition;	
		}
		else
		{
			return playerCenter.position;	
		}
	}
	
	public void SetScoreUILabel( UILabel label)
	{
		scoreLabel = label;
	}

	public Player GetPlayer()
	{
		return player;
	}
	
	public void AddScore(int score)
	{
		// Every score is scaled by 1.2 and truncated, so AddScore(10) adds 12.
		myScore += (int)(score * 1.2f); // 결과 점수 20%증가
		if (scoreLabel != null)
		{
			scoreLabel.text = string.Format("Score {0:G}", myScore);
		}
	}
	
	public int GetScore()
	{
		return myScore;
	}
	
	public void SetDescTextLabel(UILabel label)
	{
		descLabel = label;
	}
	
	public void SetDistanceLabel(UILabel label)
	{
		distanceLabel = label;
	}
	
	/// <summary>
	/// While the description is showing, hits add to coinGet. The first hit after the label has
	/// expired sets coinGet to 0 without adding hitCount. Every call restarts the 2.5-second
	/// display.
	/// </summary>
	public void MultiHit(int hitCount)
	{
		if (bDescShow)
		{
			coinGet += hitCount;
		}
		else
		{
			coinGet = 0;
		}
		
		bDescShow = true;
		descCurTime = 0;
	}
	
	/// <summary>
	/// Stops distance and score from growing and fixes deadPosition. It then feeds this run's
	/// distance, coin count and play time into the statistics and saves them, so it must run before
	/// ResetGame clears those values.
	/// </summary>
	public void GameOver()
	{
		bGameStart = false;
		bGameOver = true;
		deadPosition = player.transform.position;
		curSceneChangeTime = 0;
		
		//비행거리,크리스탈  전체결과저장
		statisticsManager.AddDistance(GetMoveDistance());
		statisticsManager.AddCrystalCount(coinManager.GetCoinCount());
		statisticsManager.AddPlayTime(curPlayTime);
		statisticsManager.AddGameOverCount();
		
		DataManager.Instance.StatisticSave();
	}

	public void GameStart()
	{
		// Converts the screen corners to world points. For example, if world x runs from -5 to 5,
		// the 5% inset gives minScreenX -4.5 and maxScreenX 4.5.
		Vector3 min = m_camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 max = m_camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
	
		minScreenX = min.x + (max.x - min.x) * 0.05f;//0.05f: offset
		maxScreenX = max.x - (max.x - min.x) * 0.05f;//0.05f: offset
		
		// Play does not begin here. Update switches into the game once the spawn manager has its
		// monsters initialised.
		bWaitGame = true;
		mapManager.Reset();
		monsterSpawnManager.Reset();
		dropItemManager.Reset();
		missileManager.Reset();
		// Recording starts only when the record checkbox is set and the device supports recording.
		if(DataManager.Instance.IsRecordCheckBox() && Everyplay.IsRecordingSupported() && Everyplay.IsSupported())
		{
			Debug.Log("Start Recording");
			Everyplay.StartRecording();
		}
	}

	public LeaderBoard GetLeaderBoard()
	{
		return leaderBoard;
	}
	public void SetSoundManager(SoundManager _manager)
	{
		soundManager = _manager;
	}
	
	public void SetLeaderBoard(LeaderBoard _board)
	{
		leaderBoard = _board;
	}
	
	public void UpdateFacebookScore()
	{
		leaderBoard.UpdateLeaderBoard();
	}
	
	public void writeResultScoreToLeaderBoard(int score)
	{
		//지난결과 덮어쓰기
		leaderBoard.writeScoreToFacebook(score);
		
		// The same score is also stored as the daily score.
		DataManager.Instance.SetDailyScore(score);
	}
	
	public SoundManager GetSoundManager()
	{
		return soundManager;
	}

	public CoinManager GetCoinManager()
	{
		return coinManager;
	}
	
	//ExpManager
	public void SetExpManager(ExpManager _expmanager)
	{
		expManager = _expmanager;
	}
	
	//ExpManager
	public ExpManager GetExpManager()
	{
		return expManager;
	}
	
	public void SetDataManager(DataManager _manager)
	{
		dataManager = _manager;
	}

	public void SetGameUiRoot(UIRoot _root)
	{
		gameUiRoot = _root;
	}

	public void SetLobbyUiRoot(UIRoot _root)
	{
		lobbyUiRoot = _root;
	}
	
	//ExpManager
	public void AddExp(int exp, Vector3 pos)
	{
		expManager.AddExp(exp, pos);
	}

	public void SetMissileManager(MissileManager _manager)
	{
		missileManager = _manager;	
	}

	public MissileManager GetMissileManager()
	{
		return missileManager;	
	}
	
	public void SetEffectManager(EffectManager _manager)
	{
		effectManager = _manager;	
	}

	public void SetUISpawnManager(UISpawnManager _manager)
	{
		uiSpawnManager = _manager;
	}

	public UISpawnManager GetUISpawnManager()
	{
		return uiSpawnManager;	
	}
	
	public EffectManager GetEffectManager()
	{
		return effectManager;	
	}

	public void SetMapManager(MapManager _manager)
	{
		mapManager = _manager;	
	}
	
	public MapManager GetMapManager()
	{
		return mapManager;	
	}


	public MonsterSpawnManager GetMonsterSpawnManager()
	{
		return monsterSpawnManager;	
	}
	
	public void SetMonsterSpawnManager(MonsterSpawnManager _manager)
	{
		monsterSpawnManager = _manager;	
	}

	public void SetStartButton(GameObject _button)
	{
		startButton = _button;	
	}
	
	public void PlayerLevelUp()
	{
		player.LevelUp();
		missileManager.EnemyMissileAllDestroy();
	}
	
	public void SetPopupWindow(GameObject _ob)
	{
		popupWindow = _ob;
	}

	/// <summary>
	/// Only drops the reference, so isPopupWindow returns false afterwards. The GameObject itself
	/// is left as it is.
	/// </summary>
	public void PopupWindowClose()
	{
		popupWindow = null;
	}
	
	public bool isPopupWindow()
	{
		if (popupWindow == null)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public GameObject GetPopupWindow()
	{
		return popupWindow;	
	}
	
	public int GetPlayerLevel()
	{
		return expManager.GetPlayerLevel();
	}
	
	/// <summary>
	/// Each coin pickup also adds 12 to the score through AddScore(10).
	/// </summary>
	public void AddCoinPoint(int point)
	{
		AddScore(10);
		coinManager.AddCoin(point);
	}

	public void SetDropItemManager(DropItemManager _manager)
	{
		dropItemManager = _manager;
	}

	public DropItemManager GetDropItemManager()
	{
		return dropItemManager;
	}
	
	public void SetCoinManager(CoinManager _manager)
	{
		coinManager = _manager;	
	}
	
	/// <summary>
	/// Writes the same field as SetMonsterSpawnManager.
	/// </summary>
	public void SetMonsterSpawnManger(MonsterSpawnManager _manager)
	{
		monsterSpawnManager = _manager;	
	}
	
	/// <summary>
	/// Called from Update when a run begins. It clears per-run counters and the score, resets the
	/// player before VirtualCreate, and writes the zero score to the label before resetting the map
	/// and camera.
	/// </summary>
	public void ResetGame()
	{
		gameUiRoot.GetComponent<GameUIRoot>().ResetGame(player.gameObject);
		coinManager.Reset();
		expManager.Reset();
		uiSpawnManager.Reset();
		myScore = 0;
		moveDistanceTotal = 0;
		curPlayTime = 0;
		
		//Player
		player.Reset();
		player.VirtualCreate();

		
		statisticsManager.Reset();
		
		bSlowMode = false;
		bResultPanel = false;	
		
		if (scoreLabel)
		{
			scoreLabel.text = string.Format("Score {0:G}", myScore);
		}
		
		mapManager.Reset();
		mainCamera.Reset();
	}
	
	/// <summary>
	/// Finds an existing GameManager in the scene or creates a new one. A newly created instance
	/// has no managers registered, so its getters return null until the Set methods are called.
	/// </summary>
	public static GameManager Instance
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
				if (_instance == null) {
					_instance = new GameObject(
						"GameManager",
						typeof(GameManager)
				    ).GetComponent<GameManager>();
				}
			}
			return _instance;
		}
	}
}
