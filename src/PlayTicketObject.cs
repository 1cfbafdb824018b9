using UnityEngine;
using System.Collections.Generic;


public class PlayTicketObject : MonoBehaviour {
	
	/// <summary>
	/// Six slots are shown; the label shows any count above six as "+n".
	/// </summary>
	const int MAX_TICKET_COUNT = 6;
	public GameObject heart_Prefabs;
	
	List<GameObject> heart_list;
	
	int max_ticket ; 
	int cur_ticket ; 
	
	
	public UILabel timeLabel; 
	
	int myTicketCount = MAX_TICKET_COUNT; 
	
	
	// Use this for initialization
	void Start () 
	{
		heart_list = new List<GameObject>();
		
		for( int i = 0; i < MAX_TICKET_COUNT ; ++ i )
		{
			GameObject ob = Instantiate( heart_Prefabs ) as GameObject;
			Vector3 originScale = ob.transform.localScale;
			ob.transform.parent = transform;
			ob.transform.localScale = originScale;
			Vector3 newpos = Vector3.right *  originScale.x * i;
			ob.transform.localPosition = newpos;
			ob.GetComponent<UISprite>().alpha = 0;
			
			
			heart_list.Add( ob ) ; 
		}
		
		// Tickets are built in Start, and Reset before that only stores the count.
		myTicketCount = DataManager.Instance.GetPlayTicket();
		
		
		
		Reset( myTicketCount ); 
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// Redraws only when the stored ticket count changes.
		if( myTicketCount != DataManager.Instance.GetPlayTicket() )
		{
			myTicketCount = DataManager.Instance.GetPlayTicket();
			
			Reset( myTicketCount ); 
			
		}
		
		if( DataManager.Instance.GetPlayTicket() >= MAX_TICKET_COUNT )
		{
			timeLabel.text = string.Format( "+{0}" , ( DataManager.Instance.GetPlayTicket() - MAX_TICKET_COUNT ) ) ; 
		}
		else
		{
			// Below max, shows the time to the next ticket as m:ss, for example 125 s gives 2:05.
			int min = (int)( DataManager.Instance.GetRemainPlayTicketSecond() / 60 ) ; 
			
			int second = (int)( DataManager.Instance.GetRemainPlayTicketSecond() ) % 60;
			
			
			timeLabel.text = string.Format( "{0}:{1:00}" , 
				min , second 
				) 	; 
		}
		
	}
	
	/// <summary>
	/// Lit slots are the owned tickets and dimmed slots are missing ones; negative counts become 0.
	/// </summary>
	public void Reset( int _ticketCount )
	{
		if( _ticketCount < 0 )
		{
			_ticketCount = 0 ; 
		}
		
		Debug.Log( _ticketCount ) ; 
		max_ticket = _ticketCount ; 
		cur_ticket = max_ticket; 
		
		if( null == heart_list )
		{
			return;
		}
		for( int i = 0; i < heart_list.Count ; ++ i )
		{
			heart_list[i].GetComponent<UISprite>().alpha = 0 ;
		}
		
		for( int i = 0; i < MAX_TICKET_COUNT ; ++ i )
		{
			heart_list[i].GetComponent<UISprite>().alpha = 1 ;
		}
		
		// Dims from the last slot down; with 4 tickets slots 6 and 5 are dimmed.
		for( int i = MAX_TICKET_COUNT; i > max_ticket ; -- i )
		{
			heart_list[i-1].GetComponent<UISprite>().alpha = 0.3f ;	
		}
	}
	
	public void DecreaseHp()
	{
		Debug.Log( cur_ticket ); 
		// Needs cur_ticket of at least 1; it decrements, then dims that slot. A count still above
		// the six slots only shrinks the "+n" surplus, so no slot dims.
		if( -- cur_ticket < MAX_TICKET_COUNT )
		{
			heart_list[ cur_ticket ].GetComponent<UISprite>().alpha = 0.3f ;
		}
	}
	
	public void recoveryHp()
	{
		if( max_ticket <= cur_ticket )
		{
			Debug.Log( "hp is full" );
			return;	
		}
		
		
		// Lights slot cur_ticket, then advances it; above the six slots there is no slot to light.
		if( cur_ticket < MAX_TICKET_COUNT )
		{
			heart_list[cur_ticket].GetComponent<UISprite>().alpha = 1 ;
		}
		cur_ticket++;
	}
}
