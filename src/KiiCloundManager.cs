/*
 * Keeps the player's weekly best score in a Kii Cloud bucket and reads friends' weekly scores from
 * it. Login initialises the SDK once, logs in with the password stored on the device, then queries
 * the bucket for the object whose userid matches. A found object supplies this week's score, and a
 * missing one is created with zero under the week key. A failed login sets a flag that Update
 * picks up to register a new account, store its password and create the object. bLogin becomes
 * true only after the object is loaded or saved.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using KiiCorp.Cloud.Storage;

public class KiiCloundManager : MonoBehaviour
{
	private static KiiCloundManager _instance;
	/// <summary>
	/// These values are passed to Kii.Initialize the first time Login runs.
	/// </summary>
	public string appId = "YOUR_APP_ID";
	public string appSceretKey = "YOUR_APP_KEY";
	
	private bool bInit;
	private string myUserId;
	private string myName;
	private KiiBucket bucket;
	private KiiObject myKiiObject;
	/// <summary>
	/// The cached best score for the current week key. PostScore compares new scores against it.
	/// </summary>
	private int myScore;
	private bool bLogin;
	private bool bSignMode;
	/// <summary>
	/// One Hashtable is reused for every query and cleared before it is refilled, so a later query
	/// changes the contents an earlier callback was given.
	/// </summary>
	private Hashtable userScoreList;
	private OnUsersScore callbackUserScore;
	public delegate void OnUsersScore(Hashtable _scoreList);
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		userScoreList = new Hashtable();
	}

	public bool IsInitialize()
	{
		return bInit;
	}
	public bool IsLogin()
	{
		return bLogin;
	}

	private void InitKiiCloud()
	{
		Debug.Log("InitKiiCloud");
		Kii.Initialize(appId, appSceretKey, Kii.Site.US);
		bInit = true;
	}
	
	public void Login(string userId, string name)
	{
		myUserId = userId;
		myName = name;
		
		Debug.Log("Kii Login");
		if (!IsInitialize())
		{
			InitKiiCloud();
		}
		
		// Each account has its own password, made at sign-up and kept on this device.
		KiiUser.LogIn(userId, DataManager.Instance.GetKiiAccountPassword(), new KiiUserCallback(CallbackLogin));
	}
	
	//List<UserId> => Hashtable<UserId, RankingScore>
	public void GetUsersScore(List<string> userList, OnUsersScore _callbackUserScoreList)
	{
		Debug.Log("GetUsersScore");
		
		if (!bLogin)
		{
			Debug.LogError("not login kii cloud");
			return;
		}
		
		// An empty list returns without invoking the callback.
		if (userList.Count == 0)
		{
			return;
		}
		
		// Only this request's caller hears the result.
		callbackUserScore = _callbackUserScoreList;
		
		//Create clauses to select users from friends list.
		KiiClause[] user_clause = new KiiClause[userList.Count];
		for (int i = 0; i < userList.Count; ++i)
		{
		    // One Equals clause per id, combined with Or, so the query matches any listed user.
		    // For example, ["a","b"] becomes userid=="a" OR userid=="b".
		    user_clause[i] = KiiClause.Equals("userid", userList[i]);
			Debug.Log(userList[i]);
		}
		
		//Create query with above clauses.
		KiiQuery query = new KiiQuery(KiiClause.Or(user_clause));
		
		//Execute object query to obtain scores of registered users from friends list.
		Debug.Log("Query Request");
		bucket.Query(query, new KiiQueryCallback<KiiObject>(CallbackUserListQuery));
	}

	private void InitMyInfo(string userId, string name)
	{
		myKiiObject = bucket.NewKiiObject();
		myKiiObject["userid"] = userId;
		myKiiObject["name"] = name;
		// bLogin turns true in CallbackObjectSave only after this save succeeds.
		myKiiObject[GetWeekKeyString()] = 0;

		myKiiObject.Save(new KiiObjectCallback(CallbackObjectSave));
	}


	private string GetWeekKeyString()
	{
		// Builds a key of the form year_week from the local year. For example, week 7 gives
		// "<year>_7".
		string weekKey = string.Format("{0}_{1}",
				System.DateTime.UtcNow.ToLocalTime().Year,
				GSUtil.GetCurrentWeekOfYear());
		
		return weekKey;
	}

	private string GetPreviousWeekKeyString()
	{
		string weekKey = string.Format("{0}_{1}", 
				System.DateTime.UtcNow.ToLocalTime().Year,
				GSUtil.GetCurrentWeekOfYear() - 1);
		
		return weekKey;
	}

	private void ChangeWeekMyInfo(string userId)
	{
		// Builds an object at the same URI holding the previous week's score, the id, the name and
		// a zero for the current week. SaveAllFields(true) then replaces the stored fields with
		// these.
		KiiObject _object = KiiObject.CreateByUri(myKiiObject.Uri);
		
		_object[GetPreviousWeekKeyString()] = (int)myKiiObject[GetPreviousWeekKeyString()];
		_object[GetWeekKeyString()] = 0;
		_object["userid"] = myUserId;
		_object["name"] = (string)myKiiObject["name"];
		
		_object.SaveAllFields(true, new KiiObjectCallback(CallbackObjectSave));

		myKiiObject = _object;
	}
	


	// callback

	private void CallbackLogin(KiiUser user, Exception e)
	{
		Debug.Log("CallbackLogin callback");
		if (e != null)
		{
		  	// Login failed. Retry login or do other recoveries.
			Debug.Log("Login failed " + e.ToString());

			//사인모드로 전환
			Debug.Log ("sign in");
			// Sign-up is not started here. Update runs it on its next frame.
			bSignMode = true;

			return;
		}
		Debug.Log("kii Login succeeded");
		bucket = Kii.Bucket("GrowShooterStorage");
		
		KiiQuery query = new KiiQuery(KiiClause.Equals("userid", myUserId));
		bucket.Query(query, new KiiQueryCallback<KiiObject>(CallbackMyObjectQuery));
	}

	private void CallbackMyObjectQuery(KiiQueryResult<KiiObject> list, Exception e)
	{
		Debug.Log("myobjectQuery callback");
		if (e != null)
		{
			Debug.LogError(e.ToString());
			Debug.Log("0");
			//현재 주 정보를 알수 없다.
			return;
		}

		if (list.Count == 0)
		{
			//myObject doesn't exist. it assumes first play use. 
			Debug.Log("my data is null");
			InitMyInfo(myUserId, myName);
			return;
		}
		
		
		myKiiObject = list[0];

		if (myKiiObject == null)
		{
			Debug.LogError("myKiiObject is null");
		}

		// Without a current-week entry, myScore keeps its earlier value and login still completes.
		if (myKiiObject.Has(GetWeekKeyString()))
		{
			myScore = (int)myKiiObject[GetWeekKeyString()];
			Debug.Log (string.Format("my score is {0}",myScore));
		}


		Debug.Log("my object ok");
		bLogin = true;
	}
	
	public void CallbackUserListQuery(KiiQueryResult<KiiObject> list, Exception e)
	{
		Debug.Log("CallbackUserListQuery callback");
		if (e != null)
		{
			Debug.LogError(e.ToString());
			//현재 주 정보를 알수 없다.
			return;
		}
		
		Debug.Log("asdf");
		
		userScoreList.Clear();
		foreach(var result in list)
		{
			// Users with no entry for the current week are left out of the table.
			if (result.Has(GetWeekKeyString()))
			{
				Debug.Log(((int)result[GetWeekKeyString()]));
				userScoreList.Add((string)result["userid"], (int)result[GetWeekKeyString()]);
			}
		}
		Debug.Log(string.Format("userscore is {0} count", userScoreList.Count));
		callbackUserScore(userScoreList);
	}
	
	private void CallbackObjectSave(KiiObject _obj, Exception e)
	{
		Debug.Log("CallbackObjectSave callback");
		if (e != null)
		{
			Debug.LogError(e.ToString());
			return;
		}
		Debug.Log("my Object Save ok");
		bLogin = true;
	}

	// SignUp

	void SignUp(string userId, string name)
	{
		KiiUser user = null;
		
		// Sixteen bytes from the cryptographic generator become 32 hex characters once the dashes
		// added by BitConverter are removed.
		byte[] secret = new byte[16];
		System.Security.Cryptography.RandomNumberGenerator.Create().GetBytes(secret);
		string password = BitConverter.ToString(secret).Replace("-", "");
		
		try 
		{
			// Any exception during build or registration is logged and ends sign-up. bSignMode is
			// already cleared, so nothing retries until Login runs again.
			user = KiiUser.BuilderWithName(userId).Build();
		} 
		catch (Exception e) 
		{
			Debug.LogError("Failed to signup " + e.ToString());
			return;
		}
		
		try
		{
			user.Register(password);
		} 
		catch (Exception e) 
		{		  
			Debug.LogError("Failed to signup " + e.ToString());
			return;
		}
		DataManager.Instance.SaveRegistKiiAccount(myUserId, password);
		
		Debug.Log("Signup succeeded");
		bucket = Kii.Bucket("GrowShooterStorage");
		InitMyInfo(myUserId, myName);
	}
	
	/// <summary>
	/// Runs sign-up once per failed login, because the flag is cleared first.
	/// </summary>
	void Update()
	{
		if (bSignMode == true)
		{
			bSignMode = false;
			SignUp(myUserId, myName);
		}
	}
	
	public bool PostScore (int score)
	{
		Debug.Log("post score");
		if (!IsLogin())
		{
			return false;
		}
		
		// A lower score returns false, and an equal score is saved again. For example, with a
		// cached 500, posting 450 returns false and posting 600 saves and returns true. True means
		// the save was started, not that it finished.
		if (myScore > score)
		{
			return false;
		}

		myKiiObject[GetWeekKeyString()] = score;
		myScore = score;
		myKiiObject.Save(true, new KiiObjectCallback(CallbackObjectSave));
		Debug.Log("post score ok");
		return true;
	}
	
	public int GetScore()
	{
		// Returns 0 until the login sequence has set bLogin.
		if (!IsLogin())
		{
			return 0;
		}
		return myScore;
	}

	/// <summary>
	/// Finds an existing manager in the scene or creates one on a new GameObject.
	/// </summary>
	public static KiiCloundManager Instance
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(KiiCloundManager)) as KiiCloundManager;
				if (_instance == null) {
					_instance = new GameObject(
						"KiiCloudManager",
						typeof(KiiCloundManager)
				    ).GetComponent<KiiCloundManager>();
				}
			}
			return _instance;
		}
	}
}
