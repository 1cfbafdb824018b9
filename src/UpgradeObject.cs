/*
 * Shows one upgrade track as a row of empty slots, with filled slots laid over them up to the
 * stored grade, and sells the next grade for crystals. The slot count depends on the current
 * character base, and the price comes from priceTable indexed by the current grade. Update
 * relabels the price each frame and switches between the buy button and the purchase animation.
 * OnClick spends crystals, adds a grade, saves, and sets the store panel to coins.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeObject : MonoBehaviour {

	// Use this for initialization
	public GameObject backPrefabs;
	public GameObject forwardPrefabs;
	public DataManager.UPGRADE_TYPE type;
	public int[] priceTable;
	int curGrade;
    public int knightMaxGradeCount = 5;
    public int archerMaxGradeCount = 5;
    public int magicianMaxGradeCount = 5;
    int maxGradeCount = 5;
	UIButtonPlayAnimation _connectPurchase;

	List<GameObject> spriteList;

	// Use this for initialization

	UIImageButton _button;
	UILabel _label;

	public float width_size = 20.0f;
    public Vector3 custom_pos;
	void Start () {


		spriteList = new List<GameObject>();

		UpdateObject();
        
		transform.parent.GetComponent<UpgradePanel>().RegistUpgradeObject(this);

        _connectPurchase = this.GetComponent<UIButtonPlayAnimation>();
    }
	public void UpdateObject()
	{
		// Every slot object made by an earlier call is destroyed first, so the row can be rebuilt
		// after the character base changes.
		foreach(GameObject ob in spriteList)
		{
			Destroy(ob);
        }

		_button = GetComponent<UIImageButton>();
		_label = transform.FindChild("price").gameObject.GetComponent<UILabel>();

		switch(DataManager.Instance.GetCurrentCharacterBase())
		{
		case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
			maxGradeCount = knightMaxGradeCount;
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
			maxGradeCount = archerMaxGradeCount;
			break;
		case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
			maxGradeCount = magicianMaxGradeCount;
			break;
		}

		curGrade = DataManager.Instance.GetUpgrade(type);
        
		if(backPrefabs == null && forwardPrefabs == null)
		{
			Debug.LogError("image is null");
			return;
		}

		for(int i = 0; i < maxGradeCount; i++)
		{
			GameObject back = Instantiate(backPrefabs) as GameObject;
			back.transform.parent = transform;
            // Slot i sits at custom_pos.x + i * width_size. With the default width of 20, slot 3
            // is at custom_pos.x + 60. Filled slots use the same positions, so they cover the
            // empty ones.
            back.transform.localPosition = new Vector3(custom_pos.x + i * width_size, custom_pos.y, 0.0f);
			back.transform.localScale = backPrefabs.transform.localScale;
            spriteList.Add(back);
			
        }
		for(int i = 0; i < curGrade; i++)
		{
			GameObject front = Instantiate(forwardPrefabs) as GameObject;
			front.transform.parent = transform;
            front.transform.localPosition = new Vector3(custom_pos.x + i * width_size, custom_pos.y, 0.0f);
            front.transform.localScale = forwardPrefabs.transform.localScale;
            spriteList.Add(front);
        }
    }

	void AddGrade()
	{
		// With maxGradeCount 5 and curGrade 4, one more grade is allowed and curGrade becomes 5.
		// At 5 the call returns without change.
		if(curGrade + 1 > maxGradeCount) return;
        
		GameObject front = Instantiate(forwardPrefabs) as GameObject;
		front.transform.parent = transform;
        // The new slot uses the grade before the increment as its index, so it lands on the next
        // empty slot.
        front.transform.localPosition = new Vector3(custom_pos.x + curGrade * width_size, custom_pos.y, 0.0f);
        front.transform.localScale = forwardPrefabs.transform.localScale;
        spriteList.Add(front);
		curGrade++;


		GameManager.Instance.GetStatisticsManager().AddUpgradeCount();
		// The new grade is stored as a byte and saved immediately.
		DataManager.Instance.Upgrade(type, (byte)curGrade);

		DataManager.Instance.CharacterSave();
	}
	// Update is called once per frame
	void Update () {
	

		// At full grade priceTable is never read. For every lower grade, priceTable needs an entry
		// at index curGrade.
		if(curGrade+1 > maxGradeCount)
		{
			_label.text = "MAX";
			_button.enabled = false;
			_connectPurchase.enabled = false;
			return;
		}

		
		_label.text = string.Format("{0:N0}",priceTable[curGrade]);
        
		// If the price exceeds the crystal count, the buy button is disabled and the purchase
		// animation is enabled in its place, and the reverse when the player can afford it.
		if(priceTable[curGrade] > DataManager.Instance.GetCrystalCount())
		{
			//가격이 구매하려는 가격보다 적다면
			_button.enabled = false;
			_connectPurchase.enabled = true;
		}
		else
		{
			_button.enabled = true;
			_connectPurchase.enabled = false;
		}
	}
	public void OnClick()
	{
        // Crystals are spent only when the button is enabled, which Update allows only while the
        // price fits. The store panel type is set to COIN on every click.
        if (_button.enabled)
        {
            DataManager.Instance.DecreaseCrystalCount(priceTable[curGrade]);
            GameManager.Instance.GetSoundManager().PlaySFX(SoundManager.SOUND_EFFECT.BUY_SOUND);
            AddGrade();
        }
        GameManager.Instance.GetStoreConnectPanel().SetType(PurchasePanel.PANEL_TYPE.COIN);
    }
}
