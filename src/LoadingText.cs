using UnityEngine;

public class LoadingText : MonoBehaviour {
	
	/// <summary>
	/// Tip keys run loading_tip_0 to loading_tip_4; Random.Range excludes the upper bound 5.
	/// </summary>
	const int tip_count = 5;
	public string[] loadingTip;
	
	public GameObject boostPanel;
	public GameObject tutorialPanel;
	
	GameObject tipOb;
	GameObject loadingOb;
	
	bool bChanged;

	// Use this for initialization
	void Start () 
	{
		tipOb = transform.FindChild("tip").gameObject;
		
		string tipKey = string.Format( "loading_tip_{0}" , Random.Range( 0 , tip_count ) );
		tipOb.GetComponent<UILabel>().text = Localization.instance.Get( tipKey );
		
		loadingOb = transform.FindChild("loading").gameObject;
		
		// z -10 puts the loading text in front of the panels.
		transform.localPosition = new Vector3( 0f , 0f , -10f );
		bChanged = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While the boost or tutorial panel is up, one new tip is picked per showing and the
		// labels hidden below are shown again; bChanged stops a re-pick each frame.
		if( boostPanel.active || tutorialPanel.active )
		{
			if( false == bChanged )
			{
				string tipKey = string.Format( "loading_tip_{0}" , Random.Range( 0 , tip_count ) );
				tipOb.GetComponent<UILabel>().text = Localization.instance.Get( tipKey );
				tipOb.SetActiveRecursively( true );
				loadingOb.SetActiveRecursively( true );
				bChanged = true;
			}
		}
		else if( tipOb.active )
		{
			tipOb.SetActiveRecursively( false );
			loadingOb.SetActiveRecursively( false );
			bChanged = false;
		}
	}
}
