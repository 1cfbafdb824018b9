using UnityEngine;

public class RecordCheckBox : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnActivate(bool check)
	{
		DataManager.Instance.SetRecordCheckBox(check);			
	}
	
	void OnEnable()
	{
		// Syncs the checkbox with the saved setting every time the object is shown.
		GetComponent<UICheckbox>().isChecked = DataManager.Instance.IsRecordCheckBox();
	}
}
