using UnityEngine;

public class CrystalCountLabel : MonoBehaviour {
    private UILabel _label;
	// Use this for initialization
	void Start () {
        _label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        // Skips frames with no UILabel; the stored balance is polled every frame.
        if (_label)
        {
            _label.text = string.Format("{0:N0}",DataManager.Instance.GetCrystalCount());
        }
	}
}
