/*
 * Builds a Facebook friends leaderboard in an NGUI grid, inserts a local rival row, and pads the
 * page with blank rows. Start subscribes to the session-opened event and logs in if the player was
 * stored as connected. The session handler requests permissions and the player's profile,
 * profileDelegate stores the player's ids and asks for scores, and getUsersScoreDelegate rebuilds
 * every row. The rows list holds each row object this board creates, so a rebuild or a logout can
 * destroy them all. myBestScore is raised from fetched scores and decides whether
 * writeScoreToFacebook posts.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeaderBoard : MonoBehaviour {
    const string APP_ID = "YOUR_FACEBOOK_APP_ID";
    const string APP_SECRET = "YOUR_FACEBOOK_APP_SECRET";
    /// <summary>
    /// Number of rows a page should show; when fewer rows are filled, blanks top the page up to
    /// this count.
    /// </summary>
    const int MAX_COUNT_PER_PAGE = 4;

    public GameObject itemPrefabs;
    public GameObject myitemPrefabs;

    private UIGrid _uiGrid;
    private string my_string_id;
    /// <summary>
    /// Identifies the player's own entry in the score list; profileDelegate sets it before it
    /// requests scores.
    /// </summary>
    private string my_id;
    private string my_name;
    /// <summary>
    /// Highest score seen for the player in fetched entries; ScoreClear sets it back to zero.
    /// </summary>
    private int myBestScore;
    /// <summary>
    /// Set when a rebuild finishes, so that LateUpdate repositions the grid once.
    /// </summary>
    private bool bUpdateTable;
    private bool bRequestKiiUserScore;
    /// <summary>
    /// Every row object this board created, blanks included; all of them are destroyed on the next
    /// rebuild or logout.
    /// </summary>
    private List<GameObject> rows;
    /// <summary>
    /// Ids of the other players in the latest score list, cleared at each rebuild.
    /// </summary>
    private List<string> friendIdList;
    /// <summary>
    /// Set when any row of the current rebuild chose to refresh its picture; the rebuild then
    /// stamps the refresh time.
    /// </summary>
    private bool bPictureUpdate;
    /// <summary>
    /// Kept in a field so that OnDestroy can remove the same delegate it added.
    /// </summary>
    private Action onSessionOpened;

    void Awake()
    {
        // Registration and list creation happen in Awake, so callers and AddBlank find them before
        // any Start runs.
        GameManager.Instance.SetLeaderBoard(this);
        rows = new List<GameObject>();
        friendIdList = new List<string>();
        Debug.Log("leaderboard awake");
    }
    void getUsersScoreDelegate(string error, object result)
	{
	    if (error != null)
	    {
            Debug.Log( error );
	        return;
	    }
        // A score list that arrives on a new local day of the month sets up the daily bonus first.
        if (DataManager.Instance.GetLastPlayDay() != DateTime.UtcNow.ToLocalTime().Day)
        {
            DataManager.Instance.SettingDailyBonus();
        }

        Debug.Log("1");
		// Old rows, blanks included, are destroyed before the new list is laid out.
		foreach(GameObject item in rows)
		{
            item.GetComponent<LeaderItem>().Destroy();
		}
		rows.Clear();
		
		// cast the result to the type we know it to be. Dictionaries are always string keys with object values
		var dict = ( Dictionary<string,object> )result;
		
		Debug.Log("2");
		Debug.Log(dict.GetType());
		Debug.Log("3");
        // Entries are used in the order the service returns them; ranks follow that order and are
        // not sorted here.
        List<object> scoreEntries = (List<object>)dict["data"];
		Debug.Log("4");
        int score = 0;
        string name = string.Empty;
        string id = string.Empty;
        int rank = 0;
        friendIdList.Clear();
        Debug.Log("5");
        Debug.Log("6");
        // The rival row is placed only once, directly above the first row it outscores; bRival
        // records that it has been placed.
        bool bRival = false;
        // Example: entries friend 900, player, friend 300, with rival 400 and daily score 600.
        // Friend 900 gets rank 1 and the player rank 2, because 400 is not above 600. The rival
        // gets rank 3 and friend 300 rank 4, which leaves rank at 4.
        for (var i = 0; i < scoreEntries.Count; i++)
        {

            Dictionary<string, object> internalDict = (Dictionary<string, object>)scoreEntries[i];
            if (internalDict.ContainsKey("score"))
            {
                // The score is formatted to text and then parsed, so a boxed number of any numeric
                // type becomes an int.
                string scoreString = string.Format("{0}", internalDict["score"]);
                score = int.Parse(scoreString);
            }
            if (internalDict.ContainsKey("user"))
            {
                Dictionary<string, object> internalUserDict = (Dictionary<string, object>)internalDict["user"];
                id = string.Format("{0}", internalUserDict["id"]);
                name = string.Format("{0}", internalUserDict["name"]);
            }
            // Only the player's own entry can raise myBestScore, and only upward.
            if (id == my_id && myBestScore < score)
            {
                myBestScore = score;
            }
            if (id != my_id)
            {

                #region

                friendIdList.Add(id);

                if (!bRival)
                {
                    if (DataManager.Instance.GetRivalScore() > score)
                    {
                        AddRival(Localization.instance.Get("rival"),
                                     DataManager.Instance.GetRivalScore(),
                                     "rival.player",
                                     rank + 1);
                        rank++;
                        bRival = true;
                    }
                }
                // rank counts every row added, the rival included, so it also equals the number of
                // filled rows; an empty name still adds a blank row and is counted.
                AddUser(name, score, id, rank + 1);
                rank++;

                #endregion
            }
            else
            {
                #region
                if (!bRival)
                {
                    // For the player's own row, the rival is compared with today's daily score,
                    // not with the listed score.
                    if (DataManager.Instance.GetRivalScore() > DataManager.Instance.GetDailyScore())
                    {
                        AddRival(Localization.instance.Get("rival"),
                                     DataManager.Instance.GetRivalScore(),
                                     "rival.player",
                                     rank + 1);
                        rank++;
                        AddUserMe(name, score, id, rank + 1);
                        rank++;
                        bRival = true;
                    }
                    else
                    {
                        AddUserMe(name, score, id, rank + 1);
                        rank++;
                    }
                }
                else
                {
                    AddUserMe(name, score, id, rank + 1);
                    rank++;
                }

                #endregion

            }
        }
        // A rival that no row scored below goes last.
        if (!bRival)
        {
            AddRival(Localization.instance.Get("rival"),
                         DataManager.Instance.GetRivalScore(),
                         "rival.player",
                         rank + 1);
            rank++;
        }
        // The refresh time is stamped once the whole table is built, so every row of this
        // rebuild sees the same stored time.
        if (bPictureUpdate)
        {
            DataManager.Instance.FacebookPictureUpdate();
            bPictureUpdate = false;
        }
        // Example: one friend plus the rival leaves rank at 2, so 2 blank rows fill the page of 4;
        // a full page adds none.
        if (rank < MAX_COUNT_PER_PAGE)
        {
            for (int i = 0; i < MAX_COUNT_PER_PAGE - rank; i++)
            {
                AddBlank();
            }
        }
        // The grid is laid out again in LateUpdate and once more by the Invoke a tenth of a second
        // later.
        this.bUpdateTable = true;
        Invoke("InvokeReposition", 0.1f);
	}
    void OnCallbackUserList(Hashtable _scoreList)
    {
        Debug.Log("callback request userscore list");
    }

    public void ScoreClear()
    {
        myBestScore = 0;
    }

    public void writeScoreToFacebook(int score)
    {
        // A score is posted only when it is above the best score already fetched; the board is
        // refreshed either way, and a successful post refreshes it again.
        if (score > myBestScore)
        {
            Facebook.instance.postScore(score, postScoreDelegate);
        }
        else
        { 
            
        }
        UpdateLeaderBoard();
    }
    public void UpdateLeaderBoard()
    {
        // Without a valid session nothing is requested, and the current rows stay as they are.
        if(FacebookAndroid.isSessionValid())
            Facebook.instance.getScores(APP_ID, getUsersScoreDelegate);
    }

    public void Logout()
    {
        Debug.Log("leaderboad logout");
        DataManager.Instance.FacebookConnect(false);
        foreach (GameObject item in rows)
        {
            item.GetComponent<LeaderItem>().Destroy();
        }
        rows.Clear();
        // Rows are replaced by a single blank row and the best score is reset, so a later login
        // starts from zero.
        AddBlank();
        ScoreClear();

        GameManager.Instance.GetPopupPanel().PopupMesseage(PopupPanel.POPUP_MESSAGE.FACEBOOK_LOGOUT, null);
    }
    void profileDelegate(string error, object result)
    {
    	if(error != null)
    	{
            Debug.Log( error );
    		return;
    	}

        Debug.Log("profile delegate");
		Prime31.Utils.logObject( result );

        // cast the result to the type we know it to be. Dictionaries are always string keys with object values
        Debug.Log("hash start");
        var dict = (Dictionary<string, object>)result;
        Debug.Log("hash end");
        
        // Each field is taken only if its key is present; absent keys leave the previous values.
        if (dict.ContainsKey("username"))
        {
            my_string_id = string.Format("{0}", dict["username"]);
        }
        if (dict.ContainsKey("name"))
        {
            my_name = string.Format("{0}", dict["name"]);
        }
        if (dict.ContainsKey("id"))
        {
            my_id = string.Format("{0}", dict["id"]);
        }
        
        Debug.Log(my_id + " = my_id");
        Debug.Log(my_string_id + " = my_userid");
        Debug.Log(my_name + " = my_name");
        // Scores are requested only after my_id is set, because the rebuild uses it to find the
        // player's own row.
        Facebook.instance.getScores(APP_ID, getUsersScoreDelegate);

        DataManager.Instance.FacebookConnect(true);
    }

    void getIdDelegate(string error, object result)
    {
        if (error != null)
        {
            Debug.Log(error);
            return;
        }

        var dict = (Dictionary<string, object>)result;
        if (dict.ContainsKey("id"))
        {
            my_id = string.Format("{0}", dict["id"]);
        }

        Debug.Log(my_id);

        Facebook.instance.getScores(APP_ID, getUsersScoreDelegate);
    }

    void postScoreDelegate(bool bOk)
    {
        // A failed post only logs; a successful one fetches the scores again.
        if (!bOk)
        {
            Debug.Log("facebook not login");
        }
        else
        {
            UpdateLeaderBoard();
        }
        
    }
    
    void completionHandler(string result)
    {
        Debug.Log("app access token received");
    }

	void Start ()
    {
        _uiGrid = this.transform.FindChild("uiGrid").GetComponent<UIGrid>();
        onSessionOpened = () =>
        {
            Debug.Log("leaderboard sessionOpen");
            // The first login grants 2000 crystals once and asks for publish permissions; later
            // sessions ask once, if that request was never recorded.
            if(DataManager.Instance.IsFirstLogin())
            {
                DataManager.Instance.AddCrystalCount(2000);
                DataManager.Instance.FirstLogin();
                var permissions = new string[] { "publish_actions", "publish_stream" };
                FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Friends);
            }
            else if(!DataManager.Instance.IsPermissionRequest())
            {
                var permissions = new string[] { "publish_actions", "publish_stream" };
                FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Friends);
                DataManager.Instance.SetPermissionRequestDone();
            }
            Debug.Log("graph request");
            // Both requests are sent here; the profile reply is what starts the score fetch.
            Facebook.instance.getAppAccessToken(APP_ID, APP_SECRET, completionHandler);
            Facebook.instance.graphRequest("me", profileDelegate);
        };
        FacebookManager.sessionOpenedEvent += onSessionOpened;
        // Init comes before login, and login happens automatically only for a player stored as
        // connected.
        FacebookAndroid.init(true);
        if (DataManager.Instance.IsFacebookConnected())
            FacebookAndroid.login();

        // A single blank row shows until the first score list replaces it.
        AddBlank();
	}

    void Update()
    {
        
    }

    void OnDestroy()
    {
        // The event is static: a destroyed board must not answer the next session.
        FacebookManager.sessionOpenedEvent -= onSessionOpened;
    }

    void LateUpdate()
    {
        if (bUpdateTable)
        {
            _uiGrid.Reposition();
            bUpdateTable = false;
        }
    }

    void InvokeReposition()
    {
        this._uiGrid.Reposition();
    }

    public void AddUser(string name, int score, string id, int rank)
    {
        // An empty name yields a blank row instead of a player row.
        if (name.Length == 0)
        {
            AddBlank();
            return;
        }
        GameObject obj = Instantiate(itemPrefabs) as GameObject;
        bool bUpdatePicture = false;
        // Zero means pictures were never refreshed. Otherwise they are downloaded again only after
        // more than one whole day (Days > 1 means at least 2 days); the stored time is reset once
        // the table that chose a refresh is built.
        if (DataManager.Instance.GetFacebookPictureUpdateTime() == 0)
        {
            bUpdatePicture = true;
        }
        else
        {
            // The stored time is read as DateTime ticks.
            DateTime lastFacebookPictureUpdateTime = new DateTime(DataManager.Instance.GetFacebookPictureUpdateTime());
            if ((DateTime.Now - lastFacebookPictureUpdateTime).Days > 1)
                bUpdatePicture = true;
        }
        if (bUpdatePicture)
            bPictureUpdate = true;
        obj.GetComponent<LeaderItem>().InitLeader(name, string.Format("{0:N0}", score), id, rank, bUpdatePicture);
        // Setting the parent keeps the world scale, so the local scale is reset to one afterwards.
        obj.transform.parent = _uiGrid.transform;
        obj.transform.localScale = Vector3.one;
        rows.Add(obj);
        _uiGrid.Reposition();
    }

    /// <summary>
    /// Follows the same picture rule and row setup as AddUser, but uses the player's own prefab,
    /// passes no bonus, and passes today's daily score.
    /// </summary>
    public void AddUserMe(string name, int score, string id, int rank)
    {
        if (name.Length == 0)
        {
            AddBlank();
            return;
        }
        GameObject obj = Instantiate(myitemPrefabs) as GameObject;
        bool bUpdatePicture = false;
        if (DataManager.Instance.GetFacebookPictureUpdateTime() == 0)
        {
            bUpdatePicture = true;
        }
        else
        {
            DateTime lastFacebookPictureUpdateTime = new DateTime(DataManager.Instance.GetFacebookPictureUpdateTime());
            if ((DateTime.Now - lastFacebookPictureUpdateTime).Days > 1)
                bUpdatePicture = true;
        }
        if (bUpdatePicture)
            bPictureUpdate = true;
        obj.GetComponent<LeaderItem>().InitLeader(name,
                                                  string.Format("{0:N0}", score),
                                                  id,
                                                  rank,
                                                  bUpdatePicture,
                                                  false,
                                                  DataManager.Instance.GetDailyScore());
        obj.transform.parent = _uiGrid.transform;
        obj.transform.localScale = Vector3.one;
        rows.Add(obj);
        _uiGrid.Reposition();
    }

    public void AddRival(string name, int score, string id, int rank)
    {
        if (name.Length == 0)
        {
            AddBlank();
            return;
        }
        GameObject obj = Instantiate(itemPrefabs) as GameObject;
        bool bUpdatePicture = false;
        if (DataManager.Instance.GetFacebookPictureUpdateTime() == 0)
        {
            bUpdatePicture = true;
        }
        else
        {
            DateTime lastFacebookPictureUpdateTime = new DateTime(DataManager.Instance.GetFacebookPictureUpdateTime());
            if ((DateTime.Now - lastFacebookPictureUpdateTime).Days > 1)
                bUpdatePicture = true;
        }
        if (bUpdatePicture)
            bPictureUpdate = true;
        // If the daily score beats the rival, the row is red with a bonus button until the rival
        // bonus day equals today's day of the month, and plain white after that; if the rival is
        // not beaten, the row is red with no bonus.
        if (DataManager.Instance.GetDailyScore() > DataManager.Instance.GetRivalScore())
        {
            if (DataManager.Instance.GetGivevRivalBonusDay() != DateTime.UtcNow.ToLocalTime().Day)
            {
                obj.GetComponent<LeaderItem>().InitLeader(name, string.Format("{0:N0}", score), id, rank, bUpdatePicture, true);
                obj.transform.FindChild("background").GetComponent<UISprite>().color = Color.red;
            }
            else
            {
                obj.GetComponent<LeaderItem>().InitLeader(name, string.Format("{0:N0}", score), id, rank, bUpdatePicture);
                obj.transform.FindChild("background").GetComponent<UISprite>().color = Color.white;
            }
        }
        else
        {
            obj.GetComponent<LeaderItem>().InitLeader(name, string.Format("{0:N0}", score), id, rank, bUpdatePicture);
            obj.transform.FindChild("background").GetComponent<UISprite>().color = Color.red;
        }
        obj.transform.parent = _uiGrid.transform;
        obj.transform.localScale = Vector3.one;
        rows.Add(obj);
        _uiGrid.Reposition();
    }

    public void AddBlank()
    {
        // The grid is looked up here when AddBlank runs before Start has cached it.
        if (_uiGrid == null)
        {
            _uiGrid = this.transform.FindChild("uiGrid").GetComponent<UIGrid>();
        }
        GameObject obj = Instantiate(itemPrefabs) as GameObject;
        obj.GetComponent<LeaderItem>().InitBlankLeader();
        obj.transform.parent = _uiGrid.transform;
        obj.transform.localScale = Vector3.one;
        _uiGrid.Reposition();
        // Blank rows are tracked too, so that rebuilds and logout remove them.
        rows.Add(obj);
    }
}
