using UnityEngine;

public class PanelBack : MonoBehaviour {
	
	private UIButton _button;
	
	private UIImageButton _imageButton;
	
	public bool bParentPanel = true; 
	public bool bPopupWindow = false;
	
	bool bClose = false; 
	
	
	// Use this for initialization
	void Start () {
		// Panels without a "back" child close themselves in BackPanel instead.
		if( null == transform.FindChild( "back") )
		{
			/// 백 버튼이 없다면 return 
			return; 
		}
		_button = transform.FindChild( "back").gameObject.GetComponent<UIButton>();
		
		if( null == _button )
		{	
			_imageButton= transform.FindChild( "back").gameObject.GetComponent<UIImageButton>();
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// The close runs one frame after the key press, set through bClose; a popup gives up the
		// popup state then too, so every panel under it still sees it open in the frame of the press.
		if( true == bClose )
		{
			bClose = false;
			if( true == bPopupWindow )
			{
				GameManager.Instance.PopupWindowClose(); 	
			}
			BackPanel(); 
		}
		
		// Escape is the Android back key; Z does the same in the editor.
		if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Z))
		{			
			// While a popup is open, only a popup panel reacts, so the panels under it stay open.
			if( GameManager.Instance.isPopupWindow() )
			{
				if( true == bPopupWindow )
				{
					bClose = true;
				}
			}
			else
			{
				bClose = true; 
			}
		}
		
		
	}
	
	/// <summary>
	/// Presses the back button if it is active; only with no back child does the panel hide itself.
	/// </summary>
	public void BackPanel()
	{	
		bool bPressed = false;
		
		if( _button && _button.gameObject.active )
		{
			_button.SendMessage( "OnClick" );
			bPressed = true;
		}
		if( _imageButton && _imageButton.gameObject.active )
		{
			_imageButton.SendMessage( "OnClick" );
			bPressed = true;
		} 
		
		if( false == bPressed && false == (bool)transform.FindChild("back") )
		{
			gameObject.SetActiveRecursively( false ) ; 	
		}
	}
	
	
	void OnEnable()
	{
		bClose = false;
		if( bPopupWindow )
		{
			GameManager.Instance.SetPopupWindow( gameObject ); 	
		}
		
		// Parent panels register with the store panel so it knows where to return.
		if( false == bParentPanel )
		{
			return; 
		}
		
		if( GameManager.Instance.GetStoreConnectPanel() )
			GameManager.Instance.GetStoreConnectPanel().ParentPanel( gameObject ); 
	}
	
	/// <summary>
	/// A popup clears the popup state when it is hidden by any path.
	/// </summary>
	void OnDisable()
	{
		if( bPopupWindow )
		{
			GameManager.Instance.PopupWindowClose(); 	
		}
	}
}
