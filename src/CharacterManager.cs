/*
 * Builds the player object from a saved byte choice. Start asks DataManager for the current
 * character and passes it to ChangeCharacter, which destroys any previous player and instantiates
 * one of three prefabs. The byte is read first as a plain character index, then as a skin code.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

    public enum CHARACTER_INDEX
    {
        CHARACTER_KNIGHT = 0,
        CHARACTER_MAGICIAN,
        CHARACTER_ARCHER
    }

    public enum CHARACTER_SKIN
    {
        SKIN_KNIGHT_1 = 100,
        SKIN_MAGICIAN_1,
        SKIN_ARCHER_1,
        /// <summary>
        /// Shares the value 100 with SKIN_KNIGHT_1, so either name selects the knight prefab with
        /// skin 0.
        /// </summary>
        EGGPLANT_KNIGHT = SKIN_KNIGHT_1
    }


    public GameObject   knightPrefabs;
    public GameObject   magicianPrefabs;
    public GameObject   archerPrefabs;


    private GameObject playerObject;


	// Use this for initialization
    void Awake()
    {
		GameManager.Instance.SetCharacterManager(this);
    }

    void Start()
    {
        ChangeCharacter(DataManager.Instance.GetCurrentCharacter());
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void ChangeCharacter(byte index)
    {
		if (playerObject)
		{
            playerObject.GetComponent<Player>().Release();

            Destroy(playerObject);
            // Destroy takes effect later in the frame, so the field is cleared now and the
            // switches below start from null.
            playerObject = null;
		}
        
        switch ((CHARACTER_INDEX)index)
        {
            case CHARACTER_INDEX.CHARACTER_KNIGHT:
                playerObject = Instantiate(knightPrefabs) as GameObject;
                break;

            case CHARACTER_INDEX.CHARACTER_MAGICIAN:
                playerObject = Instantiate(magicianPrefabs) as GameObject;
                break;

            case CHARACTER_INDEX.CHARACTER_ARCHER:
                playerObject = Instantiate(archerPrefabs) as GameObject;
                break;
        }


        // Indices 0 to 2 stop here, and only other values reach the skin switch. For example, 102
        // fails the first switch and then gives the archer prefab with SetSkin(0).
        if (playerObject != null)
            return;

        // A byte outside 0 to 2 and 100 to 102 matches neither switch, so no player is created.
        switch ((CHARACTER_SKIN)index)
        {
            case CHARACTER_SKIN.SKIN_KNIGHT_1:
                playerObject = Instantiate(knightPrefabs) as GameObject;
                playerObject.GetComponent<Player>().SetSkin(0);
                break;

            case CHARACTER_SKIN.SKIN_ARCHER_1:
                playerObject = Instantiate(archerPrefabs) as GameObject;
                playerObject.GetComponent<Player>().SetSkin(0);
                break;

            case CHARACTER_SKIN.SKIN_MAGICIAN_1:
                playerObject = Instantiate(magicianPrefabs) as GameObject;
                playerObject.GetComponent<Player>().SetSkin(0);
                break;
        }
    }
}
