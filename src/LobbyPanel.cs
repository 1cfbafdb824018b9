/*
 * Lobby screen that repositions its grid half a second after each enable and opens the game-close
 * popup on Escape or Z; OnYes quits the application.
 */
using UnityEngine;

public class LobbyPanel : MonoBehaviour {
    public UIGrid uiGrid;
	// Use this for initialization
    void Awake()
    {
        this.gameObject.SetActiveRecursively(true);
    }

    void OnEnable()
    {
        
        Invoke("InvokeReposition", 0.5f);
    }

    void InvokeReposition()
    {
        Debug.Log("reposition");
        if (uiGrid != null)
        {
            uiGrid.Reposition();
        }
    }
	// Update is called once per frame
    void Update()
    {
        // GetKeyUp is true only in the frame the key is released, so each press asks for one
        // popup.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Z))
        {
            GameManager.Instance.GetPopupPanel().PopupMesseage(PopupPanel.POPUP_MESSAGE.GAME_CLOSE, this.gameObject);
        }
    }

	void OnYes()
	{
		Debug.Log("quit");
		Application.Quit();
	}
}
