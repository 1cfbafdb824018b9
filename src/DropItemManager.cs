using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps fixed pools of pre-instantiated drop items and hands out inactive ones, so a drop is
/// skipped when its pool is empty. It also counts combos and rations magnet, power-up and star
/// drops with wait timers.
/// </summary>
public class DropItemManager : MonoBehaviour
{
	// 한번에 생성이 가능한 아이템 갯수는 기본 30개이다.
	// 30개 이상 아이템이 필요할 경우, 이 숫자를 변경해주자.
	const int MAX_DROP_ITEM_COUNT = 30;
	const int COMBO_FEVER_MODE_COUNT = 10;
	const int COMBO_MAX_FEVER_MODE_COUNT = 99;
	const int comboLabelSize = 18;
	
	public enum DROP_ITEM_TYPE
	{
		DROP_COIN = 0,
		DROP_EXPBOOK = 1,
		DROP_POWERUP = 2,
		DROP_MAGNET = 3,
		DROP_SHIELD = 4,
		DROP_COIN_RARE = 5,
		DROP_STAR = 6,
		DROP_COIN_2	= 7,
	};

	// 아이템의 종류가 추가될때마다 여기 추가해주는 방식이다.
	public GameObject[] dropPerfabs;
	// 아이템이 생성될때마다 이 리스트에 추가되게 된다.
	private List<GameObject> dropItemList;
	
	// 자석 아이템 필요
	// 자석 필요 타겟 타임
	public float magnetTargetTime = 10.0f;
	/// <summary>
	/// Holds the inspector value so the magnet wait can return to it after WaitMagnet sets a
	/// different length.
	/// </summary>
	private float originalMagnetTargetTime;	// defualt값. 자석 나왔을 때 time압축시가 있으므로
	// 자석 지연을 위해 필요한 변수
	private float magnetCurTime = 0.0f;
	// 자석 아이템이 등장하면 일정시간 동안 등장하지 않게 하기 위함
	private bool bWaitMagnet = false;

	// 파워업 아이템
	// 파워업 필요 타겟 타임
	public float doubleShotTargetTime = 10.0f;
	private float originalDoubleShotTargetTime;
	// 파워업 지연을 위해 필요한 변수
	private float doubleShotCurTime = 0.0f;
	// 파워업 아이템이 등장하면 일정시간 동안 등장하지 않게 하기 위함
	private bool bWaitDoubleShot = false;
	
	
	// 별 아이템 필요
	public float starTargetTime = 40.0f;
	// 별 지연을 위해 필요한 변수
	private float starCurTime = 0.0f;
	// 별 아이템이 등장하면 일정시간 동안 등장하지 않게 하기 위함
	private bool bWaitStar = false;

	
	/// <summary>
	/// Thresholds compare this count with &gt;= in AddCombo and RandomPickItem but with &gt; in
	/// DropItem(DROP_ITEM_TYPE), so a count of exactly 10 or 99 is tiered differently there.
	/// </summary>
	private int comboCount = 0;
	public UILabel comboLabel;
	
	private void Awake()
	{
		this.dropItemList = new List<GameObject>();
		GameManager.Instance.SetDropItemManager(this);
		
		this.originalMagnetTargetTime = this.magnetTargetTime;
		this.originalDoubleShotTargetTime = this.doubleShotTargetTime;
	}
	
	// Use this for initialization
	void Start ()
	{
		InitializeDropItem();
	}
	
	/// <summary>
	/// Blocks power-up drops for the given seconds; Update restores the default length once it has
	/// passed.
	/// </summary>
	public void WaitDoubleShot(float time) {
		this.bWaitDoubleShot = true;
		this.doubleShotCurTime = 0.0f;
		this.doubleShotTargetTime = time;
	}
	
	public void WaitMagnet(float time) {
		this.bWaitMagnet = true;
		this.magnetCurTime = 0.0f;
		this.magnetTargetTime = time;
	}
	
	/// <summary>
	/// At 10 or more combos the label turns yellow at 1.15x size, at 99 or more red at 1.25x. It
	/// pops to 1.5x over 0.12s, then returns to base size over 0.24s.
	/// </summary>
	public void AddCombo() {
		
		++this.comboCount;
		
		float comboLabelScale = comboLabelSize;
		
		if(this.comboCount >= COMBO_MAX_FEVER_MODE_COUNT) {
			
			this.comboLabel.color = Color.red;
			comboLabelScale = comboLabelSize * 1.25f;
			
		} else if(this.comboCount >= COMBO_FEVER_MODE_COUNT) {
			
			this.comboLabel.color = Color.yellow;
			comboLabelScale = comboLabelSize * 1.15f;
			
		}
		else {
			
			this.comboLabel.color = Color.white;
			iTween.Stop(this.comboLabel.gameObject);
		}
		
		// Stops any running tween first so a fast run of combos does not stack scale animations on
		// the label.
		iTween.Stop(this.comboLabel.gameObject);
		this.comboLabel.text = string.Format("COMBO {0}",this.comboCount);
		this.comboLabel.transform.localScale = new Vector3(comboLabelScale, comboLabelScale, comboLabelScale);
		
		iTween.ScaleTo(this.comboLabel.gameObject, 
		iTween.Hash("scale",this.comboLabel.transform.localScale * 1.5f,
		"time",0.12f, "easytype","easeOutExpo"));
		
			
		// The delay of 0.12 matches the first tween's time, so the shrink back begins as the pop
		// ends.
		iTween.ScaleTo(this.comboLabel.gameObject, 
		iTween.Hash("scale",this.comboLabel.transform.localScale,
		"delay",0.12f, "time",0.24f));
	}
	
	public void ComboCrash() {
		
		this.comboCount = 0;
		this.comboLabel.text = string.Empty;
		this.comboLabel.color = Color.white;
	}
	
	/// <summary>
	/// Hides every pooled item and starts all three rare items in their wait state with time
	/// already credited. Power-up and magnet begin half done, using the current target times before
	/// those are reset. The star begins a fifth done, 8 of 40 seconds by default.
	/// </summary>
	public void Reset() {
		
		foreach(GameObject go in this.dropItemList)
		{
			DropItem item = go.GetComponent<DropItem>();
			item.VirtualDestroy();
		}
		this.bWaitDoubleShot = true;
		this.doubleShotCurTime = this.doubleShotTargetTime * 0.5f; // target time에 도달하지 않아도 connection 후 1/2시간이 흘렀으면 connection가능함
		this.doubleShotTargetTime = this.originalDoubleShotTargetTime; // 파워업 필요 시간 초기화하기함
		
		this.bWaitMagnet = true;
		this.magnetCurTime = this.magnetTargetTime * 0.5f; // target time에 도달하지 않아도 connection 후 1/2시간이 흘렀으면 connection가능함
		this.magnetTargetTime = this.originalMagnetTargetTime; // 자석 필요 시간 초기화
		
		this.bWaitStar = true;
		this.starCurTime = this.starTargetTime * 0.2f; // 대기 시간의 1/5이 이미 흐른 상태로 시작함

		this.comboCount = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		if(this.bWaitMagnet == true) {
			this.magnetCurTime += Time.deltaTime;
			// After the wait passes, a magnet may drop again and the target goes back to the
			// default length.
			if(this.magnetCurTime > this.magnetTargetTime) {
				this.bWaitMagnet = false;
				this.magnetCurTime = 0.0f;
				this.magnetTargetTime = this.originalMagnetTargetTime;
			}
		}
		
		if(this.bWaitDoubleShot == true) {
			this.doubleShotCurTime += Time.deltaTime;
			if(this.doubleShotCurTime > this.doubleShotTargetTime) {
				this.bWaitDoubleShot = false;
				this.doubleShotCurTime = 0.0f;
				this.doubleShotTargetTime = this.originalDoubleShotTargetTime;
			}
		}
		
		if(this.bWaitStar == true) {
			this.starCurTime += Time.deltaTime;
			if(this.starCurTime > this.starTargetTime) {
				this.bWaitStar = false;
				this.starCurTime = 0.0f;
				Debug.Log("star ready");
			}
		}
	}
	
	// 설정해준 프리팹에 따라서 MAX_DROP_ITEM_COUNT 만큼 오브젝트를 Instantiate 해준다.
	// 초기에 미리 생성해준 이후에는 Drop되는 아이템을 Instantiate해준다기보다는 
	// 안보이는 상태로 가정하고 비활성화시킨 오브젝트 중에 활성화시키는 방식으로 
	// Create, Destroy의 반복을 줄임으로서 불필요한 메모리 반복을 줄이게된다.
	private void InitializeDropItem()
	{
		// Pool sizes are 30 for each coin prefab, 15 for experience books and 10 for each other
		// prefab. The 10 comes from COMBO_FEVER_MODE_COUNT.
		for(int i = 0; i < this.dropPerfabs.Length; ++i)
		{
			int createCount = MAX_DROP_ITEM_COUNT;
			DROP_ITEM_TYPE type = this.dropPerfabs[i].GetComponent<DropItem>().dropItemType;
			if(type == DROP_ITEM_TYPE.DROP_COIN || type == DROP_ITEM_TYPE.DROP_COIN_2)
			{
				createCount = MAX_DROP_ITEM_COUNT;
			}
			else if(type == DROP_ITEM_TYPE.DROP_EXPBOOK)
			{
				createCount = 15;
			}
			else
			{
				createCount = COMBO_FEVER_MODE_COUNT;				
			}
				
			for(int j = 0; j < createCount; ++j)
			{
				GameObject instance = Instantiate(this.dropPerfabs[i]) as GameObject;
				this.dropItemList.Add(instance);
			}
		}
	}
	
	/// <summary>
	/// True while any pooled item is active or a bonus box is on the field.
	/// </summary>
	public bool IsFieldItem()
	{
		foreach(GameObject go in this.dropItemList)
		{
			if(go.active==true)
			{
				return true;				
			}
		}
		
		// 보너스 상자가 필드에 있는 지 확인
		if(GameManager.Instance.GetCoinManager().IsFieldBonusBox() == true) {
			return true;	
		}
		
		return false;
	}
	
	// 리스트에서 타입에 해당하는 객체를 뽑아다가 리턴시켜준다.
	// 상대편은 이 객체를 받아와서 자기 위치를 변경시켜줌으로서 생성을 대체한다.
	private GameObject PickUpDropItem(DROP_ITEM_TYPE type)
	{
		
		// PICK Item
		if(type == DROP_ITEM_TYPE.DROP_MAGNET) {
			this.bWaitMagnet = true;
		}
		if(type == DROP_ITEM_TYPE.DROP_POWERUP) {
			this.bWaitDoubleShot = true;
		}
		if(type == DROP_ITEM_TYPE.DROP_STAR) {
			this.bWaitStar = true;
		}
		
		foreach(GameObject go in this.dropItemList)
		{
			DropItem item = go.GetComponent<DropItem>();
			if((item.dropItemType == type) && (go.active==false))
			{
				item.VirtualCreate();
				return go;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Normal monsters drop 1 or 2 items, bosses drop 15. Unlisted monster types drop 1.
	/// </summary>
	public void DropItem(MonsterBase.MonsterType type, Vector3 _pos)
	{
		int dropCount = 1;
		bool bBossDrop = false;
		
		// 몬스터의 종류에 따라 (크기도 그렇고, 의미도 있는 구분) 1개 혹은 2개의 아이템을 떨군다.
		switch(type)
		{
			case MonsterBase.MonsterType.AIR_MONSTER : dropCount = 1;
			break;

			case MonsterBase.MonsterType.ARCHER_MONSTER : dropCount = 1;
			break;
			
			case MonsterBase.MonsterType.CENTER_ATTACK_MONSTER : dropCount = 2;
			break;
			
			case MonsterBase.MonsterType.RUN_TO_PLAYER_MONSTER : dropCount = 2;
			break;
			
			// 보스몬스터는 다른 몬스터보다 아이템을 많이 떨군다.
			case MonsterBase.MonsterType.BOSS_MONSTER : bBossDrop = true; dropCount = 15;
			break;
		}
		
		for(int i = 0; i < dropCount; ++i)
		{
			// Each drop in a burst gets a slightly different z, 0.20, 0.21 and so on, to keep a
			// draw order between overlapping items.
			_pos.z= 0.2f+ 0.01f * i;
			GameObject pickItem = RandomPickItem(bBossDrop);
			
			// Stops the whole burst at the first empty pool, so the later drops are lost.
			if(pickItem == null){
				return;	
			}
			
			pickItem.transform.position = _pos;
		}
		
		
	}
	
	/// <summary>
	/// Above 99 combos a coin becomes a rare coin, and above 10 it becomes a second-tier coin.
	/// </summary>
	public void DropItem(DROP_ITEM_TYPE type, Vector3 pos) {
		
		if(type == DROP_ITEM_TYPE.DROP_COIN) {
			if(this.comboCount > COMBO_MAX_FEVER_MODE_COUNT) {
				type = DropItemManager.DROP_ITEM_TYPE.DROP_COIN_RARE;
			}
			else if(this.comboCount > COMBO_FEVER_MODE_COUNT ) {
				type = DropItemManager.DROP_ITEM_TYPE.DROP_COIN_2;
			}
		}
		
		GameObject pickItem = this.PickUpDropItem(type);
		
		if(pickItem == null){
			return;	
		}
		
		pickItem.transform.position = pos;
	}
	
	/// <summary>
	/// Unlike DropItem, an empty pool skips only that one item and the loop goes on.
	/// </summary>
	public void DropCoinBonus(Vector3 _pos, int count)
	{
		for(int i = 0; i < count; ++i)
		{
			_pos.z= 0.2f + 0.01f * i;
			GameObject pickItem = GetPickRareItem();
						
			if(pickItem == null){
				continue;
			}
			
			pickItem.transform.position = _pos;
		}
	}
	
	private GameObject GetPickRareItem()
	{
		GameObject pickItem;
		 

		// Of 0..999: 981..999 is star (19), 951..980 power-up (30), 851..950 magnet (100), the
		// rest experience book.
		int rand = Random.Range(0, 1000);
		DROP_ITEM_TYPE type = DROP_ITEM_TYPE.DROP_EXPBOOK;
		if(rand>980)
		{
			type = DROP_ITEM_TYPE.DROP_STAR;
		}
		else if(rand>950)
		{
			type = DROP_ITEM_TYPE.DROP_POWERUP;
		}
		else if(rand>850)
		{
			type = DROP_ITEM_TYPE.DROP_MAGNET;
		}		
		else
		{
			type = DROP_ITEM_TYPE.DROP_EXPBOOK;
		}
		// 자석이 나와있는 상태면 Item Pool에 자석 아이템을 Pick해도 없을 것이다.
		// 아이템 중복을 방지하기 위해서 자석아이템을 Pick하려 하다면 경험치 책을 Pick하게끔 한다.
		if(type == DROP_ITEM_TYPE.DROP_MAGNET && this.bWaitMagnet==true)
		{
			type = DROP_ITEM_TYPE.DROP_EXPBOOK;	
		}
		
		// 파워업이 나와있는 상태면 Item Pool에 파워업 아이템을 Pick해도 없을 것이다.
		// 아이템 중복을 방지하기 위해서 파워업아이템을 Pick하려 하다면 경험치 책을 Pick하게끔 한다.
		if(type == DROP_ITEM_TYPE.DROP_POWERUP && this.bWaitDoubleShot == true)
		{
			type = DROP_ITEM_TYPE.DROP_EXPBOOK;			
		}
		
		// 별이 나와있는 상태면 Item Pool에 별 아이템을 Pick해도 없을 것이다.
		// 아이템 중복을 방지하기 위해서 별아이템을 Pick하려 하다면 경험치 책을 Pick하게끔 한다.
		if(type == DROP_ITEM_TYPE.DROP_STAR && this.bWaitStar == true)
		{
			type = DROP_ITEM_TYPE.DROP_EXPBOOK;
		}
		
		// While monster spawning is paused only experience books drop.
		if(GameManager.Instance.GetMonsterSpawnManager().IsPause() == true) {
			type = DROP_ITEM_TYPE.DROP_EXPBOOK;
		}

		
		pickItem = PickUpDropItem(type);
		
		return pickItem;
	}
	
	// 일반 Monster가 아이템을 떨구게될 때 랜덤으로 경험치 아이템 혹은 동전 아이템을 떨구게 된다.
	private GameObject RandomPickItem(bool bBossDrop)
	{
		GameObject pickItem;
		 

         // Of 0..999: 991..999 is star (bosses never), 981..990 power-up, or 981..999 for bosses;
         // 966..980 experience book, 951..965 magnet, the rest coin.
         int rand = Random.Range(0, 1000);
		DROP_ITEM_TYPE type = DROP_ITEM_TYPE.DROP_COIN;
		if(rand>990 && bBossDrop == false)
		{
			type = DROP_ITEM_TYPE.DROP_STAR;
		}
		else if(rand>980)
		{
			type = DROP_ITEM_TYPE.DROP_POWERUP;
		}
		else if(rand>965)
		{
			type = DROP_ITEM_TYPE.DROP_EXPBOOK;
		}
		else if(rand>950)
		{
			type = DROP_ITEM_TYPE.DROP_MAGNET;
		}		
		else
		{
			type = DROP_ITEM_TYPE.DROP_COIN;
		}
		
		// 자석이 나와있는 상태면 Item Pool에 자석 아이템을 Pick해도 없을 것이다.
		// 아이템 중복을 방지하기 위해서 자석아이템을 Pick하려 하다면 코인을 Pick하게끔 한다.
		if(type == DROP_ITEM_TYPE.DROP_MAGNET && this.bWaitMagnet==true)
		{
			type = DROP_ITEM_TYPE.DROP_COIN;	
		}
		
		// 파워업이 나와있는 상태면 Item Pool에 파워업 아이템을 Pick해도 없을 것이다.
		// 아이템 중복을 방지하기 위해서 파워업아이템을 Pick하려 하다면 코인을 Pick하게끔 한다.
		if(type == DROP_ITEM_TYPE.DROP_POWERUP && this.bWaitDoubleShot == true)
		{
			type = DROP_ITEM_TYPE.DROP_COIN;			
		}
		
		// 별이 나와있는 상태면 Item Pool에 별 아이템을 Pick해도 없을 것이다.
		// 아이템 중복을 방지하기 위해서 별아이템을 Pick하려 하다면 코인을 Pick하게끔 한다.
		if(type == DROP_ITEM_TYPE.DROP_STAR && this.bWaitStar == true)
		{
			type = DROP_ITEM_TYPE.DROP_COIN;
		}
		
		if(GameManager.Instance.GetMonsterSpawnManager().IsPause() == true) {
			type = DROP_ITEM_TYPE.DROP_COIN;
		}

		
		if(type == DROP_ITEM_TYPE.DROP_COIN)
		{
			// About 3 percent of coins (971..999) become rare coins before the combo check, so a
			// rare coin stays rare during fever.
			int coinPer = Random.Range(0, 1000);
			if(coinPer > 970) {
				type = DROP_ITEM_TYPE.DROP_COIN_RARE;				
			}
		}
		
		if(this.comboCount >= COMBO_FEVER_MODE_COUNT && type == DROP_ITEM_TYPE.DROP_COIN) {
			type = DROP_ITEM_TYPE.DROP_COIN_2;
		}
		
		pickItem = PickUpDropItem(type);
		
		return pickItem;
				
	}
}
