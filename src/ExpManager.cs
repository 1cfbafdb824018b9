/*
 * Tracks the player's experience and level, shows progress on a UISlider with level and gain
 * labels, and raises level-ups through GameManager. Reset must run before experience is added,
 * because it places the bar and reads the upgrade grade that sets the gain bonus. A gain briefly
 * makes the bar opaque, and Update fades it back.
 */
using UnityEngine;

public class ExpManager : MonoBehaviour
{
	const float DEFAULT_ALPHA = 0.75f;
	private UISlider _expSlider;
	public UILabel expLabel;
	public UILabel levelLabel;
	
	public int[] expTable = null;
	
	private int curExp = 0;
	private int curLevel = 0;
	private bool bMaxLv = false;
	
	public float TargetTime = 0.2f;
	private float curTime = 0.0f;
	
	public GameObject playerObject;
	
	private float increaseExpRate = 0.0f;
	private int increaseExpGrade = 0;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void Reset() {
		this.curExp = 0;
		this.curLevel = 0;
		bMaxLv = false;
		this.curTime = 0.0f;
		// Reset also clears a max-level lock, so experience counts again.
		this._expSlider.sliderValue = 0.0f;
		this.levelLabel.text =  string.Format("Lv. {0}", curLevel+1);
		
		this.playerObject = GameManager.Instance.GetPlayer().gameObject;
		Camera curCam = NGUITools.FindCameraForLayer(playerObject.layer);
			
		// Converts a point a quarter of the screen height up from the bottom into a world point
		// for the player's camera, then into the UI camera's space, so the bar sits at that height
		// on screen.
		Vector3 expPos = new Vector3(0, Screen.height*0.25f, 0);
		Vector3 worldPos = curCam.ScreenToWorldPoint(expPos);
		worldPos.z = 0;
		Vector3 viewportPos = curCam.WorldToViewportPoint(worldPos);
			
		Camera uiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
		viewportPos = uiCamera.ViewportToWorldPoint(viewportPos);
		viewportPos.z = 0.0f;
		this.transform.position = viewportPos;
		
		this.increaseExpGrade = DataManager.Instance.GetUpgrade(DataManager.UPGRADE_TYPE.UPGRADE_EXP);
		// Each upgrade grade adds 5%. For example, grade 2 gives 0.1.
		this.increaseExpRate = this.increaseExpGrade * 0.05f;
	}
	
	void Awake()
	{
		this._expSlider = GetComponent<UISlider>();
		this._expSlider.foreground.GetComponent<UISlicedSprite>().alpha = DEFAULT_ALPHA;
		GameManager.Instance.SetExpManager(this);
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.curTime += Time.deltaTime;
		// After TargetTime seconds without a gain, the bar returns to its default alpha.
		if(this.curTime > this.TargetTime)
		{
			this._expSlider.foreground.GetComponent<UISlicedSprite>().alpha = DEFAULT_ALPHA;
		}
	}
	public float GetIncreaseExpRate() {
		return this.increaseExpRate;	
	}
	
	public void AddIncreaseExpRate(float rate)
	{
		// Reset overwrites this rate, so bonuses added here last only until the next Reset.
		this.increaseExpRate += rate;
	}
	
	public void ExpBoost() {
		int stageNum = GameManager.Instance.GetStageClearCount();
		
		// For example, 3 cleared stages give 4500 base experience before bonuses.
		this.AddExp(stageNum*1500, GameManager.Instance.GetPlayerPosition());
	}
	
	public void AddExp(int exp, Vector3 pos)
	{
		int finalRateExp = (int)(exp*this.increaseExpRate);
		// For example, exp 100 at grade 2 gives 100 + 10 + 2 = 112.
		int finalExp = exp+finalRateExp  + this.increaseExpGrade; // 경험치 업그레이드 등급에 따라서 경험치량을 증가시켜준다.
		this.curExp+=finalExp;
		this._expSlider.foreground.GetComponent<UISlicedSprite>().alpha = 1.0f;
		this.curTime = 0.0f;
		
		GameObject flow = GameManager.Instance.GetUISpawnManager().PickUI(UISpawnManager.UI_TYPE.UI_FLOW_TEXT, pos);
		if(flow != null)
		{
			FlowText text = flow.GetComponent<FlowText>();
			text.Text = string.Format("EXP +{0}", finalExp);
			text.TextColor = Color.magenta;
			text._followTarget = false;
		}
		
		// At the last level, gains still show floating text but no longer change the bar.
		if(this.bMaxLv == true )
		{
			return;
		}
		
		// 마지막 레벨까지 도달했을 경우는 경험치는 넘어도 증가없이 꽉 차도록
		// bar만 처리한다.
		// A gain worth several levels takes them all, up to the last level of the table.
		while(this.curLevel < expTable.Length-1 && this.curExp >= expTable[this.curLevel])
		{
			// For example, with a table of 100, 200 and 300, a gain of 350 from level 0 leaves 250
			// and then 50, and stops at the last index.
			this.curExp-=expTable[this.curLevel];
			LevelUp();

		}
		
		this.levelLabel.text = string.Format("Lv. {0}", curLevel+1);
		// Set Exp Bar
		this._expSlider.sliderValue = (float)this.curExp/(float)(expTable[this.curLevel]);

		
		// At the last table entry the bar is forced full and the lock is set.
		if(expTable.Length-1 == this.curLevel)
		{
			this._expSlider.sliderValue = 1.0f;
			this.bMaxLv = true;
		}
	}
	
	public int GetCurrentExpTable() {
		return this.expTable[this.curLevel];	
	}
	
	public int GetCurrentExp() {
		return this.curExp;
	}
	
	public void LevelUp()
	{
		this.curLevel++;
		
		GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.PLAYER_LEVEL_UP);
		GameManager.Instance.PlayerLevelUp();
		this.levelLabel.text = string.Format("Lv. {0}", curLevel+1);
	}
	
	public int GetPlayerLevel() {
		return this.curLevel + 1;
	}
}
