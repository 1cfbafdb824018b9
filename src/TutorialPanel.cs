/*
 * Runs a five-page tutorial. Each checkbox shows its page, and the next button steps forward until
 * page 5, where it closes the panel and, with bReadyToGame, starts the game. OnEnable clears
 * bInit, so the first Update after every activation resets to page 1. Update also clamps local z
 * and keeps PanelBack disabled while bReadyToGame is set.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour {

	// Use this for initialization
	int current_page = 1;
	public bool bReadyToGame;
	bool bInit;
	PanelBack _panelBack;

	public GameObject loadingText;
	void Start () {
		
		_panelBack = GetComponent<PanelBack>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!bInit)
		{
			current_page = 1;
			transform.FindChild("next").FindChild("Label").GetComponent<UILabel>().text = "NEXT";
			// Going through UpdateCheckBox, and not just setting current_page, also shows page 1
			// and checks its box.
			UpdateCheckBox(transform.FindChild("Checkbox 1").gameObject);
			bInit = true;
		}

		//값 보정
		if(transform.localPosition.z > -30.0f)
		{
			Vector3 pos = transform.localPosition;
			pos.z = -30.0f;
			transform.localPosition = pos;
		}

		
		// Each branch writes only when the state differs, so PanelBack is not toggled every frame.
		if(bReadyToGame && _panelBack.enabled)
		{
			_panelBack.enabled = false;
		}
		else if(!bReadyToGame && !_panelBack.enabled)
		{
			_panelBack.enabled = true;
		}
	}

	void OnEnable()
	{
		// OnEnable runs before Start, so this is the first lookup on activation and also covers
		// later reactivations.
		_panelBack = GetComponent<PanelBack>();
		bInit = false;
	}
	void UpdateCheckBox(GameObject checkbox)
	{
		transform.FindChild("Checkbox 1").GetComponent<UICheckbox>().isChecked = false;
		transform.FindChild("Checkbox 2").GetComponent<UICheckbox>().isChecked = false;
		transform.FindChild("Checkbox 3").GetComponent<UICheckbox>().isChecked = false;
		transform.FindChild("Checkbox 4").GetComponent<UICheckbox>().isChecked = false;
		transform.FindChild("Checkbox 5").GetComponent<UICheckbox>().isChecked = false;

		transform.FindChild("page 1").gameObject.SetActiveRecursively(false);
		transform.FindChild("page 2").gameObject.SetActiveRecursively(false);
		transform.FindChild("page 3").gameObject.SetActiveRecursively(false);
		transform.FindChild("page 4").gameObject.SetActiveRecursively(false);
		transform.FindChild("page 5").gameObject.SetActiveRecursively(false);


		// The checkbox's UIButtonActivate target is its page. All five pages were hidden just
		// above, so only this one ends up active.
		checkbox.GetComponent<UICheckbox>().isChecked = true;
		checkbox.GetComponent<UIButtonActivate>().target.SetActiveRecursively(true);


		switch(checkbox.name)
		{
		case "Checkbox 1":
			current_page = 1;
			break;
		case "Checkbox 2":
			current_page = 2;
			break;
		case "Checkbox 3":
			current_page = 3;
			break;
		case "Checkbox 4":
			current_page = 4;
			break;
		case "Checkbox 5":

			current_page = 5;

			if(bReadyToGame)
			{
				transform.FindChild("next").FindChild("Label").GetComponent<UILabel>().text = "START";
			}
			else
			{
				transform.FindChild("next").FindChild("Label").GetComponent<UILabel>().text = "CLOSE";
			}
			break;
		}

		// Any page other than 5 sets the label back to NEXT, so jumping back from page 5 undoes
		// START or CLOSE.
		if(current_page != 5)
		{
			transform.FindChild("next").FindChild("Label").GetComponent<UILabel>().text = "NEXT";
		}
	}


	void NextPage(GameObject nextButton)
	{
		// On page 5 the button hides the whole panel instead of advancing. The loading text
		// appears only when the game is actually started.
		if(current_page == 5)
		{
			this.gameObject.SetActiveRecursively(false);
			if(bReadyToGame)
			{
				GameManager.Instance.GameStart();
				loadingText.SetActiveRecursively(true);
			}
			return;
        }
		current_page++;

		if(current_page == 5)
		{
			if(bReadyToGame)
			{
				nextButton.transform.FindChild("Label").GetComponent<UILabel>().text = "START";
			}
			else
			{
				nextButton.transform.FindChild("Label").GetComponent<UILabel>().text = "CLOSE";
			}
		}



		// From page 2, for example, current_page becomes 3 and "Checkbox 3" receives OnClick. The
		// page switch is left to that checkbox's own click handling.
		string pagename = "Checkbox ";
		pagename+= current_page;

		transform.FindChild(pagename).SendMessage("OnClick");
	}
}
