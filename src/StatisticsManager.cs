/*
 * Keeps two sets of play counters, lifetime totals that persist across sessions and per-run values
 * that Reset zeroes, and turns them into cleared flags on two objective tables. Awake allocates
 * the tables, loads the totals from one ES2 save file and registers the component with
 * GameManager. Start picks a UI language and fills in each objective's localized title and
 * description. During play, the Add methods raise the counters. UpdateObjective or
 * ResultUpdateObjective then recomputes the flags and a bonus, and reports some lifetime tiers to
 * Unity's Social API. Save writes the totals; AddScore and UpdateTotalObjective also write some
 * keys themselves.
 */
using UnityEngine;

/// <summary>
/// One component holds both counter sets. The total fields are read by Load and written by Save;
/// the cur fields live only in memory for the current run.
/// </summary>
public class StatisticsManager : MonoBehaviour {

    /// <summary>
    /// Every ES2 read and write in this class goes to this one file name, and only the settings tag
    /// passed with each call tells the values apart.
    /// </summary>
    private const string STATISTICS_FILE_NAME = "statistics.moon";

    /// <summary>
    /// Lifetime totals. They start at zero and are overwritten by Load when the save file exists.
    /// </summary>
    private float totalDistance;
    private int   totalScore;
    private int   totalCrystalCount;
    private int   totalKillBossCount;
    private int   totalStageClearCount;
    private int   totalSkillCount;
    private int   totalGameOverCount;
    private int   totalUpgradeCount;
    private int   totalMissileDestroyCount;
    private int   totalMonsterKillCount;
    private int   totalCharacterBuyCount;
    /// <summary>
    /// This is not a sum. It holds the largest distance argument that AddDistance or
    /// CheckNoskillDistance received while curSkillCount was zero.
    /// </summary>
    private float totalNoskillDistance;
    /// <summary>
    /// Highest single score passed to AddScore. While it is still zero, a new score does not raise
    /// bBestScore.
    /// </summary>
    private int   totalBestScore;
    private bool  totalFullUpgrade;
    /// <summary>
    /// UpdateTotalObjective divides this by 3600 to get the hours compared against the play-time
    /// tiers.
    /// </summary>
    private float totalPlayTime;

    // 레이스 기간동안 기록
    private float curDistance;
    /// <summary>
    /// Per-run counters. Reset sets them back to zero and they are never saved.
    /// </summary>
    private int curCrystalCount;
    private int curKillBossCount;
    private int curStageClearCount;
    private int curSkillCount;
    private int curMonsterKillCount;
    private int curMissileDestroyCount;
    private int curShopUsedMoney;
    /// <summary>
    /// Per-character best scores. Reset leaves them alone, and Load fills them only when their keys
    /// exist in the file, so a file without these keys leaves them at zero.
    /// </summary>
    private int knightBestScore;
    private int archerBestScore;
    private int magicianBestScore;
    /// <summary>
    /// Set by AddScore when a score beats a nonzero lifetime best and cleared by Reset. It is the
    /// only input to the in-game OBJECTIVE_BEST_SCORE flag.
    /// </summary>
    private bool bBestScore;
    private float curPlayTime;
    /// <summary>
    /// Rebuilt by each UpdateTotalObjective call as 0.01 for every cleared lifetime objective below
    /// OBJECTIVE_CLEAR. With 33 such entries it ranges from 0 to about 0.33.
    /// </summary>
    private float TotalMultiplyBonus;

    /// <summary>
    /// ObjectiveItem is a value type. bClear changes only stick when made through the array index,
    /// as this class does; copying an element to a local and setting its flag changes only the
    /// copy.
    /// </summary>
    public struct ObjectiveItem
    {
        public string title;
        public string desc;
        public bool bClear;

        /// <summary>
        /// The Awake arrays do not use this constructor. Their elements start with null strings and
        /// bClear false until the Init methods run.
        /// </summary>
        public ObjectiveItem(string _title, string _desc)
        {
            this.title = _title;
            this.desc = _desc;
            this.bClear = false;
        }
    };

    //============================================
    // 인게임 기록
    //

    public ObjectiveItem[] totalObjectiveList;
    /// <summary>
    /// Indexed by ingameObjectiveIndex, and sized by its OBJECTIVE_COUNT in Awake.
    /// </summary>
    public ObjectiveItem[] ingameObjectiveList;


    /// <summary>
    /// These values are used directly as array indexes, and OBJECTIVE_COUNT, kept last, gives the
    /// array length of 18. A new entry before it also needs text in InitIngameObjectiveList and a
    /// rule in UpdateIngameObjective.
    /// </summary>
    public enum ingameObjectiveIndex
    {
        OBJECTIVE_RUN_I,
        OBJECTIVE_RUN_II,
        OBJECTIVE_RUN_III,
        OBJECTIVE_CRYSTAL_I,
        OBJECTIVE_CRYSTAL_II,
        OBJECTIVE_CRYSTAL_III,
        OBJECTIVE_MONSTER_HUNTER_I,
        OBJECTIVE_MONSTER_HUNTER_II,
        OBJECTIVE_MONSTER_HUNTER_III,
        OBJECTIVE_MISSILE_HUNTER_I,
        OBJECTIVE_MISSILE_HUNTER_II,
        OBJECTIVE_MISSILE_HUNTER_III,
        OBJECTIVE_BOSS_HUNTER_I,
        OBJECTIVE_BOSS_HUNTER_II,
        OBJECTIVE_SHOP_USE_I,
        OBJECTIVE_SHOP_USE_II,
        OBJECTIVE_SHOP_USE_III,
        OBJECTIVE_BEST_SCORE,

        OBJECTIVE_COUNT,
     };

    //============================================
    // 총 기록
    //

    public enum totalObjectiveIndex
    {
        OBJECTIVE_RUN_I,
        OBJECTIVE_RUN_II,
        OBJECTIVE_RUN_III,
        OBJECTIVE_RUN_IV,
        OBJECTIVE_RUN_V,
        OBJECTIVE_CRYSTAL_I,
        OBJECTIVE_CRYSTAL_II,
        OBJECTIVE_CRYSTAL_III,
        OBJECTIVE_CRYSTAL_IV,
        OBJECTIVE_CRYSTAL_V,
        OBJECTIVE_MONSTER_HUNTER_I,
        OBJECTIVE_MONSTER_HUNTER_II,
        OBJECTIVE_MONSTER_HUNTER_III,
        OBJECTIVE_MONSTER_HUNTER_IV,
        OBJECTIVE_MONSTER_HUNTER_V,
        OBJECTIVE_MISSILE_HUNTER_I,
        OBJECTIVE_MISSILE_HUNTER_II,
        OBJECTIVE_MISSILE_HUNTER_III,
        OBJECTIVE_MISSILE_HUNTER_IV,
        OBJECTIVE_MISSILE_HUNTER_V,
        OBJECTIVE_NOSKILL_PLAYER_I,
        OBJECTIVE_NOSKILL_PLAYER_II,
        OBJECTIVE_NOSKILL_PLAYER_III,
        OBJECTIVE_CHARACTER_CHANGE,
        OBJECTIVE_UPGRADE_I,
        OBJECTIVE_UPGRADE_II,
        OBJECTIVE_UPGRADE_III,
        OBJECTIVE_GAMEOVER_I,
        OBJECTIVE_GAMEOVER_II,
        OBJECTIVE_GAMEOVER_III,
        OBJECTIVE_PLAYTIME_I,
        OBJECTIVE_PLAYTIME_II,
        OBJECTIVE_PLAYTIME_III,
        OBJECTIVE_CLEAR,

        OBJECTIVE_COUNT
    };

    /// <summary>
    /// Holds the totalObjectiveIndex values, as ints, whose achievement report came back
    /// successful, so those tiers are not reported again. UpdateTotalObjective saves it under the
    /// clear_list tag and Load restores it.
    /// </summary>
    private System.Collections.Generic.List<int> clearObjectiveList;

	// Use this for initialization
	void Awake ()
    {
        // The tables and the list are created before Load runs, so Load can replace the empty list
        // with the saved one.
        totalObjectiveList = new ObjectiveItem[(int)totalObjectiveIndex.OBJECTIVE_COUNT];
        ingameObjectiveList = new ObjectiveItem[(int)ingameObjectiveIndex.OBJECTIVE_COUNT];
        clearObjectiveList = new System.Collections.Generic.List<int>();
        // If the save file is missing, Load writes the current default totals instead of reading.
        Load();
        // Registration comes after Load, so GameManager receives the component with its totals
        // already in place.
        GameManager.Instance.SetStatisticsManager(this);
    }

    void Start ()
    {
        // Korean and Japanese get their own language codes, and every other system language falls
        // back to english.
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

        // Both Init calls fetch their text only after the language has been set above.
        InitIngameObjectiveList();
        InitTotalObjectiveList();

	}

    /// <summary>
    /// Assigns only title and desc and never touches bClear, so running it again keeps every
    /// cleared flag.
    /// </summary>
    private void InitTotalObjectiveList()
    {
        // 거리
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_I].title = Localization.instance.Get("total_distance_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_I].desc = Localization.instance.Get("total_distance_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_II].title = Localization.instance.Get("total_distance_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_II].desc = Localization.instance.Get("total_distance_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_III].title = Localization.instance.Get("total_distance_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_III].desc = Localization.instance.Get("total_distance_3_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_IV].title = Localization.instance.Get("total_distance_4");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_IV].desc = Localization.instance.Get("total_distance_4_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_V].title = Localization.instance.Get("total_distance_5");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_V].desc = Localization.instance.Get("total_distance_5_desc");

        // 획득 크리스탈
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_I].title = Localization.instance.Get("total_crystal_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_I].desc = Localization.instance.Get("total_crystal_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_II].title = Localization.instance.Get("total_crystal_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_II].desc = Localization.instance.Get("total_crystal_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_III].title = Localization.instance.Get("total_crystal_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_III].desc = Localization.instance.Get("total_crystal_3_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_IV].title = Localization.instance.Get("total_crystal_4");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_IV].desc = Localization.instance.Get("total_crystal_4_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_V].title = Localization.instance.Get("total_crystal_5");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_V].desc = Localization.instance.Get("total_crystal_5_desc");

        // MONSTER HUNTER
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I].title = Localization.instance.Get("total_monster_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I].desc = Localization.instance.Get("total_monster_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II].title = Localization.instance.Get("total_monster_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II].desc = Localization.instance.Get("total_monster_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III].title = Localization.instance.Get("total_monster_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III].desc = Localization.instance.Get("total_monster_3_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_IV].title = Localization.instance.Get("total_monster_4");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_IV].desc = Localization.instance.Get("total_monster_4_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_V].title = Localization.instance.Get("total_monster_5");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_V].desc = Localization.instance.Get("total_monster_5_desc");

        // MISSILE HUNTER
        // 미사일 파괴
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_I].title = Localization.instance.Get("total_missile_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_I].desc = Localization.instance.Get("total_missile_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_II].title = Localization.instance.Get("total_missile_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_II].desc = Localization.instance.Get("total_missile_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_III].title = Localization.instance.Get("total_missile_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_III].desc = Localization.instance.Get("total_missile_3_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_IV].title = Localization.instance.Get("total_missile_4");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_IV].desc = Localization.instance.Get("total_missile_4_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_V].title = Localization.instance.Get("total_missile_5");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_V].desc = Localization.instance.Get("total_missile_5_desc");

        // NO스킬 행
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_I].title = Localization.instance.Get("total_noskill_shooter_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_I].desc = Localization.instance.Get("total_noskill_shooter_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_II].title = Localization.instance.Get("total_noskill_shooter_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_II].desc = Localization.instance.Get("total_noskill_shooter_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_III].title = Localization.instance.Get("total_noskill_shooter_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_III].desc = Localization.instance.Get("total_noskill_shooter_3_desc");

        // 캐릭터 구매
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CHARACTER_CHANGE].title = Localization.instance.Get("total_buy_shooter");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CHARACTER_CHANGE].desc = Localization.instance.Get("total_buy_shooter_desc");

        // 레벨 업
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_I].title = Localization.instance.Get("total_upgrade_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_I].desc = Localization.instance.Get("total_upgrade_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_II].title = Localization.instance.Get("total_upgrade_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_II].desc = Localization.instance.Get("total_upgrade_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_III].title = Localization.instance.Get("total_upgrade_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_III].desc = Localization.instance.Get("total_upgrade_3_desc");

        // 게임오버
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_I].title = Localization.instance.Get("total_gameover_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_I].desc = Localization.instance.Get("total_gameover_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_II].title = Localization.instance.Get("total_gameover_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_II].desc = Localization.instance.Get("total_gameover_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_III].title = Localization.instance.Get("total_gameover_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_III].desc = Localization.instance.Get("total_gameover_3_desc");

        // 플레이 타임
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_I].title = Localization.instance.Get("total_playtime_1");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_I].desc = Localization.instance.Get("total_playtime_1_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_II].title = Localization.instance.Get("total_playtime_2");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_II].desc = Localization.instance.Get("total_playtime_2_desc");

        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_III].title = Localization.instance.Get("total_playtime_3");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_III].desc = Localization.instance.Get("total_playtime_3_desc");

        // ALL CLEAR
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CLEAR].title = Localization.instance.Get("total_allclear");
        totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CLEAR].desc = Localization.instance.Get("total_allclear_desc");
    }

    /// <summary>
    /// Run, crystal, monster and missile entries reuse the total_* keys for their titles but take
    /// ingame_* keys for their descriptions. Boss, shop and best-score entries use only ingame
    /// keys.
    /// </summary>
    private void InitIngameObjectiveList()
    {
        // 거리
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_I].title = Localization.instance.Get("total_distance_1");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_I].desc = Localization.instance.Get("ingame_distance_1_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_II].title = Localization.instance.Get("total_distance_2");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_II].desc = Localization.instance.Get("ingame_distance_2_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_III].title = Localization.instance.Get("total_distance_3");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_III].desc = Localization.instance.Get("ingame_distance_3_desc");

        // 획득 크리스탈
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_I].title = Localization.instance.Get("total_crystal_1");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_I].desc = Localization.instance.Get("ingame_crystal_1_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_II].title = Localization.instance.Get("total_crystal_2");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_II].desc = Localization.instance.Get("ingame_crystal_2_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_III].title = Localization.instance.Get("total_crystal_3");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_III].desc = Localization.instance.Get("ingame_crystal_3_desc");

        // MONSTER HUNTER
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I].title = Localization.instance.Get("total_monster_1");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I].desc = Localization.instance.Get("ingame_monster_1_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II].title = Localization.instance.Get("total_monster_2");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II].desc = Localization.instance.Get("ingame_monster_2_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III].title = Localization.instance.Get("total_monster_3");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III].desc = Localization.instance.Get("ingame_monster_3_desc");

        // MISSILE HUNTER
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_I].title = Localization.instance.Get("total_missile_1");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_I].desc = Localization.instance.Get("ingame_missile_1_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_II].title = Localization.instance.Get("total_missile_2");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_II].desc = Localization.instance.Get("ingame_missile_2_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_III].title = Localization.instance.Get("total_missile_3");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_III].desc = Localization.instance.Get("ingame_missile_3_desc");

        // 보스킬
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BOSS_HUNTER_I].title = Localization.instance.Get("ingame_boss_1");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BOSS_HUNTER_I].desc = Localization.instance.Get("ingame_boss_1_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BOSS_HUNTER_II].title = Localization.instance.Get("ingame_boss_2");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BOSS_HUNTER_II].desc = Localization.instance.Get("ingame_boss_2_desc");


        // SHOP USE
        // 보석 사용
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_I].title = Localization.instance.Get("ingame_shop_use_1");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_I].desc = Localization.instance.Get("ingame_shop_use_1_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_II].title = Localization.instance.Get("ingame_shop_use_2");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_II].desc = Localization.instance.Get("ingame_shop_use_2_desc");

        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_III].title = Localization.instance.Get("ingame_shop_use_3");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_III].desc = Localization.instance.Get("ingame_shop_use_3_desc");

        // 최고 점수 갱신
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BEST_SCORE].title = Localization.instance.Get("ingame_bestscore");
        ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BEST_SCORE].desc = Localization.instance.Get("ingame_bestscore_desc");
    }

    //====================================
    // 인게임 기록
    //
    public ObjectiveItem[] GetIngameObjectiveList()
    {
        // Returns the live array, not a copy, so the caller sees later flag changes, and any
        // writes the caller makes land in this table.
        return ingameObjectiveList;
    }
    //====================================
    // 총 기록
    //
    public ObjectiveItem[] GetTotalObjectiveList()
    {
        return totalObjectiveList;
    }

    /// <summary>
    /// Runs the in-game step before the lifetime step. The lifetime step also writes
    /// clearObjectiveList to the file on every call.
    /// </summary>
    public void UpdateObjective()
    {
        UpdateIngameObjective();
        UpdateTotalObjective();
    }

    /// <summary>
    /// Performs the same two steps in the same order as UpdateObjective.
    /// </summary>
    public void ResultUpdateObjective()
    {
        UpdateIngameObjective();
        UpdateTotalObjective();
    }

    /// <summary>
    /// Adds an index at most once and does nothing if the list is null. It is called from the
    /// ReportProgress callbacks, which may run after UpdateTotalObjective has returned.
    /// </summary>
    private void AddClearObjective(totalObjectiveIndex index)
    {
        if (clearObjectiveList == null)
            return;

        if (!clearObjectiveList.Contains((int)index))
        {
            clearObjectiveList.Add((int)index);
        }
    }

    /// <summary>
    /// Treats a null list as having nothing reported, so in that case every qualifying tier would
    /// be reported.
    /// </summary>
    private bool IsClearObjective(totalObjectiveIndex index)
    {
        if (clearObjectiveList == null)
            return false;

        return clearObjectiveList.Contains((int)index);
    } 

    // 총 기록 계산
    private void UpdateTotalObjective()
    {
        // objective run
        if( totalDistance >= 5000.0f )
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_I].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_I) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_5K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_I);
                    }
                });
            }
        }

		// The tiers are independent if statements, not else-if, so one call can clear and report
		// several tiers at once.
		if(totalDistance >= 20000.0f)
		{
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_II].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_II) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_20K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_II);
                    }
                });
            }
		}

        if (totalDistance >= 60000.0f)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_III].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_III) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_60K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_III);
                    }
                });
            }
        }

        if (totalDistance >= 100000.0f)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_IV].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_IV) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_100K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_IV);
                    }
                });
            }
        }

        if (totalDistance >= 250000.0f)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_RUN_V].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_V) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_250K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_RUN_V);
                    }
                });
            }
        }

		// objective 획득 크리스탈
		if(totalCrystalCount >= 5000)
			totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_I].bClear = true;

		if(totalCrystalCount >= 10000)
			totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_II].bClear = true;

		if(totalCrystalCount >= 50000)
			totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_III].bClear = true;

		if(totalCrystalCount >= 100000)
			totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_IV].bClear = true;

		if(totalCrystalCount >= 200000)
			totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CRYSTAL_V].bClear = true;

        // objective MONSTER HUNTER
        if (totalMonsterKillCount >= 1000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DESTROY_1K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I);
                    }
                });
            }
        }

        if (totalMonsterKillCount >= 5000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DESTROY_5K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II);
                    }
                });
            }
        }

        if (totalMonsterKillCount >= 15000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DESTROY_15K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III);
                    }
                });
            }
        }

        if (totalMonsterKillCount >= 50000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_IV].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_IV) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DESTROY_50K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_IV);
                    }
                });
            }
        }

        if (totalMonsterKillCount >= 120000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_V].bClear = true;
            if (!IsClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_V) &&
                DataManager.Instance.IsGoolgeLogin())
            {
                Social.ReportProgress("ACHIEVEMENT_ID_DESTROY_120K", 100, (bool success) =>
                {
                    if (success)
                    {
                        AddClearObjective(totalObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_V);
                    }
                });
            }
        }

        // objective MISSILE HUNTER
        // 미사일 파괴
        if (totalMissileDestroyCount >= 100)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_I].bClear = true;
        }

        if (totalMissileDestroyCount >= 500)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_II].bClear = true;
        }

        if (totalMissileDestroyCount >= 2000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_III].bClear = true;
        }

        if (totalMissileDestroyCount >= 6000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_IV].bClear = true;
        }

        if (totalMissileDestroyCount >= 15000)
        {
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_V].bClear = true;
        }

        // objective NOSKILL PLAYER
        if(totalNoskillDistance >= 600.0f)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_I].bClear = true;

        if (totalNoskillDistance >= 1200.0f)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_II].bClear = true;

        if (totalNoskillDistance >= 1800.0f)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_NOSKILL_PLAYER_III].bClear = true;
        
        // objective 캐릭터 구매
        if(totalCharacterBuyCount >= 1)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CHARACTER_CHANGE].bClear = true;

        // objective 레벨 업
        if(totalUpgradeCount >= 1)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_I].bClear = true;

        if(totalUpgradeCount >= 15)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_II].bClear = true;

        if(totalUpgradeCount >= 30)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_UPGRADE_III].bClear = true;
            
        // objective 게임오버
        if(totalGameOverCount >= 10)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_I].bClear = true;

        if(totalGameOverCount >= 150)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_II].bClear = true;

        if(totalGameOverCount >= 300)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_GAMEOVER_III].bClear = true;

        // objective 게임 플레이 타임
        float hours = totalPlayTime / 60.0f / 60.0f;
        if(hours >= 1)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_I].bClear = true;

        if(hours >= 5)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_II].bClear = true;

        if(hours >= 15)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_PLAYTIME_III].bClear = true;

        // objective 모든 기록 달성
        bool bClear = true;
        TotalMultiplyBonus = 0.0f;
        for(int i = 0; i < (int)totalObjectiveIndex.OBJECTIVE_CLEAR; ++i)
        {
            if(totalObjectiveList[i].bClear == false)
                bClear = false;
            else
                TotalMultiplyBonus += 0.01f;
        }
        if(bClear)
            totalObjectiveList[(int)totalObjectiveIndex.OBJECTIVE_CLEAR].bClear = true;

        // Writes the list as it stands now. Indexes added by callbacks that finish later reach the
        // file only on a later call.
        ES2.Save(clearObjectiveList, STATISTICS_FILE_NAME, DataManager.GetES2setting("clear_list"));
        
    }

    // 인게임 기록 계산
    private void UpdateIngameObjective()
    {
        // OBJECTIVE_RUN
        if(curDistance >= 500.0f)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_I].bClear = true;

        if(curDistance >= 1000.0f)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_II].bClear = true;

        if(curDistance >= 1800.0f)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_RUN_III].bClear = true;

        // OBJECTIVE_CRYSTAL
        if(curCrystalCount >= 500)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_I].bClear = true;

        if(curCrystalCount >= 1000)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_II].bClear = true;

        if(curCrystalCount >= 3000)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_CRYSTAL_III].bClear = true;

        // OBJECTIVE_MONSTER_HUNTER
        if(curMonsterKillCount >= 150)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_I].bClear = true;

        if(curMonsterKillCount >= 300)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_II].bClear = true;

        if(curMonsterKillCount >= 600)
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MONSTER_HUNTER_III].bClear = true;

        // OBJECTIVE_BOSS_HUNT
        if (curKillBossCount >= 5)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BOSS_HUNTER_I].bClear = true;
        }

        if (curKillBossCount >= 10)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BOSS_HUNTER_II].bClear = true;
        }

        // OBJECTIVE_MISSILE_HUNT
        if (curMissileDestroyCount >= 30)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_I].bClear = true;
        }

        if (curMissileDestroyCount >= 60)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_II].bClear = true;
        }

        if (curMissileDestroyCount >= 100)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_MISSILE_HUNTER_III].bClear = true;
        }

        // OBJECTIVE_SHOP
        if (curShopUsedMoney >= 500)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_I].bClear = true;
        }

        if (curShopUsedMoney >= 1000)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_II].bClear = true;
        }

        if (curShopUsedMoney >= 2000)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_SHOP_USE_III].bClear = true;
        }

        // OBJECTIVE_BEST
        if (bBestScore)
        {
            ingameObjectiveList[(int)ingameObjectiveIndex.OBJECTIVE_BEST_SCORE].bClear = true;
        }
    }

    void Update()
    {
    }

    // 인게임 플레이 기록 초기화
    public void Reset()
    {
        for(int i = 0; i < (int)ingameObjectiveIndex.OBJECTIVE_COUNT; ++i)
            ingameObjectiveList[i].bClear = false;

        for(int i = 0; i < (int)totalObjectiveIndex.OBJECTIVE_COUNT; ++i)
            totalObjectiveList[i].bClear = false;

        curDistance             = 0.0f;
        curKillBossCount        = 0;
        curCrystalCount         = 0;
        curStageClearCount      = 0;
        curPlayTime             = 0.0f;
        curSkillCount           = 0;
        curMissileDestroyCount  = 0;
        curMonsterKillCount     = 0;
        curShopUsedMoney        = 0;
        bBestScore              = false;
    }

    /// <summary>
    /// Adds the distance to both the total and the current run. The no-skill record compares
    /// against this call's argument only: with no skills used, calls with 3 and then 5 leave
    /// totalNoskillDistance at 5, not 8.
    /// </summary>
    public void AddDistance(float distance)
    {
        totalDistance =  totalDistance + distance;
        curDistance = curDistance + distance;

        // 스킬을 한번도 사용하지 않았을 경우 기록
        if (curSkillCount == 0)
        {
            if (totalNoskillDistance < distance)
            {
                totalNoskillDistance = distance;
            }
        }
    }

    /// <summary>
    /// Applies the same no-skill rule as AddDistance but leaves both distance totals unchanged. It
    /// only ever raises the record while curSkillCount is zero.
    /// </summary>
    public void CheckNoskillDistance(float distance)
    {
        if (curSkillCount == 0)
        {
            if (totalNoskillDistance < distance)
            {
                totalNoskillDistance = distance;
            }
        }
    }

    /// <summary>
    /// Only the per-run amount grows. No lifetime counter or save key exists for it, so it feeds
    /// only the in-game shop tiers at 500, 1000 and 2000.
    /// </summary>
    public void AddShopUseMoney(int _crystal)
    {
        curShopUsedMoney += _crystal;
    }

    /// <summary>
    /// Adds the score to the lifetime sum and updates the overall and per-character bests. Trace:
    /// best 0 and score 1200 sets best to 1200 with bBestScore still false; a later score of 1500
    /// sets best to 1500 and bBestScore to true.
    /// </summary>
    public void AddScore(int score)
    {
        totalScore = totalScore + score;

        if (totalBestScore < score)
        {
            if( totalBestScore != 0)
                bBestScore = true;

            totalBestScore = score;
        }

        // Only the three listed character indexes have a per-character best. Any other value from
        // GetCurrentCharacterBase matches no case and changes none of them.
        switch(DataManager.Instance.GetCurrentCharacterBase())
        {
            case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
                if(knightBestScore < score)
                    knightBestScore = score;
                break;

            case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
                if(archerBestScore < score)
                    archerBestScore = score;
                break;

            case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN :
                if(magicianBestScore < score)
                    magicianBestScore = score;
                break;
        }

        // These five keys are written right away on every AddScore call, so they are kept even if
        // Save is never called afterwards.
        ES2.Save(totalScore, STATISTICS_FILE_NAME, DataManager.GetES2setting("score"));
        ES2.Save(knightBestScore, STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_knight"));
        ES2.Save(archerBestScore, STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_archer"));
        ES2.Save(magicianBestScore, STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_magician"));
        ES2.Save(totalBestScore, STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score"));
    }

    /// <summary>
    /// Raises both counters. The lifetime count is saved under kill_boss_count, and the per-run
    /// count feeds the boss tiers at 5 and 10.
    /// </summary>
    public void AddBossKill()
    {
        totalKillBossCount++;
        curKillBossCount++;
    }

    /// <summary>
    /// Raises both counters. The lifetime count drives the lifetime missile tiers and the per-run
    /// count drives the in-game tiers at 30, 60 and 100.
    /// </summary>
    public void AddMissileDestroy()
    {
        totalMissileDestroyCount++;
        curMissileDestroyCount++;
    }

    /// <summary>
    /// Once curSkillCount is above zero, AddDistance and CheckNoskillDistance stop updating the
    /// no-skill record until Reset sets it back to zero.
    /// </summary>
    public void AddSkillCount()
    {
        totalSkillCount++;
        curSkillCount++;
    }

    /// <summary>
    /// Returns the per-run skill count, which Reset zeroes and AddSkillCount raises.
    /// </summary>
    public int GetCurrentSkillCount()
    {
        return curSkillCount;
    }

    /// <summary>
    /// Only a lifetime counter. GetGameCount returns this same value.
    /// </summary>
    public void AddGameOverCount()
    {
        totalGameOverCount++;
    }

    /// <summary>
    /// Only a lifetime counter; it drives the upgrade tiers at 1, 15 and 30.
    /// </summary>
    public void AddUpgradeCount()
    {
        totalUpgradeCount++;
    }

    /// <summary>
    /// Only a lifetime counter; one purchase clears OBJECTIVE_CHARACTER_CHANGE.
    /// </summary>
    public void AddCharacterBuy()
    {
        totalCharacterBuyCount++;
    }

    /// <summary>
    /// Raises both counters. The lifetime one is saved under stage_clear_count.
    /// </summary>
    public void AddStageClear()
    {
        totalStageClearCount++;
        curStageClearCount++;
    }

    /// <summary>
    /// Raises both counters. The lifetime one drives the reported monster tiers and the per-run one
    /// drives the in-game tiers at 150, 300 and 600.
    /// </summary>
    public void AddMonsterKill()
    {
        totalMonsterKillCount++;
        curMonsterKillCount++;
    }

    /// <summary>
    /// The lifetime value is divided by 3600 in UpdateTotalObjective, and Save persists it under
    /// playtime.
    /// </summary>
    public void AddPlayTime(float time)
    {
        totalPlayTime += time;
        curPlayTime += time;
    }

    /// <summary>
    /// Raises both counters. The lifetime one drives the crystal tiers and the per-run one drives
    /// the in-game tiers at 500, 1000 and 3000.
    /// </summary>
    public void AddCrystalCount(int count)
    {
        totalCrystalCount += count;
        curCrystalCount += count;
    }

    public float GetTotalMultiplyBonus()
    {
        // Holds the value computed by the last UpdateTotalObjective call, which is 0 if that
        // method has not run yet.
        return TotalMultiplyBonus;
    }

    /// <summary>
    /// Writes 18 lifetime values to the one file. It does not write clearObjectiveList or any
    /// per-run counter.
    /// </summary>
    public void Save()
    {
        ES2.Save(totalDistance,         STATISTICS_FILE_NAME, DataManager.GetES2setting("distance"));
        ES2.Save(totalScore,            STATISTICS_FILE_NAME, DataManager.GetES2setting("score"));  
        ES2.Save(totalCrystalCount,     STATISTICS_FILE_NAME, DataManager.GetES2setting("crystal_count"));
        ES2.Save(totalKillBossCount,    STATISTICS_FILE_NAME, DataManager.GetES2setting("kill_boss_count"));
        ES2.Save(totalStageClearCount,  STATISTICS_FILE_NAME, DataManager.GetES2setting("stage_clear_count"));
        ES2.Save(totalSkillCount,       STATISTICS_FILE_NAME, DataManager.GetES2setting("skill_count"));
        ES2.Save(totalGameOverCount,    STATISTICS_FILE_NAME, DataManager.GetES2setting("gameover_count"));
        ES2.Save(totalUpgradeCount,     STATISTICS_FILE_NAME, DataManager.GetES2setting("upgrade_count"));
        ES2.Save(totalMissileDestroyCount,STATISTICS_FILE_NAME, DataManager.GetES2setting("missile_destroy_count"));
        ES2.Save(totalMonsterKillCount, STATISTICS_FILE_NAME, DataManager.GetES2setting("monster_kill_count"));
        ES2.Save(totalCharacterBuyCount,STATISTICS_FILE_NAME, DataManager.GetES2setting("character_count"));
        ES2.Save(totalNoskillDistance,  STATISTICS_FILE_NAME, DataManager.GetES2setting("noskill_distance"));
        ES2.Save(knightBestScore,       STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_knight"));
        ES2.Save(archerBestScore,       STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_archer"));
        ES2.Save(magicianBestScore,     STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_magician"));
        ES2.Save(totalBestScore,        STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score"));
        ES2.Save(totalFullUpgrade,      STATISTICS_FILE_NAME, DataManager.GetES2setting("full_upgrade"));
        ES2.Save(totalPlayTime,         STATISTICS_FILE_NAME, DataManager.GetES2setting("playtime"));
    }

    public void Load()
    {
        // With no file yet, Save writes the fields as they are, which during Awake are all zero or
        // false, and nothing is read back.
        if( EasySave.fileExists(STATISTICS_FILE_NAME) == false)
        {
            Save();
            return;
        }

        // These 15 keys are read with no Exists check, so they are expected to be present whenever
        // the file exists.
        totalDistance = ES2.Load<float>(STATISTICS_FILE_NAME, DataManager.GetES2setting("distance"));
        totalScore    = ES2.Load<int>(STATISTICS_FILE_NAME,   DataManager.GetES2setting("score"));            
        totalCrystalCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("crystal_count"));
        totalKillBossCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("kill_boss_count"));
        totalStageClearCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("stage_clear_count"));
        totalSkillCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("skill_count"));
        totalGameOverCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("gameover_count"));
        totalUpgradeCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("upgrade_count"));
        totalMissileDestroyCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("missile_destroy_count"));
        totalMonsterKillCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("monster_kill_count"));
        totalCharacterBuyCount = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("character_count"));
        totalNoskillDistance = ES2.Load<float>(STATISTICS_FILE_NAME, DataManager.GetES2setting("noskill_distance"));
        totalBestScore = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score"));
        totalFullUpgrade = ES2.Load<bool>(STATISTICS_FILE_NAME, DataManager.GetES2setting("full_upgrade"));
        totalPlayTime = ES2.Load<float>(STATISTICS_FILE_NAME, DataManager.GetES2setting("playtime"));

        // Per-character bests are read only when their key is present; otherwise they keep their
        // current value.
        if (ES2.Exists(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_knight")) == true)
        {
            knightBestScore = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_knight"));
        }

        if (ES2.Exists(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_archer")) == true)
        {
            archerBestScore = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_archer"));
        }

        if (ES2.Exists(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_magician")) == true)
        {
            magicianBestScore = ES2.Load<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("best_score_magician"));
        }

        // If the tag is absent, the empty list created in Awake stays in place.
        if (ES2.Exists(STATISTICS_FILE_NAME, DataManager.GetES2setting("clear_list")))
        {
            clearObjectiveList = ES2.LoadList<int>(STATISTICS_FILE_NAME, DataManager.GetES2setting("clear_list"));
        }
    }

    public int GetGameCount()
    {
        // Returns the lifetime game-over count.
        return totalGameOverCount;    
    }

    public int GetTotalCrystalCount()
    {
        // Returns the lifetime crystal total, not the per-run count.
        return totalCrystalCount;
    }

    public int GetArcherScore()
    {
        // Per-character bests are raised by AddScore and are not cleared by Reset.
        return archerBestScore;
    }

    public int GetKnightScore()
    {
        return knightBestScore;
    }

    public int GetMagicianScore()
    {
        return magicianBestScore;
    }

    public int GetBestScore()
    {
        // Returns the overall best across all characters.
        return totalBestScore;
    }

    public float GetPlayTime()
    {
        // Returns the raw lifetime value, before the division by 3600 that UpdateTotalObjective
        // uses to get hours.
        return totalPlayTime;
    }
}
