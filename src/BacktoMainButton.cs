using UnityEngine;

public class BacktoMainButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// Restore normal time scale first so the lobby does not come back paused.
		Time.timeScale = 1.0f;
		GameManager.Instance.bGameStart = false;
		GameManager.Instance.ResetGame();
        GameManager.Instance.ShowLobby();

        transform.parent.gameObject.SetActive(false);
    }
}
