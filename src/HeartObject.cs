/*
 * Shows hit points as a row of heart sprites. Awake creates four hidden hearts, and Reset pins the
 * row near the top-left screen corner and lights the first max hp hearts. DecreaseHp dims the
 * heart at the current hp index, and recoveryHp relights it.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeartObject : MonoBehaviour {
	
	const int MAX_HP_COUNT = 4;
	public GameObject heart_Prefabs;
	
	List<GameObject> heart_list;
	
	int max_hp ; 
	int cur_hp ; 
	
	void Awake()
	{
		heart_list = new List<GameObject>();

		for( int i = 0; i < MAX_HP_COUNT ; ++ i )
		{
			GameObject heart = Instantiate( heart_Prefabs ) as GameObject;
			Vector3 originScale = heart.transform.localScale;
			heart.transform.parent = transform;
			heart.transform.localScale = originScale;
			// Hearts are spaced one prefab width plus 3 units apart: with a width of 20, heart 2
			// sits at x = 40 + 6 = 46.
			Vector3 newpos = Vector3.right *  originScale.x * i;
			newpos.x += 3f*i; 
			heart.transform.localPosition = newpos;
			heart.GetComponent<UISprite>().alpha = 0;
			
			
			heart_list.Add( heart ) ; 
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Reset( int _maxHp )
	{
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);

		Vector3 pos = new Vector3( Screen.width*0.01f , Screen.height * 0.99f , 0) ; 
		Vector3 world_pos = cam.ScreenToWorldPoint( pos );
		
		transform.position = world_pos;
		
		
		max_hp = _maxHp ; 
		cur_hp = max_hp; 
		
		if( null == heart_list )
		{
			Debug.LogError( "heart is null" );
			return;
		}
		for( int i = 0; i < heart_list.Count ; ++ i )
		{
			heart_list[i].GetComponent<UISprite>().alpha = 0 ;
		}

		// Needs _maxHp of at most four, since only four hearts exist in heart_list.
		for( int i = 0; i < max_hp ; ++ i )
		{
			heart_list[i].GetComponent<UISprite>().alpha = 1 ;
			
			Debug.Log( "heart" ); 
		}
	}
	
	public void DecreaseHp()
	{
		
		
		if( cur_hp <= 0 )
		{
			return ; 	
		}
		
		
		cur_hp -- ; 
		heart_list[cur_hp].GetComponent<UISprite>().alpha = 0.3f ;
	}
	
	public void recoveryHp()
	{
		if( max_hp <= cur_hp )
		{
			Debug.Log( "hp is full" );
			return;	
		}
		
		
		heart_list[cur_hp].GetComponent<UISprite>().alpha = 1 ;
		
		cur_hp ++; 
	}
}
