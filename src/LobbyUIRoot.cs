/*
 * Registers the lobby UIRoot with GameManager on Awake and switches the lobby screen on or off.
 * Both methods walk the same Camera/Anchor path by child name, close each secondary panel and
 * reset the character panel. ShowLobby first reactivates the whole root tree, then recenters and
 * shows the lobby and shadow panels; HideLobby just hides those two. If a child is renamed or
 * moved, FindChild returns null and the call after it throws.
 */
using UnityEngine;

public class LobbyUIRoot : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so ShowLobby and HideLobby need Awake to have run first.
    /// </summary>
    UIRoot _root; 
	// Use this for initialization
	void Awake () {
        _root = GetComponent<UIRoot>(); 
		GameManager.Instance.SetLobbyUiRoot( GetComponent<UIRoot>() ); 
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public void ShowLobby()
	{
        // SetActiveRecursively turns on every descendant, including panels meant to stay closed,
        // so the lines below switch those back off right after.
        _root.gameObject.SetActiveRecursively( true ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Objective Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Option Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Upgrade Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Boost Panel" ).gameObject.SetActiveRecursively( false ); 
		
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "StoreConnectPanel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Purchase Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Tutorial Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Popup Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Statistics Panel" ).gameObject.SetActiveRecursively( false ); 
 		
        // Character Panel is left active in both show and hide; only its Reset is called.
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Character Panel" ).GetComponent<CharacterPanel>().Reset() ;  
        
        // Lobby Panel is moved to the world origin before it is shown, wherever it was left.
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Lobby Panel" ).transform.position = Vector3.zero ; 
        // These two use SetActive, which leaves their children's own active flags unchanged,
        // unlike the SetActiveRecursively calls above.
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Lobby Panel" ).gameObject.SetActive( true ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "shdow panel" ).gameObject.SetActive( true ); 

	}
	
	public void HideLobby()
	{
        // HideLobby leaves the root and its camera active and only turns off the panels listed
        // here.
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Objective Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Option Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Upgrade Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Boost Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "StoreConnectPanel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Purchase Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Tutorial Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Popup Panel" ).gameObject.SetActiveRecursively( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Statistics Panel" ).gameObject.SetActiveRecursively( false ); 
 		
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Character Panel" ).GetComponent<CharacterPanel>().Reset() ;  
        
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "Lobby Panel" ).gameObject.SetActive( false ); 
        _root.transform.FindChild("Camera").FindChild( "Anchor" ).FindChild( "shdow panel" ).gameObject.SetActive( false ); 
	}
}
