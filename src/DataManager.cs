/*
 * Holds the game's saved player state in one persistent singleton and writes each change through
 * ES2 into encrypted PlayerPrefs entries, grouped under option, per-character and user file names.
 * Awake sizes the three upgrade arrays before Load runs, so CharacterLoad can copy shorter saved
 * arrays into them. Load reads the character, user and option groups in that order, and Save
 * writes statistics, options, the current character and user data. Play tickets refill with time:
 * Start, resuming from pause, and a half-second coroutine compare the elapsed time against an
 * 8-minute period and restart the clock whenever a ticket is granted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Indexes the per-character upgrade arrays; UPGRADE_COUNT is 7 and is used as the array
    /// length, so any new upgrade must go before it.
    /// </summary>
    public enum UPGRADE_TYPE
    {
        UPGRADE_POWER = 0,
        UPGRADE_CRITICAL_RATE,
        UPGRADE_MAX_MANA,
        UPGRADE_MANA_REGENERATION,
        UPGRADE_ITEM,
        UPGRADE_EXP,
        UPGRADE_SPECIAL_DAMAGE_UP,
        UPGRADE_COUNT
    }

    /// <summary>
    /// Backing field for Instance; stays null until the property first finds or creates a
    /// DataManager.
    /// </summary>
    static DataManager _instance = null;
    /// <summary>
    /// These names group entries; every entry goes through GetES2setting, so the tag picks the
    /// value inside each group.
    /// </summary>
    const string OPTION_FILE_NAME = "option.moon";
    const string KNIGHT_FILE_NAME = "knight.moon";
    const string ARCHER_FILE_NAME = "archer.moon";
    const string MAGICIAN_FILE_NAME = "magician.moon";
    const string USER_FILE_NAME = "user.moon";
    const string VERSION = "version.moon";
    const int CUR_VERSION = 1;

    /// <summary>
    /// Upper bound for play tickets refilled by time; AddPlayTicket can go past it,
    /// AddPlayTicketByTime and RecoveryPlayTicket cannot.
    /// </summary>
    const int MAX_PLAY_TICKET = 6;

    /// <summary>
    /// Written next to each character's upgrade array by CharacterSave.
    /// </summary>
    int version = 1;
    bool bSfx = true;
    bool bMusic = true;
    bool bVibrate = true;
    /// <summary>
    /// Options control speed; a first run with no option file sets it to 2 in OptionLoad, replacing
    /// this 3.
    /// </summary>
    byte control = 3;

    /// <summary>
    /// Kept as is on a first run, because UserDataLoad's new-file branch does not reset it before
    /// UserDataSave writes it.
    /// </summary>
    int crystal_count = 8888888;
    /// <summary>
    /// Raw selected character; values of 100 and above are folded back by GetCurrentCharacterBase.
    /// </summary>
    byte character_index = 0;

    bool bRequestPermission;
    bool bFacebookConnected = false; 
    bool bGoogleLogin;
    bool bLikeIt;
    bool bFirstLogin = true;
    bool bFirstStart = false;
    bool bKiiCloudAccount = false;

    /// <summary>
    /// Start of the current ticket-refill period. It is compared against DateTime.UtcNow, and the
    /// saved form is the raw tick count.
    /// </summary>
    System.DateTime latestGameplayTime;
    /// <summary>
    /// Day of the month, not a full date, so comparisons against it only see the day number.
    /// </summary>
    int lastPlayDay = 0;
    /// <summary>
    /// Set to -1 when nothing is saved, which never equals a day of the month.
    /// </summary>
    int giveRivalBonusDay = 0;
    int myDailyScore = 0;
    int latestWeek;
    bool bRecordCheck;
    bool bUpdate110 = false;

    string kiiCloudAccount = string.Empty;
    string kiiCloudPassword = string.Empty;
    int rivalScore = 15000;

    /// <summary>
    /// One byte grade per UPGRADE_TYPE slot for each character, allocated in Awake and possibly
    /// replaced whole by CharacterLoad.
    /// </summary>
    byte[] knightData;
    byte[] archerData;
    byte[] magicianData;

    long pictureUpdateTime;

    string giftOnMemberSession = string.Empty;//기프톤 세션
    string giftOnMemberId = string.Empty;//기프톤 ID
    string giftOnMemberNumber = string.Empty;//기프톤 휴대폰 번호

    /// <summary>
    /// Shared list of unlocked character and skin indexes as bytes; created only by UserDataLoad,
    /// so it is null until Load has run.
    /// </summary>
    List<byte> characterUnlockData;

    long kiiUpdateTime;
    /// <summary>
    /// Score per user number; AddKiiUserScore uses Dictionary.Add, so a repeated key throws unless
    /// ClearKiiUserScore ran first.
    /// </summary>
    Dictionary<string, int> kiiUserScoreList;

    //playticket Manager
    int playTicket = MAX_PLAY_TICKET;

    void Awake()
    {
        // Keeps this component alive across scene loads so the loaded state is not lost.
        DontDestroyOnLoad(this);
        kiiUserScoreList = new Dictionary<string, int>();

        // Arrays must exist before Load, because CharacterLoad copies into them when a saved array
        // is shorter than UPGRADE_COUNT.
        knightData = new byte[(int)UPGRADE_TYPE.UPGRADE_COUNT];
        archerData = new byte[(int)UPGRADE_TYPE.UPGRADE_COUNT];
        magicianData = new byte[(int)UPGRADE_TYPE.UPGRADE_COUNT];

		for(int i=0; i<(int)UPGRADE_TYPE.UPGRADE_COUNT; i++)
			knightData[i] = 0;

		for(int i=0; i<(int)UPGRADE_TYPE.UPGRADE_COUNT; i++)
			archerData[i] = 0;

		for(int i=0; i<(int)UPGRADE_TYPE.UPGRADE_COUNT; i++)
			magicianData[i] = 0;

        character_index = 0;

        // int Random.Range excludes the maximum, giving 13000 to 16999; UserDataLoad may overwrite
        // it with a saved value.
        rivalScore = UnityEngine.Random.Range(13000, 17000);

        Load();
    }

    void Start()
    {
        Debug.Log("playticket Check");
        // Catch-up for time spent outside the game: whole 8-minute periods become tickets. For
        // example, 20 minutes gives 2.5, which truncates to 2. The clock then restarts from now,
        // so the leftover 4 minutes is not carried over.
        if (playTicket < MAX_PLAY_TICKET)
        {
            double time = GetElapseSecond()/60.0;
            Debug.Log(time);
            if (time >= 8)
            {
                double ticketGet = time / 8.0;

                AddPlayTicketByTime((int)ticketGet);
                SaveLastestGamePlayTime();
            }

        }
        // Started by name so the coroutine runs for this component's lifetime and grants single
        // tickets while the game is open.
        StartCoroutine("CheckPlayTicketTime");
    }

    void OnApplicationPause(bool _enable)
    {
        // A false flag means the app is resuming, so the same catch-up as Start runs here.
        if (!_enable)
        {
            Debug.Log("playticket Check");
            if (playTicket < MAX_PLAY_TICKET)
            {
                double time = GetElapseSecond() / 60.0;
                Debug.Log(time);
                if (time >= 8)
                {
                    double ticketGet = time / 8.0;

                    AddPlayTicketByTime((int)ticketGet);
                    SaveLastestGamePlayTime();
                }

            }
        }
        Debug.Log("pause " + _enable);
    }

    public void ClearKiiUserScore()
    {
        kiiUserScoreList.Clear();
    }

    /// <summary>
    /// Throws ArgumentException on a duplicate userno, because it uses Add rather than the indexer.
    /// </summary>
    public void AddKiiUserScore(string userno, int score)
    {
        kiiUserScoreList.Add(userno, score);
    }

    /// <summary>
    /// Writes the whole dictionary under one tag; UserDataSave writes the same tag too.
    /// </summary>
    public void SaveKiiUserScore()
    {
        ES2.Save(kiiUserScoreList, USER_FILE_NAME, GetES2setting("kii_user_score_list"));

        Debug.Log("kii user score list Save Ok!");
    }

    /// <summary>
    /// Returns 0 for unknown users, which cannot be told apart from a stored score of 0.
    /// </summary>
    public int GetKiiUserScore(string userno)
    {
        if (kiiUserScoreList.ContainsKey(userno))
        {
            return kiiUserScoreList[userno];
        }

        return 0;
    }

    /// <summary>
    /// Changes memory only; CharacterSave writes just the current character's file, so grades set
    /// here for another character are not written by that call.
    /// </summary>
    public void Upgrade(CharacterManager.CHARACTER_INDEX chara_index, UPGRADE_TYPE type, byte grade)
    {
		switch (chara_index)
		{
		case global::CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
				knightData [(int)type] = grade;
				break;
			case global::CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
				archerData [(int)type] = grade;
				break;
			case global::CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
				magicianData [(int)type] = grade;
				break;
		}
    }

	/// <summary>
	/// Applies to the character given by GetCurrentCharacterBase and saves right away, so the
	/// select scene reads the new grade on load.
	/// </summary>
	public void Upgrade(UPGRADE_TYPE type, byte grade)
	{
		switch (GetCurrentCharacterBase ())
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
			knightData [(int)type] = grade;
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
			archerData [(int)type] = grade;
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
			magicianData [(int)type] = grade;
			break;
		}

		CharacterSave ();//셀렉씬에서 불러오기때문에 바로 저장함.
	}

    public void SaveLastestGamePlayTime()
    {
        latestGameplayTime = System.DateTime.UtcNow;
        // Saves the tick count of a second UtcNow read, which can differ very slightly from the
        // value kept in memory.
        ES2.Save(System.DateTime.UtcNow.Ticks, USER_FILE_NAME, GetES2setting("latest_playtime"));
    }

    public void SetPermissionRequestDone()
    {
        bRequestPermission = true;

        ES2.Save(bRequestPermission, USER_FILE_NAME, GetES2setting("facebook_publish_request"));
    }

    public void SetRecordCheckBox(bool bCheck)
    {
        bRecordCheck = bCheck;

        ES2.Save(bRecordCheck, USER_FILE_NAME, GetES2setting("record_check_box"));
    }

    public void UpdateReset110()
    {
        bUpdate110 = true;
        ES2.Save(bUpdate110, USER_FILE_NAME, GetES2setting("update_110"));
    }

    public bool IsUpdateReset110()
    {
        return bUpdate110;
    }

    public bool IsRecordCheckBox()
    {
        return bRecordCheck;
    }

    public bool IsPermissionRequest()
    {
        return bRequestPermission;
    }


    public System.DateTime GetLastestGamePlayTime()
    {
        return latestGameplayTime;
    }

    /// <summary>
    /// Returns 0 for an index outside the three handled characters; an out-of-range type throws
    /// IndexOutOfRangeException.
    /// </summary>
    public byte GetUpgrade(CharacterManager.CHARACTER_INDEX index, UPGRADE_TYPE type)
    {
        switch (index)
        {
            case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
                return knightData[(int)type];
            case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
                return archerData[(int)type];
            case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
                return magicianData[(int)type];
        }

        return 0;
    }

    public byte GetUpgrade(UPGRADE_TYPE type)
    {
        switch (GetCurrentCharacterBase())
        {
            case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
                return knightData[(int)type];
            case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
                return archerData[(int)type];
            case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
                return magicianData[(int)type];
        }

        return 0;
    }

    public byte GetControlSpeed()
    {
        return control;
    }

    public void SetControlSpeed(byte speed)
    {
        control = speed;
        ES2.Save(control, OPTION_FILE_NAME, GetES2setting("control"));
    }


    public bool GetSFX()
    {
        return bSfx;
    }

    public void SetSFX(bool _enable)
    {
        bSfx = _enable;
        ES2.Save(bSfx, OPTION_FILE_NAME, GetES2setting("sfxOn"));
    }

    public bool GetMusic()
    {
        return bMusic;
    }

    public bool GetVibrate()
    {
        return bVibrate;
    }

    public void SetVibrate(bool _enable)
    {
        bVibrate = _enable;
        ES2.Save(bVibrate, OPTION_FILE_NAME, GetES2setting("vibrateOn"));
    }

    public bool IsFacebookConnected()
    {
        return bFacebookConnected;
    }

    public void SetMusic(bool _enable)
    {
        bMusic = _enable;
        ES2.Save(bMusic, OPTION_FILE_NAME, GetES2setting("musicOn"));
    }

    public bool IsRegistKiiAccount(string userId)
    {
        // On a first run with nothing stored, the account is string.Empty, so only an empty userId
        // matches.
        return (userId == kiiCloudAccount);
    }

    public void SaveRegistKiiAccount(string userId, string password)
    {
        kiiCloudAccount = userId;
        kiiCloudPassword = password;
        ES2.Save(kiiCloudAccount, USER_FILE_NAME, GetES2setting("regist_kii_account_id"));
        ES2.Save(kiiCloudPassword, USER_FILE_NAME, GetES2setting("regist_kii_account_password"));
    }

    public string GetKiiAccountPassword()
    {
        return kiiCloudPassword;
    }

    /// <summary>
    /// Appends without checking, so repeated unlocks leave duplicate bytes; lookups still succeed
    /// because they only search for a match.
    /// </summary>
    public void CharacterUnlock(CharacterManager.CHARACTER_INDEX index)
    {
        characterUnlockData.Add((byte)index);
        ES2.Save<byte>(characterUnlockData, DataManager.USER_FILE_NAME, GetES2setting("character_list"));
    }

	/// <summary>
	/// Skin indexes go into the same byte list as characters, so a skin and a character that cast
	/// to the same byte share one entry.
	/// </summary>
	public void SkinUnlock(CharacterManager.CHARACTER_SKIN index)
	{
		characterUnlockData.Add((byte)index);
		foreach(byte unlocked in characterUnlockData)
			Debug.Log (unlocked);
		ES2.Save<byte>(characterUnlockData, DataManager.USER_FILE_NAME, GetES2setting("character_list"));
	}

    /// <summary>
    /// Saves before notifying the character manager, so the choice is stored even if the switch
    /// fails.
    /// </summary>
    public void CharacterSelect(byte index)
    {
        character_index = index;
        ES2.Save(character_index, DataManager.USER_FILE_NAME, GetES2setting("current_character"));

        GameManager.Instance.GetCharacterManager().ChangeCharacter(character_index);
    }

	/// <summary>
	/// Linear scan that compares byte values; it throws if characterUnlockData has not been loaded
	/// yet.
	/// </summary>
	public bool GetCharacterSkinUnlock(CharacterManager.CHARACTER_SKIN index)
	{
		foreach (byte b in characterUnlockData)
		{
			if (b == (byte)index)
				return true;			
		}

		return false;
	}

    public bool GetCharacterUnlock(CharacterManager.CHARACTER_INDEX index)
    {
        foreach (byte b in characterUnlockData)
        {
            if (b == (byte)index)
                return true;
        }	

        return false;
    }

    public byte GetCurrentCharacter()
    {
        return character_index;
    }

	/// <summary>
	/// Folds skin-style indexes back to their base character. For example, 102 becomes 2 and 1
	/// stays 1, before the cast to CHARACTER_INDEX.
	/// </summary>
	public CharacterManager.CHARACTER_INDEX GetCurrentCharacterBase()
	{
		byte character = character_index;

		if (character >= 100)
			character -= 100;

		return (CharacterManager.CHARACTER_INDEX)character;
	}

    public void StatisticSave()
    {
        GameManager.Instance.GetStatisticsManager().Save();
    }

    public int GetCrystalCount()
    {
        return crystal_count;
    }

    /// <summary>
    /// Saves all user data, not just the crystal entry, on every change.
    /// </summary>
    public void AddCrystalCount(int _count)
    {
        crystal_count += _count;

        UserDataSave();
    }

    public void DecreaseCrystalCount(int _count)
    {
        crystal_count -= _count;

        // Spending more than is held logs an error and clamps to 0 rather than going negative.
        if (crystal_count < 0)
        {
            Debug.LogError("error crystal count");
            crystal_count = 0;
        }

        UserDataSave();
    }

    public void OptionSave()
    {
        // The vibrate flag is not written here; only SetVibrate writes it.
        ES2.Save(bSfx, OPTION_FILE_NAME, GetES2setting("sfxOn"));
        ES2.Save(bMusic, OPTION_FILE_NAME, GetES2setting("musicOn"));
        ES2.Save(control, OPTION_FILE_NAME, GetES2setting("control"));
    }

    void OptionLoad()
    {
        // The existence check uses the EasySave class, not ES2.
        if (EasySave.fileExists(OPTION_FILE_NAME))
        {
            bSfx = ES2.Load<bool>(OPTION_FILE_NAME, GetES2setting("sfxOn"));
            bMusic = ES2.Load<bool>(OPTION_FILE_NAME, GetES2setting("musicOn"));
            control = ES2.Load<byte>(OPTION_FILE_NAME, GetES2setting("control"));

            // The vibrate key is checked first, so option data saved without it keeps the default
            // true instead of failing to load.
            if (ES2.Exists(OPTION_FILE_NAME, GetES2setting("vibrateOn")))
                bVibrate = ES2.Load<bool>(OPTION_FILE_NAME, GetES2setting("vibrateOn"));
        }
        else
        {
            // First-run defaults are written at once, so the next launch takes the load branch.
            bSfx = true;
            bMusic = true;
            bVibrate = true;
            control = 2;

            OptionSave();
        }

    }

    public void FirstLogin()
    {
        bFirstLogin = false;
        ES2.Save(bFirstLogin, USER_FILE_NAME, GetES2setting("firstlogin"));
    }

    public bool IsFirstLogin()
    {
        return bFirstLogin;
    }

    public void GoogleGameServiceLogin()
    {
        bGoogleLogin = true;
        ES2.Save(bGoogleLogin, USER_FILE_NAME, GetES2setting("google_game_login"));
    }

    public void GoogleGameServiceLogout()
    {
        bGoogleLogin = false;
        ES2.Save(bGoogleLogin, USER_FILE_NAME, GetES2setting("google_game_login"));
    }

    public bool IsGoolgeLogin()
    {
        return bGoogleLogin;
    }

    public void FacebookConnect(bool bConnect)
    {
        bFacebookConnected = bConnect; 
        ES2.Save(bFacebookConnected, USER_FILE_NAME, GetES2setting("facebook"));
    }

    public void CharacterSave()
    {
        // Writes only the current base character's file; the other two arrays are not written
        // here.
        switch (GetCurrentCharacterBase())
        {
            case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
                ES2.Save(version, KNIGHT_FILE_NAME, GetES2setting("version"));
                ES2.Save(knightData, KNIGHT_FILE_NAME, GetES2setting("upgradeData"));
                break;

            case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
                ES2.Save(version, ARCHER_FILE_NAME, GetES2setting("version"));
                ES2.Save(archerData, ARCHER_FILE_NAME, GetES2setting("upgradeData"));
                break;

            case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
                ES2.Save(version, MAGICIAN_FILE_NAME, GetES2setting("version"));
                ES2.Save(magicianData, MAGICIAN_FILE_NAME, GetES2setting("upgradeData"));
                break;
        }
    }

    /// <summary>
    /// Every stored value uses this shape: encrypted, kept in PlayerPrefs, and told apart by its
    /// tag within the file name.
    /// </summary>
    public static ES2Settings GetES2setting(string tag)
    {
        return new ES2Settings()
               {
                   tag = tag,
                   encrypt = true,
                   encryptionPassword = "ENCRYPTION_PASSWORD",
                   saveLocation = ES2.SaveLocation.PlayerPrefs
               };
    }

    void CharacterLoad()
    {
        if (EasySave.fileExists(KNIGHT_FILE_NAME))
        {
            int version = ES2.Load<int>(KNIGHT_FILE_NAME, GetES2setting("version"));
            byte[] loadData = ES2.LoadArray<byte>(KNIGHT_FILE_NAME, GetES2setting("upgradeData"));

            // A saved array shorter than UPGRADE_COUNT is copied into the zero-filled array, so
            // new upgrade slots start at 0. For example, 5 saved bytes fill slots 0 to 4 and leave
            // slots 5 and 6 at 0. Otherwise the loaded array replaces the field.
            if (loadData.Length < (int)UPGRADE_TYPE.UPGRADE_COUNT)
            {
                for (int i = 0; i < loadData.Length; i++)
                {
                    knightData[i] = loadData[i];
                }
            }
            else
                knightData = loadData;
        }

        // Same handling as for the knight file: copy a short array, or replace the field
        // otherwise.
        if (EasySave.fileExists(ARCHER_FILE_NAME))
        {
            int version = ES2.Load<int>(ARCHER_FILE_NAME, GetES2setting("version"));
            byte[] loadData = ES2.LoadArray<byte>(ARCHER_FILE_NAME, GetES2setting("upgradeData"));

            if (loadData.Length < (int)UPGRADE_TYPE.UPGRADE_COUNT)
            {
                for (int i = 0; i < loadData.Length; i++)
                {
                    archerData[i] = loadData[i];
                }
            }
            else
                archerData = loadData;
        }

        // Same handling as for the knight file, applied to the magician array.
        if (EasySave.fileExists(MAGICIAN_FILE_NAME))
        {
            int version = ES2.Load<int>(MAGICIAN_FILE_NAME, GetES2setting("version"));
            byte[] loadData = ES2.LoadArray<byte>(MAGICIAN_FILE_NAME, GetES2setting("upgradeData"));

            if (loadData.Length < (int)UPGRADE_TYPE.UPGRADE_COUNT)
            {
                for (int i = 0; i < loadData.Length; i++)
                {
                    magicianData[i] = loadData[i];
                }
            }
            else
                magicianData = loadData;
        }
    }

    /// <summary>
    /// Writes these user entries together. The daily score, rival score, bonus day, week, play time
    /// and account entries are written only by their own setters.
    /// </summary>
    public void UserDataSave()
    {
        ES2.Save(crystal_count, USER_FILE_NAME, GetES2setting("crystal"));
        ES2.Save(characterUnlockData, USER_FILE_NAME, GetES2setting("character_list"));
        ES2.Save(character_index, USER_FILE_NAME, GetES2setting("current_character"));
        ES2.Save(bFacebookConnected, USER_FILE_NAME, GetES2setting("facebook"));
        ES2.Save(pictureUpdateTime, USER_FILE_NAME, GetES2setting("facebook_update_time"));
        ES2.Save(kiiUpdateTime, USER_FILE_NAME, GetES2setting("kii_update_time"));
        ES2.Save(bLikeIt, USER_FILE_NAME, GetES2setting("facebook_like_it"));
        ES2.Save(playTicket, USER_FILE_NAME, GetES2setting("playticket_count"));
        ES2.Save(lastPlayDay, USER_FILE_NAME, GetES2setting("last_login_day"));
        ES2.Save(kiiUserScoreList, USER_FILE_NAME, GetES2setting("kii_user_score_list"));
    }

    /// <summary>
    /// 기프트온 관련 로컬 계정을 저장합니다. (혹시 몰라 휴대폰번호도 ㅋㅋ)
    /// </summary>
    /// <param name="membersession">Membersession.</param>
    /// <param name="id">Identifier.</param>
    /// <param name="number">Number.</param>
    public void GiftOnAccoundSet(string membersession, string id, string number)
    {
        giftOnMemberSession = membersession;
        giftOnMemberId = id;
        giftOnMemberNumber = number;

        Debug.Log(giftOnMemberId);
        Debug.Log(giftOnMemberNumber);

        ES2.Save(giftOnMemberSession, USER_FILE_NAME, GetES2setting("gifton_member_session"));
        ES2.Save(giftOnMemberId, USER_FILE_NAME, GetES2setting("gifton_member_id"));
        ES2.Save(giftOnMemberNumber, USER_FILE_NAME, GetES2setting("gifton_member_number"));
    }

    public string GetGiftOnMemberSession()
    {
        return giftOnMemberSession;
    }
    public string GetGiftOnMemberId()
    {
        return giftOnMemberId;
    }
    public string GetGiftOnMemberNumber()
    {
        return giftOnMemberNumber;
    }

    void UserDataLoad()
    {
        // The first four entries are loaded without Exists checks. Later entries are guarded, so
        // data from builds that lacked them falls back to defaults.
        if (EasySave.fileExists(USER_FILE_NAME))
        {
            characterUnlockData = ES2.LoadList<byte>(USER_FILE_NAME, GetES2setting("character_list"));
            crystal_count = ES2.Load<int>(USER_FILE_NAME, GetES2setting("crystal"));
            character_index = ES2.Load<byte>(USER_FILE_NAME, GetES2setting("current_character"));
            bFacebookConnected = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("facebook"));

            if(ES2.Exists(USER_FILE_NAME, GetES2setting("firstlogin")))
                bFirstLogin = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("firstlogin"));

            if(ES2.Exists(USER_FILE_NAME, GetES2setting("facebook_update_time")))
                pictureUpdateTime = ES2.Load<long>(USER_FILE_NAME, GetES2setting("facebook_update_time"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("kii_update_time")))
                kiiUpdateTime = ES2.Load<long>(USER_FILE_NAME, GetES2setting("kii_update_time"));

            if(ES2.Exists(USER_FILE_NAME, GetES2setting("facebook_like_it")))
                bLikeIt = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("facebook_like_it"));
            
            if (ES2.Exists(USER_FILE_NAME, GetES2setting("regist_kii_account_id")))
                kiiCloudAccount = ES2.Load<string>(USER_FILE_NAME, GetES2setting("regist_kii_account_id"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("regist_kii_account_password")))
                kiiCloudPassword = ES2.Load<string>(USER_FILE_NAME, GetES2setting("regist_kii_account_password"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("gifton_member_session")))
                giftOnMemberSession = ES2.Load<string>(USER_FILE_NAME, GetES2setting("gifton_member_session"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("gifton_member_id")))
                giftOnMemberId = ES2.Load<string>(USER_FILE_NAME, GetES2setting("gifton_member_id"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("gifton_member_number")))
                giftOnMemberNumber = ES2.Load<string>(USER_FILE_NAME, GetES2setting("gifton_member_number"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("kii_user_score_list")))
                kiiUserScoreList = ES2.LoadDictionary<string, int>(USER_FILE_NAME, GetES2setting("kii_user_score_list"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("latest_playtime")))
            {
                long loadTime = ES2.Load<long>(USER_FILE_NAME, GetES2setting("latest_playtime"));

                // The rebuilt DateTime has an unspecified Kind, but subtracting it from UtcNow
                // uses ticks only, so the stored UTC tick count keeps elapsed times right.
                latestGameplayTime = new System.DateTime(loadTime);
                Debug.Log(latestGameplayTime);
            }
            else
                latestGameplayTime = System.DateTime.UtcNow;
            
            if (ES2.Exists(USER_FILE_NAME, GetES2setting("last_login_day")))
            {
                lastPlayDay = ES2.Load<int>(USER_FILE_NAME, GetES2setting("last_login_day"));

                Debug.Log("last login day " + lastPlayDay);
            }
            else
            {
                // The local day of the month is used, matching what SettingDailyBonus stores.
                lastPlayDay = System.DateTime.UtcNow.ToLocalTime().Day;
            }

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("give_rival_bonus_day")))
            {
                giveRivalBonusDay = ES2.Load<int>(USER_FILE_NAME, GetES2setting("give_rival_bonus_day"));

                Debug.Log("last give_rival_bonus_day day " + giveRivalBonusDay);
            }
            else
                giveRivalBonusDay = -1;

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("rival_score")))
            {
                rivalScore = ES2.Load<int>(USER_FILE_NAME, GetES2setting("rival_score"));

                Debug.Log("rival_score " + rivalScore);
            }
            else
            {
                rivalScore = UnityEngine.Random.Range(13000, 17000);
            }

            // With no stored daily score the field stays at its initial 0.
            if (ES2.Exists(USER_FILE_NAME, GetES2setting("daily_score")))
            {
                myDailyScore = ES2.Load<int>(USER_FILE_NAME, GetES2setting("daily_score"));

                Debug.Log("daily_score " + myDailyScore);
            }

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("latest_week")))
            {
                latestWeek = ES2.Load<int>(USER_FILE_NAME, GetES2setting("latest_week"));
            }
            else
            {
                latestWeek = GSUtil.GetCurrentWeekOfYear();
            }

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("playticket_count")))
                playTicket = ES2.Load<int>(USER_FILE_NAME, GetES2setting("playticket_count"));
            else
                playTicket = MAX_PLAY_TICKET;

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("google_game_login")))
                bGoogleLogin = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("google_game_login"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("facebook_publish_request")))
                bRequestPermission = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("facebook_publish_request"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("record_check_box")))
                bRecordCheck = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("record_check_box"));

            if (ES2.Exists(USER_FILE_NAME, GetES2setting("update_110")))
                bUpdate110 = ES2.Load<bool>(USER_FILE_NAME, GetES2setting("update_110"));
        }
        else
        {
            // First-run defaults: only index 0 is unlocked and bFirstStart is set, which nothing
            // else in this class sets. Everything is written at once so the next launch reads the
            // file.
            characterUnlockData = new List<byte>();
            characterUnlockData.Add(0);
            bFacebookConnected = false;
            bFirstLogin = true;
            bFirstStart = true;
            giveRivalBonusDay = -1;
            lastPlayDay = System.DateTime.UtcNow.ToLocalTime().Day;
            playTicket = MAX_PLAY_TICKET;

            UserDataSave();
        }

        Debug.Log("userdata load ok");
    }

    public int GetRivalScore()
    {
        return rivalScore;
    }

    public int GetDailyScore()
    {
        return myDailyScore;
    }

    public void SetDailyScore(int score)
    {
        // Keeps the best score seen since the last reset, but writes to storage on every call.
        if (myDailyScore < score)
        myDailyScore = score;
        ES2.Save(myDailyScore, USER_FILE_NAME, GetES2setting("daily_score"));
    }

    public int GetGivevRivalBonusDay()
    {
        return giveRivalBonusDay;
    }

    public int GetLastPlayDay()
    {
        return lastPlayDay;
    }

    /// <summary>
    /// Resets the daily score and picks a new rival score. With best score 10000, min is 3000, so
    /// the rival score falls between 7000 and 9999. With no best score yet, it falls between 15000
    /// and 19999 and the 110 reset flag is set.
    /// </summary>
    public void SettingDailyBonus()
    {
        lastPlayDay = System.DateTime.UtcNow.ToLocalTime().Day;

        int score = GameManager.Instance.GetStatisticsManager().GetBestScore();
        if (score != 0)
        {
            int min = (int)(score * 0.3f);

            // Random.Range with ints excludes the upper bound, so the rival score always stays
            // below the best score.
            rivalScore = UnityEngine.Random.Range(score - min, score);
        }
        else
        {
            rivalScore = UnityEngine.Random.Range(15000, 20000);
            Instance.UpdateReset110();
        }

        myDailyScore = 0;
        ES2.Save(myDailyScore, USER_FILE_NAME, GetES2setting("daily_score"));
        ES2.Save(rivalScore, USER_FILE_NAME, GetES2setting("rival_score"));
        ES2.Save(lastPlayDay, USER_FILE_NAME, GetES2setting("last_login_day"));
    }

    public void GiveRivalBonusDay()
    {
        // Stores the local day of the month, to be compared against today's day number.
        giveRivalBonusDay = System.DateTime.UtcNow.ToLocalTime().Day;
        ES2.Save(giveRivalBonusDay, USER_FILE_NAME, GetES2setting("give_rival_bonus_day"));
    }

    IEnumerator CheckPlayTicketTime()
    {
        while (true)
        {
            // Grants one ticket each time a full 480-second period passes while the game runs. The
            // clock restart stops the same period from granting twice on the next half-second
            // check.
            if (GetRemainPlayTicketSecond()==0)
            {
                if (playTicket < MAX_PLAY_TICKET)
                {
                    AddPlayTicketByTime(1);
                    SaveLastestGamePlayTime();
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// 플테이 티켓 얻은 시간 경과 초 (480초 = 8분이니까 경과 초가 480초가 되어야 티켓 하나가 나옴.)
    /// </summary>
    /// <returns></returns>
    public double GetElapseSecond()
    { 
        // Uses the in-memory latestGameplayTime, so it depends on Load or SaveLastestGamePlayTime
        // having set it.
        System.TimeSpan timeDifferent = System.DateTime.UtcNow - GetLastestGamePlayTime();

        return timeDifferent.TotalSeconds;
    }

    public double GetRemainPlayTicketSecond()
    {
        System.TimeSpan timeDifferent = System.DateTime.UtcNow - GetLastestGamePlayTime();

        // One ticket period is 480 seconds. For example, 300 seconds elapsed leaves 180, and
        // anything past 480 is clamped to 0.
        double leftTime = 480.0;

        leftTime -= timeDifferent.TotalSeconds;

        if (leftTime < 0)
            leftTime = 0;

        return leftTime;
    }

    public void DecreasePlayTicket()
    {
        // While tickets are full the clock is not kept current, so spending from full restarts it.
        // The first refill therefore comes 480 seconds after this spend.
        if (playTicket == MAX_PLAY_TICKET)
            SaveLastestGamePlayTime();

        playTicket--;

        // Spending with no tickets left keeps the count at 0.
        if (playTicket < 0)
        {
            playTicket = 0;
        }

        ES2.Save(playTicket, USER_FILE_NAME, GetES2setting("playticket_count"));

        Debug.Log(string.Format("playticket {0}", playTicket));
    }

    public int GetPlayTicket()
    {
        return playTicket;
    }

    /// <summary>
    /// Clamped to MAX_PLAY_TICKET. For example, 5 tickets plus 2 gives 6.
    /// </summary>
    public void AddPlayTicketByTime(int count)
    {
        playTicket += count;

        if (playTicket > MAX_PLAY_TICKET)
        {
            playTicket = MAX_PLAY_TICKET;
        }

        ES2.Save(playTicket, USER_FILE_NAME, GetES2setting("playticket_count"));

        Debug.Log(string.Format("playticket Add {0}", count));
    }

    /// <summary>
    /// Not clamped, so bonus tickets can raise the count above MAX_PLAY_TICKET.
    /// </summary>
    public void AddPlayTicket(int count)
    {
        playTicket += count;
        ES2.Save(playTicket, USER_FILE_NAME, GetES2setting("playticket_count"));
        
        Debug.Log(string.Format("playticket Add {0}", count));
    }

    /// <summary>
    /// Raises the count to the maximum in memory only; this method does not save.
    /// </summary>
    public void RecoveryPlayTicket()
    {
        if (playTicket < MAX_PLAY_TICKET)
        {
            playTicket = MAX_PLAY_TICKET;
        }

    }

    public bool IsFirstStart()
    {
        return bFirstStart;
    }

    public int GetLatestWeek()
    {
        return latestWeek;
    }

    public void SaveLatestWeek()
    {
        latestWeek = GSUtil.GetCurrentWeekOfYear();
        ES2.Save(latestWeek, USER_FILE_NAME, GetES2setting("latest_week"));
    }

    public void FacebookPictureUpdate()
    {
        // Stores local-time ticks, unlike the play-time clock, which uses UTC.
        pictureUpdateTime = System.DateTime.Now.Ticks;
        ES2.Save(pictureUpdateTime, USER_FILE_NAME, GetES2setting("facebook_update_time"));
    }

    public void KiiScoreListUpdate()
    {
        kiiUpdateTime = System.DateTime.Now.Ticks;
        ES2.Save(kiiUpdateTime, USER_FILE_NAME, GetES2setting("kii_update_time"));

        Debug.Log("kii update time Save");
    }

    public void FacebookLikeIt()
    {
        bLikeIt = true;
        ES2.Save(bLikeIt, USER_FILE_NAME, GetES2setting("facebook_like_it"));
    }

    public bool GetFacebookLike()
    {
        return bLikeIt;
    }

    public long GetFacebookPictureUpdateTime()    {
        return pictureUpdateTime;
    }

    public long GetKiiUpdateTime()
    {
        return kiiUpdateTime;
    }

    /// <summary>
    /// Statistics are saved first through the GameManager, then options, the current character and
    /// user data.
    /// </summary>
    public void Save()
    {
        StatisticSave();
        OptionSave();
        CharacterSave();
        UserDataSave();
    }

    /// <summary>
    /// CharacterLoad runs first and does not depend on user data. OptionLoad runs last.
    /// </summary>
    public void Load()
    {
        CharacterLoad();
        UserDataLoad();
        OptionLoad();
    }

    public static DataManager Instance
    {
        get
        {
            // Reuses a DataManager already in the scene, and creates a new GameObject only if none
            // exists. That new component's Awake then loads the saved data.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DataManager)) as DataManager;
                if (_instance == null)
                {
                    _instance = new GameObject("Data Manager", typeof(DataManager)).GetComponent<DataManager>();
                }
            }

            return _instance;
        }
    }

    void Update()
    {
    }
}
