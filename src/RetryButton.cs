/*
 * Restarts the game on click and keeps the main, resume and retry buttons disabled until the
 * monster spawn manager reports its monsters initialized. Then it closes the parent panel and
 * restores normal time.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {
	private bool bClicked;
	public UIButton mainbutton;
	public UIButton resumebutton;
	

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bClicked && GameManager.Instance.GetMonsterSpawnManager().IsInitializeMonster())
		{
			// Deactivating the parent also deactivates this button, so Update stops until the
			// panel is shown again.
			transform.parent.gameObject.SetActiveRecursively(false);
			Time.timeScale = 1;
			bClicked = false;
			
			mainbutton.isEnabled = true;
			resumebutton.isEnabled = true;
			GetComponent<UIButton>().isEnabled = true;

		}
	}
	
	void OnClick()
	{
		GameManager.Instance.GameStart();
		bClicked = true;

		mainbutton.isEnabled = false;
		resumebutton.isEnabled = false;
		GetComponent<UIButton>().isEnabled = false;
	}
	
	void OnEnable()
	{
		bClicked = false;
	}
}
