/*
 * Keeps a pool of floating UI objects, built from prefabs in Awake, and hands out inactive ones by
 * type. PickUI scans for the first inactive object of the requested type, activates it through
 * VirtualCreate and attaches it under parentPanel. When none is free, PickUI logs an error and
 * returns null. Reset returns every pooled object through VirtualDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISpawnManager : MonoBehaviour
{
	private const int MAX_UI_COUNT = 30;
	public UIPanel parentPanel;
	public GameObject[]	uiPrefabsList;
	List<GameObject> uiList;
	
	
	public enum UI_TYPE
	{
		UI_HP_BAR,
		UI_FLOW_TEXT,
		UI_LEVEL_LABEL,				//# BOSS
		UI_HP_BAR_LARGE,			//# BOSS
	}
	

	void InitializeUI()
	{
		for(int i=0; i<uiPrefabsList.Length; i++)
		{
			int max_count = MAX_UI_COUNT;
			// Floating text gets 60 copies; every other type gets 30.
			if(uiPrefabsList[i].GetComponent<FloatingElement>().ui_type == UI_TYPE.UI_FLOW_TEXT)
				max_count = 60;
			
			for(int j=0; j<max_count; j++)
			{
				GameObject tmpObject = Instantiate(uiPrefabsList[i]) as GameObject;
				tmpObject.SetActiveRecursively(false);
				uiList.Add(tmpObject);
			}
		}
	}

	void Awake()
	{
		uiList = new List<GameObject>();
		// Registers with GameManager before the pool is filled.
		GameManager.Instance.SetUISpawnManager(this);
		InitializeUI();
	}

	public void Reset()
	{
		foreach(var ui in uiList)
		{
			ui.GetComponent<FloatingElement>().VirtualDestroy();
		}
	}

	public GameObject PickUI(UI_TYPE type, GameObject target, bool bFollow = true)
	{
		foreach(var ui in uiList)
		{
			FloatingElement tmpElement = ui.GetComponent<FloatingElement>();
			if(tmpElement.ui_type == type && !ui.active)
			{
				tmpElement.VirtualCreate();
				tmpElement.SpawnAt(target, parentPanel.transform, bFollow);
				return ui;
			}
		}
		Debug.LogError("UI Spawn null");
		return null;
	}
	
	public GameObject PickUI(UI_TYPE type, Vector3 pos)
	{
		foreach(var ui in uiList)
		{
			FloatingElement tmpElement = ui.GetComponent<FloatingElement>();
			if(tmpElement.ui_type == type && !ui.active)
			{
				tmpElement.VirtualCreate();
				// Places the element at a fixed position, with this manager as its target and
				// following turned off.
				tmpElement.SpawnAt(this.gameObject, pos, parentPanel.transform, false);
				return ui;
			}
		}
		Debug.LogError("UI Spawn null");
		return null;
	}

	// Use this for initialization
	void Start ()
	{
	
	}

}
