/*
 * Keeps a pool of background map pieces and hands out the next piece to place. Each prefab in
 * mapList is instantiated three times at start and parked inactive, and PickMap reuses an inactive
 * copy. NextMap marks a stage change. After it, GetMapObject first returns the old stage's joining
 * piece and then the new stage's repeating piece. Otherwise it keeps returning the current stage's
 * repeating piece.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
	/// <summary>
	/// Number of pooled copies per prefab; PickMap's block arithmetic relies on this same count.
	/// </summary>
	private const int MAX_COPY_MAP_COUNT = 3;
	
	
	/// <summary>
	/// The values double as the type offset passed to PickMap: 0 selects the joining piece and 1
	/// the repeating piece.
	/// </summary>
	enum MAP_TYPE {
		MAP_CONNECT,
		MAP_CONTINUE,
		MAP_TYPE_COUNT,
	};
	public GameObject[]		mapList;
	/// <summary>
	/// Copy j of prefab i sits at i*3+j, so prefab 4 fills slots 12 to 14.
	/// </summary>
	public GameObject[]		mapInstanceList; //index * 3 자동 인덱스 

	private GameObject curGameObject = null;

	float curTime = 0.0f;
	bool bNextMapChange = false; // 맵 변화
	/// <summary>
	/// Counts the pieces GetMapObject has placed since the last NextMap; its values 0 and 1 select
	/// the piece type.
	/// </summary>
	int nextMapProgressIndex = 0; // 0 커넥트 1 컨테뉴
	int tarGetMapIndex = 0;	
	int mapClearCount = 0;
	int oldMapIndex = 0; // 커넥트
	int curMap = 0;

	// Use this for initialization
	void Awake () {
		GameManager.Instance.SetMapManager(this);
		
	}
	
	void Start () {
		bNextMapChange = false;
		tarGetMapIndex = 0;
		
		// Must run before Reset, which reaches into the pool that InitilizeMap builds.
		InitilizeMap();
		
		Reset();
	}
	
	public void Reset()
	{
		bNextMapChange = false;
		for(int i = 0; i < mapList.Length; ++i) {
			for(int j = 0; j < MAX_COPY_MAP_COUNT; ++j) {
				mapInstanceList[i*MAX_COPY_MAP_COUNT+j].GetComponent<BackgroundCheck>().VirtualDestroy();
			}
		}
	
		tarGetMapIndex = 0;
		
		// The first piece goes at the screen centre projected to depth 100; with no stage change
		// pending it is stage 0's repeating piece.
		Vector3 spawnScreenPos = new Vector3(Screen.width *0.5f,Screen.height *0.5f,100.0f);
		Vector3 spawnPosition = GameManager.Instance.GetMainCamera().ScreenToWorldPoint(spawnScreenPos);
		spawnPosition.z = 100.0f;
		mapClearCount = 0;
		GetMapObject(spawnPosition);
	}
	void InitilizeMap()
	{
		
		mapInstanceList = new GameObject[mapList.Length * MAX_COPY_MAP_COUNT + 1];
		 
		for(int i = 0; i < mapList.Length; ++i) {			
			for(int j = 0; j < MAX_COPY_MAP_COUNT; ++j) {
				GameObject temp = Instantiate(mapList[i]) as GameObject; 
				// Each copy starts parked so PickMap treats it as free.
				temp.GetComponent<BackgroundCheck>().VirtualDestroy(); 	
				mapInstanceList[i*MAX_COPY_MAP_COUNT+j] = temp;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameManager.Instance.bGameStart == false)
			return;		
		
	}
	
	public void NextMap(int index)
	{
		bNextMapChange = true;
		oldMapIndex = tarGetMapIndex;		
		tarGetMapIndex = index;
		// An out-of-range index is logged and falls back to stage 0 rather than throwing. Each
		// stage has two prefabs, its joining piece and its repeating piece.
		if( mapList.Length / 2 <= tarGetMapIndex)
		{
			Debug.LogError( "MapIndex Error");
			tarGetMapIndex = 0;
		}
		
		nextMapProgressIndex = 0; 		
		curTime = 0.0f;
	}	
	
	public void NextMap()
	{
		bNextMapChange = true; 
		oldMapIndex = tarGetMapIndex;		
		tarGetMapIndex++;
		mapClearCount++;
		// Unlike NextMap(int), this wraps after four stages whatever the length of mapList, and it
		// also counts a cleared map.
		if(tarGetMapIndex >= 4) {
			tarGetMapIndex = 0;
		}		
		
		nextMapProgressIndex = 0; 		
		
	}
	
	public int GetMapStage()
	{
		return tarGetMapIndex;
	}
	public int GetMapClearCount() 
	{
		return mapClearCount;
	}
	public bool IsTwoLayer()
	{
		// True only between a NextMap call and the next GetMapObject call, while the joining piece
		// is still due.
		if(bNextMapChange)
			return (nextMapProgressIndex == 0);		
		
		return false;
	}
	
	public void MakeTwoLayerBase(Vector3 pos)
	{
		GameObject go = PickMap(tarGetMapIndex, 1);
		go.GetComponent<BackgroundCheck>().VirtualCreate(pos);
		go.GetComponent<BackgroundCheck>().bConectGround = true;
	}
	
	GameObject PickMap(int mapIndex,int mapType)
	{
		// Stage s with type t covers slots (2s+t)*3 up to (2s+t)*3+2; stage 1's repeating piece
		// gives min 9 and max 12.
		int max =  (mapIndex * 2 * MAX_COPY_MAP_COUNT) + (mapType + 1) * MAX_COPY_MAP_COUNT;
		int min =  (mapIndex * 2 * MAX_COPY_MAP_COUNT) + mapType * MAX_COPY_MAP_COUNT;
		GameObject retGameObject = null;
		for(int i = min ; i < max ; ++i)
		{
			if(mapInstanceList[i].active == false)
			{
				retGameObject = mapInstanceList[i];
				break;
			}
		}
		// When all three copies are active, the error is logged and null is returned to the
		// caller.
		if(retGameObject == null)
		{
			Debug.Log(mapInstanceList[min].active);
			Debug.Log(min);
			Debug.Log(max);
			Debug.LogError( "map Instance null");
			
		}
		
		return retGameObject;
	}
	
	public GameObject GetMapObject(Vector3 pos)
	{
		
		
		if(bNextMapChange)
		{
			switch((MAP_TYPE)nextMapProgressIndex)
			{
			case MAP_TYPE.MAP_CONNECT:
				// The joining piece comes from the stage being left, not from the new one.
				curGameObject = PickMap(oldMapIndex,nextMapProgressIndex);
				break;
			case MAP_TYPE.MAP_CONTINUE:			
				curGameObject = PickMap(tarGetMapIndex,nextMapProgressIndex);		
				// Clearing the flag here sends the third call after NextMap back to the plain
				// repeating branch.
				bNextMapChange = false;
				break;
			}
			
			curGameObject.GetComponent<BackgroundCheck>().VirtualCreate(pos);	
			nextMapProgressIndex++;	
		}
		else
		{
			curGameObject = PickMap(tarGetMapIndex, 1);
			
			curGameObject.GetComponent<BackgroundCheck>().VirtualCreate(pos);	
		}
		
		return curGameObject;
		
	}
}
