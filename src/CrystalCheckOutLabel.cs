/*
 * Animates a crystal label toward a target balance while checkout code moves crystals between that
 * balance and a pending payment total. OnEnable loads the balance from DataManager and clears the
 * pending total. OnCheckOut and OnCancleCheckOut shift a price between the two counts. Update then
 * moves the shown value toward the balance each frame.
 */
using UnityEngine;

public class CrystalCheckOutLabel : MonoBehaviour {
    private UILabel _label;                 //# 라벨
    private int current_crystal_count;      //# 현재 보유한 크리스탈
    private float cur_crystal;
    private int current_pay_count;          //# 결재 할 예정인 크리스탈
    /// <summary>
    /// Units are crystals per second, so at 60 fps the label changes by about 83 per frame.
    /// </summary>
    private float speed = 5000f;

	// Use this for initialization
	void Start () 
    {
        _label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (cur_crystal > current_crystal_count)
        {
            cur_crystal -= Time.deltaTime * speed;
            // Clamping stops the value overshooting the target and swinging back and forth around
            // it.
            if (cur_crystal < current_crystal_count)
            { 
                cur_crystal = current_crystal_count; 
            }
        }
        if (cur_crystal < current_crystal_count)
        {
            cur_crystal += Time.deltaTime * speed;
            if (cur_crystal > current_crystal_count)
            { 
                cur_crystal = current_crystal_count; 
            }
        }
        // N0 rounds to a whole number and adds thousands separators, so 1234.6 shows as 1,235.
        _label.text = string.Format("{0:N0}", cur_crystal);
	}

    //#--------------------------------------------------
    //# 체크 아웃 할것이다.
    //#--------------------------------------------------
    public void OnCheckOut(int price)
    {
        current_crystal_count -= price;
        current_pay_count += price;
    }

    //#--------------------------------------------------
    //# 체크아웃 시도 했는데 이전으로 나온다.
    //#--------------------------------------------------
    public void OnCancleCheckOut(int price)
    {
        // With nothing pending, the cancel leaves both counts unchanged.
        if (current_pay_count == 0) return;

        current_crystal_count += price;
        current_pay_count -= price;
    }

    //#--------------------------------------------------
    //# 처음 시작
    //#--------------------------------------------------
    void OnEnable()
    {
        _label = GetComponent<UILabel>();
        current_crystal_count = DataManager.Instance.GetCrystalCount();
        _label.text = current_crystal_count.ToString();
        // The shown value starts at the balance, so Update has nothing to animate until a checkout
        // call changes the balance.
        cur_crystal = current_crystal_count;
        current_pay_count = 0;
    }

    //#--------------------------------------------------
    //# 결재해야할 크리스탈
    //#--------------------------------------------------
    public int GetPayCrystal()
    {
        return current_pay_count;
    }
    public int GetCurrentCrystal()
    {
        return current_crystal_count;
    }

}
