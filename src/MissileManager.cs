/*
 * Pools player and enemy projectiles so that firing reuses inactive objects instead of
 * instantiating new ones. Awake sizes the lists and registers with GameManager. Start fills the
 * special and enemy pools. The default pool is filled only when ChangeDefaultMissile picks a
 * class, and it is destroyed and rebuilt on every class change. Pickup methods scan for an
 * inactive object of the wanted kind, activate it through VirtualCreate and return it, or return
 * null when every match is in use.
 */
using UnityEngine;
using System.Collections.Generic;
public class MissileManager : MonoBehaviour {
	
	private const int MAX_MY_MISSILE_COUNT		= 30;
	private const int MAX_SPECIAL_MISSILE_COUNT = 4;
	private const int MAX_ENEMY_MISSILE_COUNT	= 30;
	
	
	public enum ENEMY_MISSILE_TYPE
	{
		BIRD_MISSILE	=0,
		WOLF_MISSILE	=1,
		CHANG_MISSILE	=2,
		ARROW_MISSILE	=3,
		MINI_DRAGON_MISSILE	=4,
		DRAGON_MISSILE	=5,
		GAGOYLE_MISSILE =6,
		RICHIKING_MISSILE =7,
		ENEMY_MISSILE_TYPE_COUNT
	};
	
	public enum MY_DEFAULT_MISSILE_TYPE
	{
		MISSILE_KNIGHT		=0,
		MISSILE_MAGICIAN	=1,
		MISSILE_ARCHER		=2,
	};
	
	public enum MY_MISSILE_TYPE 
	{
		DEFAULT_PLAYER_MISSILE	=0,
		PLAYER_SWORD_BRUSH		=1,
		PLAYER_FIREBALL			=2,
		PLAYER_FIREBALL_BIG		=3,
		PLAYER_FIREBALL_BLUE	=4,
		PLAYER_FIREBALL_BIG_BLUE=5,
		PLAYER_ARROW			=6,
		PLAYER_ARROW_BLUE		=7,
		KNOCK_BACK_MISSLE		=8,
		MY_MISSILE_TYPE_COUNT 
	};
	
	private List<GameObject>	myMissileList;
	private List<GameObject>	mySpecialMissileList;
	private List<GameObject>	enemyMissileList;
	
	public GameObject[]			myMissilePerfabs;
	public GameObject[]			magicianMissilePerfabs;
	public GameObject[]			archerMissilePerfabs;
	
	public GameObject[]			mySpecialMissilePerfabs;
	public GameObject[]			enemyMissilePerfabs;

	void Awake()
	{
		// These capacities are only starting sizes, 30*9, 4*9 and 30*8; the lists grow if more
		// prefabs are assigned.
		myMissileList		= new List<GameObject>(MAX_MY_MISSILE_COUNT*(int)MY_MISSILE_TYPE.MY_MISSILE_TYPE_COUNT);
		mySpecialMissileList = new List<GameObject>(MAX_SPECIAL_MISSILE_COUNT*(int)MY_MISSILE_TYPE.MY_MISSILE_TYPE_COUNT);
		enemyMissileList	= new List<GameObject>(MAX_ENEMY_MISSILE_COUNT*(int)ENEMY_MISSILE_TYPE.ENEMY_MISSILE_TYPE_COUNT);
		
		GameManager.Instance.SetMissileManager(this);
	}
	
	void InitializeMissile()
	{
		for(int i = 0; i < mySpecialMissilePerfabs.Length; ++i)
		{
			int count = MAX_SPECIAL_MISSILE_COUNT;
			// The pool size is chosen from the type set on the prefab's own MyMissile component.
			MissileManager.MY_MISSILE_TYPE type = mySpecialMissilePerfabs[i].GetComponent<MyMissile>().missileType;
						
			// Arrow types get six pooled copies instead of four.
			if(type == MissileManager.MY_MISSILE_TYPE.PLAYER_ARROW || type == MissileManager.MY_MISSILE_TYPE.PLAYER_ARROW_BLUE)
			{
				count = 6;
			}
												
			for(int j = 0; j < count; ++j)
			{
				GameObject go = Instantiate(mySpecialMissilePerfabs[i]) as GameObject;
				mySpecialMissileList.Add(go);
			}	
		}
		
		for(int i = 0; i < enemyMissilePerfabs.Length; ++i)
		{
			for(int j = 0; j < MAX_ENEMY_MISSILE_COUNT; ++j)
			{
				GameObject go = Instantiate(enemyMissilePerfabs[i]) as GameObject;
				enemyMissileList.Add(go);
			}	
		}
	}
	
	// Use this for initialization
	void Start () {
		
		InitializeMissile();
	}
	
	public void ChangeDefaultMissile(MY_DEFAULT_MISSILE_TYPE type)
	{
		// Old default missiles are destroyed and the list cleared first, so the new class's level
		// blocks start again at index 0.
		ReleaseDefaultMissile();
		
		GameObject[] prefabs = null;
		
		switch(type)
		{
		case MY_DEFAULT_MISSILE_TYPE.MISSILE_KNIGHT:
			prefabs = myMissilePerfabs;		
			break;
				
		case MY_DEFAULT_MISSILE_TYPE.MISSILE_MAGICIAN:
			prefabs = magicianMissilePerfabs;		
			break;
			
		case MY_DEFAULT_MISSILE_TYPE.MISSILE_ARCHER:
			prefabs = archerMissilePerfabs;		
			break;
		}
		
		// Prefab i becomes level i, and its 30 copies occupy indices i*30 to i*30+29.
		for(int i = 0; i<prefabs.Length; ++i)
		{
			for(int j = 0; j < MAX_MY_MISSILE_COUNT; ++j)
			{
				GameObject newGO = Instantiate(prefabs[i]) as GameObject;
				myMissileList.Add(newGO);
			}	
		}
	}
	
	void ReleaseDefaultMissile()
	{
		foreach(GameObject go in myMissileList)
		{
			Destroy(go);
		}
		
		myMissileList.Clear();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public GameObject PickupDefaultMissile(int level, Vector3 spawnPos)
	{		
		// Levels past the last prefab of the current class's set are clamped to the top level.
		if(level >= myMissileList.Count / MAX_MY_MISSILE_COUNT)
			level = myMissileList.Count / MAX_MY_MISSILE_COUNT - 1;
		
		// Level 2 searches indices 60 up to 89, the block that ChangeDefaultMissile filled from the
		// third prefab.
		int startIndex = level * MAX_MY_MISSILE_COUNT;
		int endIndex = ( level + 1 ) * MAX_MY_MISSILE_COUNT;
		
		for(int i = startIndex; i < endIndex; ++i )
		{
			GameObject go = myMissileList[i];
			MyMissile script = go.GetComponent<MyMissile>();
			
			// The first inactive copy in the block wins; if all 30 copies of that level are
			// active, null is returned.
			if(!go.active)
			{
				script.VirtualCreate( spawnPos );
				return go;
			}
		}
		
		return null;
	}
	
	public GameObject PickupMySpecialMissile(MY_MISSILE_TYPE type, Vector3 spawnPos)
	{		
		// All special types share one list, so a request scans past other types' copies in the
		// order of mySpecialMissilePerfabs.
		foreach(GameObject go in mySpecialMissileList)
		{
			MyMissile script = go.GetComponent<MyMissile>();
			
			if(script.missileType == type && !go.active)
			{
				script.VirtualCreate( spawnPos );
				return go;
			}
		}
		
		return null;
	}
	
	public GameObject PickupEnemyMissile( ENEMY_MISSILE_TYPE type )
	{
		foreach( GameObject go in enemyMissileList)
		{
			EnemyMissile script = go.GetComponent<EnemyMissile>();
			
			if(script.missileType == type && !go.active)
			{
				// No spawn position is passed here, unlike the player pickups.
				script.VirtualCreate();
				return go;
			}			
		}
		
		return null;
	}
	
	public void EnemyMissileAllDestroy()
	{
		foreach( GameObject go in enemyMissileList)
		{
			EnemyMissile script = go.GetComponent<EnemyMissile>();			

			if(go.active)
			{
				// Only active missiles are retired, each through DestroyAndDropItemCoin on its own
				// script.
				script.DestroyAndDropItemCoin();
			}			
		}
	}
	
	public void Reset()
	{
		foreach( GameObject go in enemyMissileList)
		{
			EnemyMissile script = go.GetComponent<EnemyMissile>();			
			
			if(go.active)
			{
				// The same sweep as EnemyMissileAllDestroy, but it calls VirtualDestroy instead of
				// DestroyAndDropItemCoin.
				script.VirtualDestroy();
			}			
		}
	}
}
