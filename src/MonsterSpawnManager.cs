/*
 * Keeps pools of reusable monster clones and spawns enemies from them, driven each frame by
 * Update. The InitializeMonster coroutine fills monsterList with inactive clones for the current
 * map stage. It builds the boss clones once. PickMonster reactivates a free clone whose index
 * matches. Once the game has started and the pool has loaded, Update does four things: it spawns
 * bosses or giants at distances from bossDistanceTable, raises difficulty over time and distance,
 * releases queued spawn requests one at a time, and starts random spawn patterns that fill
 * makeMonsterQueue. monsterTypeCount holds live counts per type, and a nonzero boss count makes it
 * a boss stage. NotifyDestroyMonster must be called on every death; after the last boss dies, it
 * clears the field and pauses spawning until the next stage's pool reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSpawnManager : MonoBehaviour {

    /// <summary>
    /// Number of pooled clones InitializeMonster creates per normal prefab; the
    /// RUN_TO_PLAYER_MONSTER type gets 16 instead.
    /// </summary>
    private const int MAX_MONSTER_COUNT = 10;
    private const int MAX_STAGE = 3;

    /// <summary>
    /// Seconds between spawn-pattern checks in Update. It is re-rolled after each check, and a boss
    /// kill sets it to 1.
    /// </summary>
    private float monsterSpawnInterval = 2.0f;
    public float monsterSpawnMinInterval = 1.0f;
    public float monsterSpawnMaxInterval = 3.0f;
    /// <summary>
    /// Pattern size outside boss stages. Update raises it by one per difficultDistanceInterval of
    /// move distance, up to MaxLimitMonsterCount.
    /// </summary>
    public int limitMonsterCount = 4;
    public int MaxLimitMonsterCount = 7;
    /// <summary>
    /// Pattern size during a boss stage, halved when two or more bosses are counted. It grows by 2
    /// every fourth boss stage, capped at 5.
    /// </summary>
    public int BossStageLimitMonsterCount = 5;
    public float difficultDistanceInterval = 50f;
    /// <summary>
    /// Seconds per step of curMonsterDesignLevel; with 30, the level reaches 2 after 60 seconds of
    /// active play.
    /// </summary>
    public float TargetMonsterDesignTime = 30.0f;
    /// <summary>
    /// Largest allowed spread between the spawn level max and min before the min is raised.
    /// </summary>
    public int spawnMonsterLevelGap = 3;
    public float monsterLevelUpInterval = 80f;
    /// <summary>
    /// Update sets this to 3 once limitMonsterCount reaches its cap, and Reset restores the
    /// inspector value.
    /// </summary>
    public int highHpMonsterLimitCount = 2;
    /// <summary>
    /// Seconds to wait after a boss stage ends before checking for items left on the field.
    /// </summary>
    public float stopMonsterSpawnTargetTime = 1.0f;
    /// <summary>
    /// Seconds between two dequeued spawn requests, so a pattern's batch appears as a short stream
    /// rather than all at once.
    /// </summary>
    private float SpawnqueueWaitTargetTime = 0.1f;

    private int bossLevel = 1;

    /// <summary>
    /// Snapshot taken in Awake, so Reset can return to the inspector value after Update has changed
    /// it.
    /// </summary>
    private float originalMonsterSpawnInterval;

    private float monsterSpawnCurTime = 0;

    /// <summary>
    /// Count of spawns taken through PickMonster since the last Reset.
    /// </summary>
    private int totalMonsterCount = 0;

    /// <summary>
    /// Live normal monsters taken through PickMonster. Non-boss deaths lower it, and Update only
    /// starts a new pattern when it is low.
    /// </summary>
    private int curMonsterCount = 0;

    //몬스터
    public GameObject[] monsterObject;

    /// <summary>
    /// Live count per MonsterType, indexed by the enum value. The BOSS_MONSTER slot alone decides
    /// IsBossStage.
    /// </summary>
    private int[] monsterTypeCount;
    
    /// <summary>
    /// Snapshot of limitMonsterCount from Awake, restored by Reset.
    /// </summary>
    private int originalLimitMonsterCount;

    /// <summary>
    /// Lower bound of the level range for normal spawns. Unity's integer Random.Range excludes the
    /// max, so with min 1 and max 3 spawns get level 1 or 2, and when min equals max they get min.
    /// </summary>
    private int spawnMonsterCurLevelMin = 1;
    private int spawnMonsterCurLevelMax = 1;
    /// <summary>
    /// Offset added to the next bossDistanceTable entry after a boss kill. It keeps the next boss
    /// or giant at least 140 distance units past where the kill happened.
    /// </summary>
    private int fixedBossDistance = 0;

    /// <summary>
    /// Snapshot of BossStageLimitMonsterCount from Awake, restored by Reset.
    /// </summary>
    private int originalBossStageLimitCount = 0;

    //보스몬스터
    public GameObject[] bossMonsterPrefabs;
    /// <summary>
    /// One deactivated clone per boss prefab, indexed like bossMonsterPrefabs. MakeBoss reuses
    /// these clones for every stage.
    /// </summary>
    List<GameObject> bossMonsterList;

    /// <summary>
    /// Move-distance thresholds, indexed by bossMonsterSpawnLevel. Reaching one advances that
    /// level, and the new level's parity picks a boss or a giant.
    /// </summary>
    public int[] bossDistanceTable;

    private float curMonsterDesignTime = 0;
    /// <summary>
    /// Rises by one every TargetMonsterDesignTime seconds. Patterns and
    /// ConvertMonsterTypeByDesignLevel use it to unlock harder monster types.
    /// </summary>
    private int curMonsterDesignLevel = 0;

    /// <summary>
    /// Snapshot of highHpMonsterLimitCount from Awake, restored by Reset.
    /// </summary>
    private int originalHighHpMonsterLimitCount = 0;

    private float monsterLevelUpCurTime = 0;
    
    /// <summary>
    /// Number of distance difficulty steps already taken; step n fires at difficultDistanceInterval
    /// * n.
    /// </summary>
    private int normalMonsterSpawnLevel = 0;
    /// <summary>
    /// Index into bossDistanceTable of the next threshold to reach.
    /// </summary>
    private int bossMonsterSpawnLevel = 0;

    /// <summary>
    /// Starts at 1 and rises when a boss stage is cleared. Several level and boss-composition
    /// thresholds compare against it.
    /// </summary>
    private int bossClearCount = 1;

    private bool bBossStage = false;

    /// <summary>
    /// True from the last boss's death until the post-boss wait in Update ends; while it is true,
    /// Update runs nothing else.
    /// </summary>
    private bool bStopMonsterSpawn = false;

    private float stopMonsterSpawnCurTime = 0;

    /// <summary>
    /// Pooled normal clones for the current stage. A clone is free when its GameObject is inactive.
    /// </summary>
    List<GameObject> monsterList; 

    /// <summary>
    /// Prefab sets for map stages 0 to 3. firstStageMonster also serves as the fallback for any
    /// type a stage lacks.
    /// </summary>
    public GameObject[] firstStageMonster;
    public GameObject[] secondStageMonster;
    public GameObject[] thirdStageMonster;
    public GameObject[] fourthStageMonster;
    private float SpawnqueueWaitCurTime = 0;

    /// <summary>
    /// Boss stages cleared since BossStageLimitMonsterCount last grew.
    /// </summary>
    private int stageCount = 0;

    private bool bPause;

    /// <summary>
    /// False while InitializeMonster is rebuilding the pool. Update returns at once until it turns
    /// true.
    /// </summary>
    private bool bLoadComplete = false;

    /// <summary>
    /// Spawn requests produced by patterns. Update drains it one request per
    /// SpawnqueueWaitTargetTime, and a boss kill clears it.
    /// </summary>
    Queue<makeMonsterParam> makeMonsterQueue;

    /// <summary>
    /// A queued spawn: the monster type and the screen-space x to drop it at. The constructor is
    /// private, so requests are built by assigning both fields on a local.
    /// </summary>
    private struct makeMonsterParam
    {
        public MonsterBase.MonsterType type; 
        public float spawn_x;

        private makeMonsterParam(MonsterBase.MonsterType _type, float _x)
        {
            type = _type;
            spawn_x = _x;
        }
    }

    /// <summary>
    /// Restores the initial difficulty and counters and reloads the pool for the current map stage.
    /// StartCoroutine runs InitializeMonster up to its first yield before the lines below. By the
    /// time ClearMonster runs at the end, monsterList already holds only the new clones, and the
    /// boss clones are deactivated too.
    /// </summary>
    public void Reset()
    {
        bLoadComplete = false;
        StartCoroutine("InitializeMonster", GameManager.Instance.GetMapManager().GetMapStage());
        BossStageLimitMonsterCount = originalBossStageLimitCount;
        limitMonsterCount = originalLimitMonsterCount;
        spawnMonsterCurLevelMin = 1;
        spawnMonsterCurLevelMax = 1;

        monsterLevelUpCurTime = 0;

        normalMonsterSpawnLevel = 0;
        bossMonsterSpawnLevel = 0;
        bossLevel = 1;
        bossClearCount = 1;
        stageCount = 0;

        monsterSpawnInterval = originalMonsterSpawnInterval;
        monsterSpawnCurTime = 0;

        totalMonsterCount = 0;
        curMonsterCount = 0;

        curMonsterDesignTime = 0;
        curMonsterDesignLevel = 0;

        bStopMonsterSpawn = false;

        highHpMonsterLimitCount = originalHighHpMonsterLimitCount;

        // Zeroing every type slot also zeroes the boss slot, so IsBossStage is false after Reset.
        for (int i = 0; i < (int)MonsterBase.MonsterType.NUM_MONSTER_TYPE_ALL; ++i)
        {
            monsterTypeCount[i] = 0;
        }

        fixedBossDistance = 0;

        ClearMonster();
    }

	/// <summary>
	/// Takes the snapshots before Update can change the fields, and registers this manager with
	/// GameManager.
	/// </summary>
	void Awake() {
        originalLimitMonsterCount = limitMonsterCount;

        originalMonsterSpawnInterval = monsterSpawnInterval;

        originalHighHpMonsterLimitCount = highHpMonsterLimitCount;
        GameManager.Instance.SetMonsterSpawnManger(this);

        originalBossStageLimitCount = BossStageLimitMonsterCount;
	}

	/// <summary>
	/// Allocates the pool lists and queue. Reset and InitializeMonster use them, so both need Start
	/// to have run first.
	/// </summary>
	void Start () {

        monsterList = new List<GameObject>();
        bossMonsterList = new List<GameObject>();
        makeMonsterQueue = new Queue<makeMonsterParam>();
        
        monsterTypeCount = new int[(int)MonsterBase.MonsterType.NUM_MONSTER_TYPE_ALL];

        for (int i = 0; i < 4; ++i)
        {
            monsterTypeCount[i] = 0;
        }
	}
    #region PATTERN_FUNC
    /// <summary>
    /// Update picks a pattern with Random.Range(0, PATTERN_MAX_COUNT), which excludes the max, so
    /// PATTERN_MAX_COUNT must stay last or it would become a pickable pattern.
    /// </summary>
    public enum MONSTER_SPAWN_PATTERN_TYPE
    {
        PATTERN_ALL_MONSTER,
        PATTERN_HALF_RANDOM,
        PATTERN_ZOMBI_RUSH,
        PATTERN_OUTSIDE_RANDOM,
        PATTERN_OUTSIDE_ARCHER,
        PATTERN_HALF_ZOMBI,
        PATTERN_MAX_COUNT
    }

    private bool bPatternSpawnMonster = false;
    private MONSTER_SPAWN_PATTERN_TYPE monsterSpawnPatternType;
    private float PatternTargetTime = 0;
    private float PatternCurTime = 0;
    private int PatternProcessCount = 0;
    private int curPatternMonsterCount = 0;
    /// <summary>
    /// Pattern size chosen by SetMonsterSpawnPattern from limitMonsterCount or the boss-stage
    /// limit.
    /// </summary>
    private int maxPatternMonsterCount = 0;

    /// <summary>
    /// Number of waves a zombie rush fires, set per pattern by SetMonsterSpawnPattern.
    /// </summary>
    private int zombiRushCount = 1;
    /// <summary>
    /// Runs the active pattern. Each time PatternCurTime passes PatternTargetTime it pushes one wave
    /// of spawn requests onto makeMonsterQueue. It clears bPatternSpawnMonster when the pattern has
    /// no more waves. The first wave fires on the first frame after SetMonsterSpawnPattern, because
    /// that method sets PatternTargetTime to 0.
    /// </summary>
    private void MonsterSpawnPatternProcess()
    {
        if (bPatternSpawnMonster == false)
        {
            return;
        }

        PatternCurTime += Time.deltaTime;

        if(PatternCurTime > PatternTargetTime)
        {
            // The wave counter starts at 1 for the first wave, so the checks below of "< 2" mean
            // the first wave and ">= 2" mean the second.
            PatternProcessCount++;
            PatternCurTime = 0;

            float section;

            MonsterBase.MonsterType mType;

            makeMonsterParam param;
            
            int halfCount = 0;

            switch(monsterSpawnPatternType)
            {
                case MONSTER_SPAWN_PATTERN_TYPE.PATTERN_ALL_MONSTER:
                    // The monsters are spaced evenly across the screen. For example, with 4
                    // monsters the section is 0.2, so they drop at 20, 40, 60 and 80 percent of
                    // the width.
                    section = 1f / (maxPatternMonsterCount+1);
                    for (int i = 0; i < maxPatternMonsterCount; ++i)
                    {
                        // The first and last slots are always AIR_MONSTER. Middle slots depend on
                        // the design level: AIR_MONSTER at level 0, enum value 0 or 1 at levels 1
                        // to 3, and any of values 0 to 3 from level 4.
                        if(i == 0)
                        {
                            param.type = MonsterBase.MonsterType.AIR_MONSTER;
                        }
                        else if(i == maxPatternMonsterCount-1)
                        {
                            param.type = MonsterBase.MonsterType.AIR_MONSTER;
                        }
                        else
                        {
                            if (curMonsterDesignLevel < 1)
                            {
                                mType = MonsterBase.MonsterType.AIR_MONSTER;
                            }
                            else if (curMonsterDesignLevel < 4)
                            {
                                mType = (MonsterBase.MonsterType)UnityEngine.Random.Range(0, 2);
                            }
                            else
                            {
                                mType = (MonsterBase.MonsterType)UnityEngine.Random.Range(0, 4);
                            }

                            param.type = mType;
                        }

                        param.spawn_x = Screen.width * section * (i + 1);

                        makeMonsterQueue.Enqueue(param);
                    }
                    // Outside boss stages, once the design level is above 0, one extra runner is
                    // added at a random x in the middle 80 percent of the width.
                    if(IsBossStage() == false)
                    {
                        if (curMonsterDesignLevel > 0)
                        {
                            param.type = MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER;
                            param.spawn_x = UnityEngine.Random.Range(Screen.width * 0.1f, Screen.width * 0.9f);
                            makeMonsterQueue.Enqueue(param);
                        }
                    }
                    bPatternSpawnMonster = false;
                    break;
                case MONSTER_SPAWN_PATTERN_TYPE.PATTERN_HALF_RANDOM:
                    // This pattern fires two waves of half the pattern size, pushed farther
                    // outward on each wave. With size 7: halfCount is 3, the section is 0.25, and
                    // secondHalf is 1. On wave 1, index 0 drops at 0.175 of the width and index 1
                    // at 0.575; on wave 2 the shift doubles to 0.15.
                    section = (1f / (((int)(maxPatternMonsterCount * 0.5f) + 1)));
                    mType = MonsterBase.MonsterType.AIR_MONSTER;
                    // The type is picked once per wave. Every monster of the first wave shares one
                    // random type from 0 to 3, and the second wave is all AIR_MONSTER.
                    if (PatternProcessCount < 2)
                    {
                        mType = (MonsterBase.MonsterType)UnityEngine.Random.Range(0, 4);
                    }
                    halfCount = (int)(maxPatternMonsterCount * 0.5f);
                    for (int i = 0; i < halfCount; ++i)
                    {
                        int secondHalf = (int)(halfCount * 0.5f);
                        if (i < secondHalf)
                        {
                            param.spawn_x = Screen.width * section * (i + 1) - Screen.width * section * 0.3f * PatternProcessCount;
                        }
                        else
                        {
                            param.spawn_x = Screen.width * section * (i + 1) + Screen.width * section * 0.3f * PatternProcessCount;
                        }
                        
                        param.type = mType;
                        makeMonsterQueue.Enqueue(param);
                    }
                    // There are 0.65 seconds between the two waves.
                    this.PatternTargetTime = 0.65f;
                    if (PatternProcessCount >= 2)
                    {
                        bPatternSpawnMonster = false;
                    }
                    break;
                case MONSTER_SPAWN_PATTERN_TYPE.PATTERN_OUTSIDE_RANDOM:
                case MONSTER_SPAWN_PATTERN_TYPE.PATTERN_OUTSIDE_ARCHER:

                    // This is a single wave. The first half walks inward from the left edge in
                    // steps of 10 percent of the width, and the second half does the same from the
                    // right. With 4 monsters, x is 0.1, 0.2, 0.9 and 0.8 of the width.
                    int totalSpawnMonsterCount = maxPatternMonsterCount;
                    halfCount = (int)(totalSpawnMonsterCount * 0.5f);

                    // For the archer pattern, mType is ARCHER_MONSTER except at the first and
                    // last index, which are AIR_MONSTER.
                    mType = MonsterBase.MonsterType.ARCHER_MONSTER;
                    for (int i = 0; i < totalSpawnMonsterCount; ++i)
                    {
                        // The random variant re-rolls the type for each monster.
                        if(monsterSpawnPatternType == MONSTER_SPAWN_PATTERN_TYPE.PATTERN_OUTSIDE_RANDOM)
                        {
                            mType = (MonsterBase.MonsterType)UnityEngine.Random.Range(0, 4);
                        }
                        else
                        {
                            if(i == 0 || i == totalSpawnMonsterCount-1)
                            {
                                mType = MonsterBase.MonsterType.AIR_MONSTER;
                            }
                            else
                            {
                                mType = MonsterBase.MonsterType.ARCHER_MONSTER;
                            }
                        }
                        
                        if (halfCount <= i)
                        {
                            param.spawn_x = Screen.width - Screen.width * 0.1f * (i - halfCount+1);
                        }
                        else
                        {
                            param.spawn_x = Screen.width * 0.1f * (i + 1);
                        }

                        param.type = mType;
                        makeMonsterQueue.Enqueue(param);
                    }
                    bPatternSpawnMonster = false;
                    break;
                case MONSTER_SPAWN_PATTERN_TYPE.PATTERN_ZOMBI_RUSH:
                    // Each wave drops a full row of runners spread evenly. The wait before the
                    // next wave is random, from 0.9 to 1.6 seconds. The pattern ends after
                    // zombiRushCount waves.
                    section = 1f / (maxPatternMonsterCount + 1);

                    param.type = MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER;

                    for (int i = 0; i < maxPatternMonsterCount; ++i)
                    {
                        param.spawn_x = Screen.width * section * (i + 1);
                        makeMonsterQueue.Enqueue(param);
                    }

                    PatternTargetTime = UnityEngine.Random.Range(0.9f, 1.6f);
                    if (PatternProcessCount >= zombiRushCount)
                    {
                        bPatternSpawnMonster = false;
                    }
                    break;
                case MONSTER_SPAWN_PATTERN_TYPE.PATTERN_HALF_ZOMBI:
                    // Same placement as PATTERN_HALF_RANDOM, but the first wave is runners, the
                    // second is AIR_MONSTER, and the waves are 0.8 seconds apart.
                    section = (1f / (((int)(maxPatternMonsterCount * 0.5f) + 1)));
                    mType = MonsterBase.MonsterType.AIR_MONSTER;
                    if (PatternProcessCount < 2)
                    {
                        mType = MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER;
                    }
                    halfCount = (int)(maxPatternMonsterCount * 0.5f);
                    for (int i = 0; i < halfCount; ++i)
                    {
                        int secondHalf = (int)(halfCount * 0.5f);
                        if (i < secondHalf)
                        {
                            param.spawn_x = Screen.width * section * (i + 1) - Screen.width * section * 0.3f * PatternProcessCount;
                        }
                        else
                        {
                            param.spawn_x = Screen.width * section * (i + 1) + Screen.width * section * 0.3f * PatternProcessCount;
                        }

                        param.type = mType;
                        makeMonsterQueue.Enqueue(param);
                    }
                    PatternTargetTime = 0.8f;
                    if (PatternProcessCount >= 2)
                    {
                        bPatternSpawnMonster = false;
                    }
                    break;
            }

            Debug.Log(monsterSpawnPatternType);
            Debug.Log(maxPatternMonsterCount);
        }
    }

    /// <summary>
    /// Arms a pattern and resets its counters. With PatternTargetTime at 0, the first wave fires on
    /// the next MonsterSpawnPatternProcess call. During a boss stage with two or more bosses
    /// counted, the size is halved and truncated: a limit of 5 gives 2.
    /// </summary>
    private void SetMonsterSpawnPattern(MONSTER_SPAWN_PATTERN_TYPE type)
    {
        bPatternSpawnMonster = true;
        monsterSpawnPatternType = type;

        PatternCurTime = 0;
        PatternTargetTime = 0;
        PatternProcessCount = 0;
        curPatternMonsterCount = 0;

        int targetLimitMonsterCount = limitMonsterCount;

        if(IsBossStage())
        {
            if (monsterTypeCount[(int)MonsterBase.MonsterType.BOSS_MONSTER] >= 2)
            {
                targetLimitMonsterCount = (int)(BossStageLimitMonsterCount * 0.5f);
            }
            else
            {
                targetLimitMonsterCount = BossStageLimitMonsterCount;
            }
        }

        maxPatternMonsterCount = targetLimitMonsterCount;

        // Rush wave count by design level: one below 3, two at 3 or 4, and 2 or 3 from level 5,
        // since the integer Random.Range excludes 4. A three-wave rush with more than 5 monsters
        // per wave is set to 6 per wave.
        if(type == MONSTER_SPAWN_PATTERN_TYPE.PATTERN_ZOMBI_RUSH)
        {
            if(curMonsterDesignLevel < 3)
            {
                zombiRushCount = 1;
            }
            else if(curMonsterDesignLevel < 5)
            {
                zombiRushCount = 2;
            }
            else
            {
                zombiRushCount = UnityEngine.Random.Range(2, 4);
            }

            if(maxPatternMonsterCount > 5)
            {
                if(zombiRushCount == 3)
                {
                    maxPatternMonsterCount = 6;
                }
            }
        }
    }

    #endregion

    void Update()
    {
        // Nothing runs until the game has started and the pool has finished loading.
        if(GameManager.Instance.bGameStart == false || bLoadComplete == false)
        {
            return;
        }

        // After a boss stage, this waits stopMonsterSpawnTargetTime. It keeps restarting the wait
        // while DropItemManager reports items on the field. Once no items remain, it reloads the
        // pool for the new map stage and calls StageClear. Every frame of the wait returns early,
        // so timers and spawning below are frozen.
        if(bStopMonsterSpawn)
        {
            stopMonsterSpawnCurTime += Time.deltaTime;

            if(stopMonsterSpawnTargetTime < stopMonsterSpawnCurTime)
            {
                if(GameManager.Instance.GetDropItemManager().IsFieldItem() == true)
                {
                    stopMonsterSpawnCurTime = 0;
                    return;
                }
                else
                {
                    bStopMonsterSpawn = false;
                    stopMonsterSpawnCurTime = 0;
                    StartCoroutine("InitializeMonster", GameManager.Instance.GetMapManager().GetMapStage());
                    bLoadComplete = false;
                    GameManager.Instance.StageClear();
                }
            }
            else
            {
                return;
            }
        }

        // A pause freezes everything below, but the post-boss wait above still advances.
        if (bPause)
        {
            return;
        }

        // Distance progression runs only outside boss stages. With table [100, 200, 300]: at 100
        // the level becomes 1 (odd), so a giant spawns; at 200 it becomes 2 (even), so a boss
        // spawns; at 300 it becomes 3, which is not below the length, so nothing spawns and
        // progression stops. A giant does not start a boss stage because it is counted under its
        // own type.
        if(IsBossStage() == false && bossMonsterSpawnLevel < bossDistanceTable.Length)
        {
            if (bossDistanceTable[bossMonsterSpawnLevel] + fixedBossDistance <= GameManager.Instance.GetMoveDistance())
            {
                if (++bossMonsterSpawnLevel < bossDistanceTable.Length)
                {
                    if (bossMonsterSpawnLevel % 2 == 0)
                    {
                        MakeBoss(GameManager.Instance.GetMapManager().GetMapStage());
                    }
                    else
                    {
                        MakeGiantMonster();
                    }
                }
            }
        }

        curMonsterDesignTime += Time.deltaTime;
        if(curMonsterDesignTime > TargetMonsterDesignTime)
        {
            curMonsterDesignTime = 0;
            curMonsterDesignLevel++;
        }

        // The wait timer only runs while requests are queued and resets after each spawn, so the
        // first request of a new batch spawns a little over 0.1 seconds later.
        if(makeMonsterQueue.Count > 0)
        {
            SpawnqueueWaitCurTime += Time.deltaTime;
            if(SpawnqueueWaitCurTime > SpawnqueueWaitTargetTime)
            {
                makeMonsterParam param = makeMonsterQueue.Dequeue();

                MakeMonster(param.type, param.spawn_x);

                SpawnqueueWaitCurTime = 0;
            }
        }

        MonsterSpawnPatternProcess();

        monsterSpawnCurTime += Time.deltaTime;
        // While a pattern is active the timer keeps growing, so this check repeats each frame
        // until the pattern ends. Then the interval is re-rolled, using integer Random.Range(4, 6)
        // in boss stages, which gives 4 or 5 seconds. A new pattern starts only if few monsters
        // are alive; otherwise the manager waits another full interval.
        if (monsterSpawnInterval <= monsterSpawnCurTime)
        {
            if(bPatternSpawnMonster == false)
            {
                monsterSpawnCurTime = 0;

                if(IsBossStage() == false)
                {
                    monsterSpawnInterval = UnityEngine.Random.Range(monsterSpawnMinInterval, monsterSpawnMaxInterval);
                }
                else
                {
                    monsterSpawnInterval = UnityEngine.Random.Range(4, 6);
                }

                // With two or more bosses counted, a pattern may start while 1 normal monster is
                // alive (during the first two clears) or 2 (later). Otherwise, at most 1 normal
                // monster may be alive.
                if(monsterTypeCount[(int)MonsterBase.MonsterType.BOSS_MONSTER] >= 2)
                {
                    int bossStageCheckCount = 2;
                    if(bossClearCount <= 2)
                    {
                        bossStageCheckCount = 1;
                    }

                    if (curMonsterCount <= bossStageCheckCount)
                    {
                        SetMonsterSpawnPattern((MONSTER_SPAWN_PATTERN_TYPE)UnityEngine.Random.Range(0, (int)MONSTER_SPAWN_PATTERN_TYPE.PATTERN_MAX_COUNT));
                    }
                }
                else
                {
                    if (curMonsterCount <= 1)
                    {
                        SetMonsterSpawnPattern((MONSTER_SPAWN_PATTERN_TYPE)UnityEngine.Random.Range(0, (int)MONSTER_SPAWN_PATTERN_TYPE.PATTERN_MAX_COUNT));
                    }
                }
            }
        }

        // With an interval of 50 and a cap of 7 starting from 4, the limit becomes 5 at distance
        // 50, 6 at 100, and 7 at 150, where highHpMonsterLimitCount becomes 3. Only one step fires
        // per frame. The step counter keeps rising past the cap while the limit stays clamped.
        if (GameManager.Instance.GetMoveDistance() >= (difficultDistanceInterval * (normalMonsterSpawnLevel + 1)))
        {
            limitMonsterCount++;
            normalMonsterSpawnLevel++;
            if (limitMonsterCount >= MaxLimitMonsterCount)
            {
                limitMonsterCount = MaxLimitMonsterCount;
                highHpMonsterLimitCount = 3;
            }
        }

        // Every monsterLevelUpInterval seconds, the level max rises by one, and the min follows
        // once the spread exceeds spawnMonsterLevelGap. With a gap of 3 and min 1, max 5 gives a
        // spread of 4, so min becomes 2. Above boss level 6, both shift one more.
        monsterLevelUpCurTime += Time.deltaTime;
        if ( monsterLevelUpCurTime > monsterLevelUpInterval)
        {
            monsterLevelUpCurTime = 0;

            spawnMonsterCurLevelMax++;
            if (spawnMonsterCurLevelMax - spawnMonsterCurLevelMin > spawnMonsterLevelGap)
            {
                spawnMonsterCurLevelMin++;
            }

            if(bossLevel > 6)
            {
                spawnMonsterCurLevelMax++;
                spawnMonsterCurLevelMin++;
            }
        }
    }

    public int GetBossLevel()
    {
        return bossLevel;
    }

    /// <summary>
    /// Returns bossClearCount, which starts at 1 rather than 0.
    /// </summary>
    public int GetStageClearCount()
    {
        return bossClearCount;
    }

    /// <summary>
    /// True once InitializeMonster has finished building the pool.
    /// </summary>
    public bool IsInitializeMonster()
    {
        return bLoadComplete;
    }
    
    /// <summary>
    /// Rebuilds the normal pool for a map stage from 0 to 3; any other value starts from an empty
    /// list. It yields one frame per clone to spread the instantiation cost. Three 10-clone prefabs
    /// plus one runner prefab take 46 frames. Each clone is deactivated through VirtualDestroy
    /// right after creation, so it starts free.
    /// </summary>
    private IEnumerator InitializeMonster(int mapType)
    {
        foreach (GameObject _ob in monsterList)
        {
            Destroy(_ob);
        }
        monsterList.Clear();
        System.GC.Collect();

        List<GameObject> loadMonster = new List<GameObject>();

        switch (mapType)
        {
            case 0:
                foreach(GameObject _ob in firstStageMonster)
                {
                    loadMonster.Add(_ob);
                }
                break;
            case 1:
                foreach (GameObject _ob in secondStageMonster)
                {
                    loadMonster.Add(_ob);
                }
                break;
            case 2:
                foreach (GameObject _ob in thirdStageMonster)
                {
                    loadMonster.Add(_ob);
                }
                break;
            case 3:
                foreach (GameObject _ob in fourthStageMonster)
                {
                    loadMonster.Add(_ob);
                }
                break;
        }

        // For each normal type index the stage's set lacks, every firstStageMonster prefab of that
        // type is added. This lets pattern requests for any such type still find a clone.
        for(int i = 0; i < (int)MonsterBase.MonsterType.NUM_NORMAL_MONSTER; ++i)
        {
            bool InMonster = false;
            foreach (GameObject _ob in loadMonster)
            {
                if ((int)_ob.GetComponent<MonsterBase>().monsterType == i)
                {
                    InMonster = true;
                    break;
                }
            }

            if(InMonster == false)
            {
                foreach (GameObject _ob in firstStageMonster)
                {
                    if((int)_ob.GetComponent<MonsterBase>().monsterType == i)
                    {
                        loadMonster.Add(_ob);
                    }
                }
            }
        }

        foreach (GameObject _ob in loadMonster)
        {
            int createCount = MAX_MONSTER_COUNT;
            if(_ob.GetComponent<MonsterBase>().monsterType == MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER)
            {
                createCount = 16;
            }

            for (int i = 0; i < createCount; ++i)
            {
                GameObject clone = Instantiate(_ob) as GameObject;
                clone.GetComponent<MonsterBase>().VirtualDestroy();
                monsterList.Add(clone);
                yield return null;
            }
        }

        // Boss clones survive stage reloads because only monsterList is destroyed above, so they
        // are built on the first load only.
        if(bossMonsterList.Count == 0)
        {
            for (int i = 0; i < bossMonsterPrefabs.Length; ++i)
            {
                GameObject _boss = Instantiate(bossMonsterPrefabs[i]) as GameObject;
                _boss.GetComponent<MonsterBase>().VirtualDestroy();
                bossMonsterList.Add(_boss);
                yield return null;
            }
        }

        bLoadComplete = true;
        Debug.Log("monster load complete");
    }

    /// <summary>
    /// Finds the first inactive clone with the requested index, activates it at pos and counts it.
    /// It returns null when every matching clone is active or none exists, and the callers then
    /// skip the spawn.
    /// </summary>
    private GameObject PickMonster(MonsterBase.MonsterIndex _monsterIndex, Vector3 pos)
    {
        foreach (GameObject _ob in monsterList)
        {
            if (_ob.active == false)
            {
                MonsterBase mb = _ob.GetComponent<MonsterBase>();
                if (mb.monsterIndex == _monsterIndex)
                {
                    totalMonsterCount++;
                    curMonsterCount++;

                    mb.VirtualCreate(pos);
                    return _ob;
                }
            }
        }
        
        return null;
    }
    /// <summary>
    /// Same lookup as PickMonster, but it leaves totalMonsterCount and curMonsterCount unchanged.
    /// </summary>
    private GameObject PickMonsterForGiant(MonsterBase.MonsterIndex _monsterIndex , Vector3 pos)
    {
        foreach (GameObject _ob in monsterList)
        {
            if (_ob.active == false)
            {
                MonsterBase mb = _ob.GetComponent<MonsterBase>();
                if (mb.monsterIndex == _monsterIndex)
                {
                    mb.VirtualCreate(pos);
                    return _ob;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Pushes every pooled normal clone within 50 world units of the player directly away from the
    /// player. Boss clones are not affected.
    /// </summary>
    public void AllMonsterKnockBack()
    {
        foreach (GameObject _ob in monsterList)
        {
            if((_ob.transform.position-GameManager.Instance.GetPlayerPosition()).magnitude < 50.0f)
            {
                Vector3 dir = _ob.transform.position - GameManager.Instance.GetPlayerPosition();
                dir.Normalize();
                _ob.GetComponent<MonsterBase>().SetKnockBack(dir);
            }
        }
    }

    /// <summary>
    /// Runs MonsterBase's death handling on each active normal and boss clone.
    /// </summary>
    public void AllMonsterDestroy()
    {
        foreach (GameObject _ob in monsterList)
        {
            if (_ob.active)
            {
                _ob.GetComponent<MonsterBase>().DestroyProcess();
            }
        }

        foreach (GameObject _ob in bossMonsterList)
        {
            if (_ob.active)
            {
                _ob.GetComponent<MonsterBase>().DestroyProcess();
            }
            
        }
    }

    /// <summary>
    /// Deactivates every normal and boss clone through VirtualDestroy without touching any
    /// counters.
    /// </summary>
    public void ClearMonster()
    {
        foreach (GameObject _ob in monsterList)
        {
            _ob.GetComponent<MonsterBase>().VirtualDestroy();
        }

        foreach (GameObject _ob in bossMonsterList)
        {
            _ob.GetComponent<MonsterBase>().VirtualDestroy();
        }
    }

    /// <summary>
    /// Drops a monster at a random x within the middle 80 percent of the screen, 100 pixels above
    /// the top edge, flattened to z 0. The type is first adjusted for design level, then mapped to
    /// a stage-specific index. This overload also adds the spawn to monsterTypeCount.
    /// </summary>
    private void MakeMonster(MonsterBase.MonsterType type)
    {
        Camera camera = GameManager.Instance.GetMainCamera();
        float section = camera.GetScreenWidth() * 0.1f;
        float sectionMax = camera.GetScreenWidth() - section;
        Vector3 screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 100.0f, 0.0f);
        screenPos = camera.ScreenToWorldPoint(screenPos);
        screenPos.z = 0;

        GameObject _ob = PickMonster(ConvertMonsterIndexByMonsterType(ConvertMonsterTypeByDesignLevel(type)), screenPos);
        if( _ob == null)
        {
            return;
        }
        _ob.transform.position = screenPos;

        _ob.GetComponent<MonsterBase>().SetLevel(UnityEngine.Random.Range(spawnMonsterCurLevelMin, spawnMonsterCurLevelMax));
        
        monsterTypeCount[(int)_ob.GetComponent<MonsterBase>().monsterType]++;
    }

    /// <summary>
    /// Spawns a giant from the normal pool. After more than three clears it also adds a giant
    /// center attacker, and both use spawnMonsterCurLevelMin - 2, but at least 1. Before that,
    /// only the air giant spawns, at spawnMonsterCurLevelMax. Both are counted in monsterTypeCount
    /// under their own types.
    /// </summary>
    private void MakeGiantMonster()
    {
        Debug.Log("Giant Boss Spawn");
        Camera camera = GameManager.Instance.GetMainCamera();
        float section = camera.GetScreenWidth() * 0.1f;
        float sectionMax = camera.GetScreenWidth() - section;
        Vector3 screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 100.0f, 0.0f);
        screenPos = camera.ScreenToWorldPoint(screenPos);
        screenPos.z = 0;

        if(bossClearCount > 3)
        {
            // The center-attack giant is picked first. If none is free, the method logs and
            // returns before the air giant. At design level 0, the type conversion turns this
            // giant into a runner.
            GameObject giantMonster_Center = PickMonsterForGiant(ConvertMonsterIndexByMonsterType(ConvertMonsterTypeByDesignLevel(MonsterBase.MonsterType.CENTER_ATTACK_MONSTER)), screenPos);
            if (giantMonster_Center == null)
            {
                Debug.LogError("giant monster is null");
                return;
            }
            giantMonster_Center.transform.position = screenPos;
            giantMonster_Center.GetComponent<MonsterBase>().SetGiantLevel(Math.Max(1, spawnMonsterCurLevelMin - 2));
            monsterTypeCount[(int)giantMonster_Center.GetComponent<MonsterBase>().monsterType]++;
        }

        GameObject giantMonster = PickMonsterForGiant(ConvertMonsterIndexByMonsterType(ConvertMonsterTypeByDesignLevel(MonsterBase.MonsterType.AIR_MONSTER)), screenPos);
        if(giantMonster == null)
        {
            Debug.LogError("giant monster is null");
            return;
        }
        giantMonster.transform.position = screenPos;

        // With spawnMonsterCurLevelMin 5, the giants get level 3; with min 2 or less, they get
        // level 1.
        if(bossClearCount > 3)
        {
            giantMonster.GetComponent<MonsterBase>().SetGiantLevel(Math.Max(1, spawnMonsterCurLevelMin - 2));
        }
        else
        {
            giantMonster.GetComponent<MonsterBase>().SetGiantLevel(spawnMonsterCurLevelMax);
        }
        
        monsterTypeCount[(int)giantMonster.GetComponent<MonsterBase>().monsterType]++;
    }
    /// <summary>
    /// Downgrades types while the design level is low. At level 0, CENTER_ATTACK becomes a runner
    /// and ARCHER becomes enum value 0 or 1. At level 1, only ARCHER is replaced. From level 2, the
    /// type passes through unchanged.
    /// </summary>
    private MonsterBase.MonsterType ConvertMonsterTypeByDesignLevel(MonsterBase.MonsterType type)
    {
        if (curMonsterDesignLevel < 1)
        {
            switch (type)
            {
                case MonsterBase.MonsterType.CENTER_ATTACK_MONSTER:
                    type = MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER;
                    break;
                case MonsterBase.MonsterType.ARCHER_MONSTER:
                    type = (MonsterBase.MonsterType)UnityEngine.Random.Range(0, 2);
                    break;
            }
        }
        else if (curMonsterDesignLevel < 2)
        {
            switch (type)
            {
                case MonsterBase.MonsterType.ARCHER_MONSTER:
                    type = (MonsterBase.MonsterType)UnityEngine.Random.Range(0, 2);
                    break;
            }
        }

        return type;
    }

    /// <summary>
    /// Returns the index of the first prefab of this type in the current stage's set, then falls
    /// back to firstStageMonster. Stage 0 goes straight to the fallback. If neither set has the
    /// type, it logs an error and returns ANGRY_BIRD.
    /// </summary>
    private MonsterBase.MonsterIndex ConvertMonsterIndexByMonsterType(MonsterBase.MonsterType type)
    {
        int _mapIndex = GameManager.Instance.GetMapManager().GetMapStage();

        switch(_mapIndex)
        {
            case 0:
                break;
            case 1:
                foreach(GameObject _ob in secondStageMonster)
                {
                    MonsterBase mb = _ob.GetComponent<MonsterBase>();
                    if(mb.monsterType == type)
                    {
                        return mb.monsterIndex;
                    }
                }
                break;
            case 2:
                foreach (GameObject _ob in thirdStageMonster)
                {
                    MonsterBase mb = _ob.GetComponent<MonsterBase>();
                    if (mb.monsterType == type)
                    {
                        return mb.monsterIndex;
                    }
                }
                break;
            case 3:
                foreach (GameObject _ob in fourthStageMonster)
                {
                    MonsterBase mb = _ob.GetComponent<MonsterBase>();
                    if (mb.monsterType == type)
                    {
                        return mb.monsterIndex;
                    }
                }
                break;
        }

        foreach (GameObject _ob in firstStageMonster)
        {
            MonsterBase mb = _ob.GetComponent<MonsterBase>();
            if (mb.monsterType == type)
            {
                return mb.monsterIndex;
            }
        }

        Debug.LogError("stageMonster Type Null");
        return MonsterBase.MonsterIndex.ANGRY_BIRD;
    }

    /// <summary>
    /// Spawns a queued request at the given screen x, 50 pixels above the top edge, flattened to z
    /// 0. Unlike the other overload, it does not add to monsterTypeCount.
    /// </summary>
    private void MakeMonster(MonsterBase.MonsterType type, float spawn_screen_pos_x)
    {
        Camera camera = GameManager.Instance.GetMainCamera();
        
        Vector3 screenPos = new Vector3(spawn_screen_pos_x, camera.GetScreenHeight() + 50.0f, 0.0f);
        screenPos = camera.ScreenToWorldPoint(screenPos);
        screenPos.z = 0;

        GameObject _ob = PickMonster(ConvertMonsterIndexByMonsterType(ConvertMonsterTypeByDesignLevel(type)), screenPos);
        if (_ob == null)
        {
            return;
        }
        _ob.transform.position = screenPos;

        _ob.GetComponent<MonsterBase>().SetLevel(UnityEngine.Random.Range(spawnMonsterCurLevelMin, spawnMonsterCurLevelMax));
    }

    /// <summary>
    /// A boss stage lasts as long as any BOSS_MONSTER is counted alive.
    /// </summary>
    public bool IsBossStage()
    {
        return monsterTypeCount[(int)MonsterBase.MonsterType.BOSS_MONSTER] > 0;
    }

    /// <summary>
    /// type is the map stage, from 0 to 3, and it picks which boss clones to activate at bossLevel,
    /// each at its own random x at z -0.1. Up to four clears: stages 0 to 2 spawn the boss at that
    /// index, and stage 3 spawns bosses 0 and 1. After four clears: stage 0 spawns 0 and 2, stage 1
    /// spawns 1 and 2, stage 2 spawns 2 and 0, and stage 3 spawns all three. Each activation adds
    /// one to monsterTypeCount, which switches Update and SetMonsterSpawnPattern to their
    /// multi-boss limits.
    /// </summary>
    private void MakeBoss(int type)
    {
        Debug.Log("Boss Spawn");
        Camera camera = GameManager.Instance.GetMainCamera();
        float section = camera.GetScreenWidth() * 0.1f;
        float sectionMax = camera.GetScreenWidth() - section;
        Vector3 screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
        screenPos = camera.ScreenToWorldPoint(screenPos);
        screenPos.z = -0.1f;
        
        if (bossClearCount > 4)
        {
            if (type == 0)
            {
                bossMonsterList[0].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[0].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[type].GetComponent<MonsterBase>().monsterType]++;

                screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
                screenPos = camera.ScreenToWorldPoint(screenPos);
                screenPos.z = -0.1f;

                bossMonsterList[2].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[2].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[1].GetComponent<MonsterBase>().monsterType] += 1;
            }
            else if (type == 1)
            {
                bossMonsterList[1].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[1].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[type].GetComponent<MonsterBase>().monsterType]++;

                screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
                screenPos = camera.ScreenToWorldPoint(screenPos);
                screenPos.z = -0.1f;
                bossMonsterList[2].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[2].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[2].GetComponent<MonsterBase>().monsterType] += 1;
            }
            else if (type == 2)
            {
                bossMonsterList[2].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[2].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[type].GetComponent<MonsterBase>().monsterType]++;

                screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
                screenPos = camera.ScreenToWorldPoint(screenPos);
                screenPos.z = -0.1f;
                bossMonsterList[0].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[0].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[0].GetComponent<MonsterBase>().monsterType]++;
            }
            else if (type == 3)
            {
                bossMonsterList[0].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[0].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[0].GetComponent<MonsterBase>().monsterType]++;
                
                screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
                screenPos = camera.ScreenToWorldPoint(screenPos);
                screenPos.z = -0.1f;
                bossMonsterList[1].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[1].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[1].GetComponent<MonsterBase>().monsterType]++;
                
                screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
                screenPos = camera.ScreenToWorldPoint(screenPos);
                screenPos.z = -0.1f;
                bossMonsterList[2].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[2].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[2].GetComponent<MonsterBase>().monsterType] += 1;
            }
        }
        else
        {
            if (type == 3)
            {
                bossMonsterList[0].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[0].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[0].GetComponent<MonsterBase>().monsterType]++;

                screenPos = new Vector3(UnityEngine.Random.Range(section, sectionMax), camera.GetScreenHeight() + 50.0f, 0.0f);
                screenPos = camera.ScreenToWorldPoint(screenPos);
                screenPos.z = -0.1f;
                bossMonsterList[1].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[1].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[1].GetComponent<MonsterBase>().monsterType] += 1;
            }
            else
            {
                bossMonsterList[type].GetComponent<MonsterBase>().VirtualCreate(screenPos);
                bossMonsterList[type].GetComponent<MonsterBase>().SetLevel(bossLevel);
                monsterTypeCount[(int)bossMonsterList[type].GetComponent<MonsterBase>().monsterType]++;
            }
        }

        bBossStage = true;
    }

    /// <summary>
    /// Must be called once per death. It deactivates the clone and lowers its type count. A
    /// non-boss death also lowers curMonsterCount. A boss death that leaves no boss counted ends
    /// the stage.
    /// </summary>
    public void NotifyDestroyMonster(GameObject monster)
    {
        monster.GetComponent<MonsterBase>().VirtualDestroy();
        monsterTypeCount[(int)monster.GetComponent<MonsterBase>().monsterType]--;
        
        if (monster.GetComponent<MonsterBase>().monsterType == MonsterBase.MonsterType.BOSS_MONSTER)
        {
            if (!IsBossStage())
            {
                GameManager.Instance.GetPlayer().RecoveryMana();
                // Only when bossMonsterSpawnLevel is even does the kill advance the map, record
                // the boss kill and the clear, and raise bossClearCount. From the fourth clear on,
                // it also raises the levels.
                if (bossMonsterSpawnLevel % 2 == 0)
                {
                    GameManager.Instance.GetMapManager().NextMap();
                    GameManager.Instance.GetStatisticsManager().AddBossKill();
                    bossClearCount++;

                    GameManager.Instance.GetStatisticsManager().AddStageClear();

                    if (bossClearCount > 3)
                    {
                        spawnMonsterCurLevelMax++;
                        spawnMonsterCurLevelMin++;
                        bossLevel++;
                    }
                }

                // Clearing the field, the queue and enemy missiles and setting bStopMonsterSpawn
                // hands control to the post-boss wait in Update. The 1-second interval means a
                // pattern can start soon after that wait ends.
                AllMonsterDestroy();

                bBossStage = false;
                bStopMonsterSpawn = true;
                monsterSpawnInterval = 1.0f;
                monsterSpawnCurTime = 0;
                makeMonsterQueue.Clear();
                GameManager.Instance.GetMissileManager().EnemyMissileAllDestroy();

                stageCount++;
				
                // Above 6 the boss level steps by two: 5 becomes 6, but 6 becomes 8.
                bossLevel++;
                if (bossLevel > 6)
                {
                    bossLevel++;
                }

                // Late clears add extra level steps: one more from clear 13, two from 17, and
                // three from 21.
                if (bossClearCount > 12)
                {
                    spawnMonsterCurLevelMax++;
                    spawnMonsterCurLevelMin++;
                    bossLevel++;
                }
                
                if (bossClearCount > 16)
                {
                    spawnMonsterCurLevelMax++;
                    spawnMonsterCurLevelMin++;
                    bossLevel++;
                }
                if(bossClearCount > 20)
                {
                    spawnMonsterCurLevelMax++;
                    spawnMonsterCurLevelMin++;
                    bossLevel++;
                }

                // After every fourth boss stage, the boss-stage pattern size grows by 2, capped at
                // 5, and the counter restarts.
                if(stageCount > 3)
                {
                    BossStageLimitMonsterCount += 2;
                    if(BossStageLimitMonsterCount > 5)
                    {
                        BossStageLimitMonsterCount = 5;
                    }
                    stageCount = 0;
                }

                // This pushes the next threshold to at least 140 past the current distance. With a
                // table entry of 300 at distance 250, the offset is 390 minus 300, which is 90, so
                // the next threshold becomes 390. With an entry of 500, the offset is 0.
                if(bossDistanceTable[bossMonsterSpawnLevel] <= GameManager.Instance.GetMoveDistance() + 140.0f)
                {
                    int distance = (int)(GameManager.Instance.GetMoveDistance() + 140.0f) - bossDistanceTable[bossMonsterSpawnLevel];
                    fixedBossDistance = distance;
                }
                else
                {
                    fixedBossDistance = 0;
                }
            }
        }
        else
        {
            curMonsterCount--;
            
        }
    }

    /// <summary>
    /// Freezes Update below the post-boss wait until Resume.
    /// </summary>
    public void Pause()
    {
        bPause = true;
    }

    public bool IsPause()
    {
        return bPause;
    }

    public void Resume()
    {
        bPause = false;
    }
}
