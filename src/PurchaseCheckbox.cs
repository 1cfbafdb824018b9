/*
 * A click checks this box and switches parentPanel to this box's purchase type.
 */
using UnityEngine;

public class PurchaseCheckbox : MonoBehaviour {
	
	private UICheckbox mycheckBox;
	public  PurchasePanel parentPanel; 
	public  PurchasePanel.PANEL_TYPE type; 

	// Use this for initialization
	void Start () {
		mycheckBox = GetComponent<UICheckbox>(); 
	}
	
	void OnClick()
	{
		mycheckBox.isChecked = true;
		parentPanel.SetType( type ); 
	}
}
