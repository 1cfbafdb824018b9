/*
 * Shows the end-of-run result window. ShowPanel computes the targets, awards crystals, reports the
 * multiplied score and starts the opening animation. Once that animation stops, Update lists
 * cleared objectives one at a time, each adding 1% to the multiplier. It then counts distance and
 * crystals up, pulses the multiplier, applies it to the score and shows the back button.
 * DisapperPanel plays the animation in reverse. Update then deactivates the panel and returns to
 * the lobby if GoToMain asked for it.
 */
using UnityEngine;

public class ResultPanel : MonoBehaviour {
	
	public UILabel distanceLabel;
	public UILabel crystalLabel;
	public UILabel scoreLabel;
	public UILabel multiplyLabel;
	
	public GameObject multiplyObject;
	
	public ObjectivePanel objectivePanel;
	
	private float distance;
	private float targetDistance;
	
	private float crystal;
	private float targetCrystal;
	
	private float score;
	public float increaseScoreSpeed = 50;
	public float targetScore;
	
	private float multiply;
	
	private float curTime;
	/// <summary>
	/// Unused in this class.
	/// </summary>
	private float TargetTime = 3;
	
	private bool bDistanceCounted;
	private bool bCrystalCounted;
	private bool bScoreCounted;

	private bool bAllAnimationEnd;
	
	private bool bBackMain;
	
	// Use this for initialization
	void Awake () 
	{
        GameManager.Instance.SetResultPanel(this);
	}
	
	void Start () 
	{
        gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Set by DisapperPanel and cleared in Update once the reverse animation ends.
	/// </summary>
	private bool bDisapper = false;
	
	private bool bObjectiveShow;
	private float objectiveAniCurTime = 0;
	private float objectiveAniTargetTime = 0.25f;
	
	private int objectiveLastIndex;
	private int objectiveAddCount;
	public GameObject noneCompleteLabel;

	void Update () 
	{
		// All counting waits until the opening animation stops.
		if( !animation.IsPlaying("Window - Forward") )
		{

			if(!bObjectiveShow)
			{
				objectiveAniCurTime += Time.deltaTime;
				
				// One objective is revealed every 0.25 seconds.
				if(objectiveAniTargetTime < objectiveAniCurTime)
				{
					objectiveAniCurTime = 0;
					
					
					StatisticsManager.ObjectiveItem[] list = GameManager.Instance.GetStatisticsManager().GetIngameObjectiveList();
					
					for(int i=0; i<list.Length; ++i)
					{
						// Finds the first cleared objective after the last one shown and stops
						// there, so only one is added per tick. Since ShowPanel sets
						// objectiveLastIndex to -1, index 0 can qualify.
						if(list[i].bClear && objectiveLastIndex < i)
						{

							objectivePanel.AddObjectiveItem(list[i].title, list[i].desc, true, 1.2f);
							
							multiply += 0.01f;
							multiplyLabel.text = string.Format("+{0:F0}%", multiply * 100);
							
							objectiveLastIndex = i;
							
							if(objectivePanel.GetComponent<UIDraggablePanel>().shouldMoveVertically)
							{
								objectivePanel.GetComponent<UIDraggablePanel>().SetDragAmount(0, 1, false);
							}
							
							objectiveAddCount++;
							
							break;
						}
						else if(i>=list.Length-1)
						{
								bObjectiveShow = true;
								if(objectiveAddCount == 0)
									noneCompleteLabel.SetActiveRecursively(true);
						}
					}
				
					
					
				}
			}

			
			
			// At the default speed of 50, distance rises 10 per second. Crystals start only after
			// distance is done and rise 5 per second.
			distance += Time.deltaTime * increaseScoreSpeed * 0.2f;
			
			if(distance > targetDistance)
			{
				distance = targetDistance;
				bDistanceCounted = true;
			}
			
			if(bDistanceCounted)
			{
				crystal += Time.deltaTime * increaseScoreSpeed * 0.1f;
				
				if(crystal > targetCrystal)
				{
					bCrystalCounted = true;
					crystal = targetCrystal;
				}
			}
			
			// ShowPanel set score equal to targetScore, so the first increment clamps at once. The
			// visible count-up happens only after the multiplier raises targetScore, at 500 per
			// second with the default speed.
			if(bCrystalCounted && bObjectiveShow )
			{
				if(bAllAnimationEnd)
				{
					score += Time.deltaTime * increaseScoreSpeed * 10;
				}
				else
				{
					score += Time.deltaTime * increaseScoreSpeed * 20;
				}
				
				if(score > targetScore)
				{
					score = targetScore;
					
					if(bScoreCounted == false && bObjectiveShow)
					{
						// The pulse plays only when there is a bonus to show.
						if(multiply!=0)
	                        multiplyObject.animation.Play("scaleUpAndDown");
						
						bScoreCounted = true;
					}
				}
			}
			
			// If no pulse was started, IsPlaying is false and this runs on the next frame after
			// counting.
			if(bScoreCounted && !multiplyObject.animation.IsPlaying("scaleUpAndDown") && !bAllAnimationEnd)
			{
				// For example, 10000 with a multiplier of 0.05 becomes 10500.
				targetScore = targetScore + targetScore*multiply;
				bAllAnimationEnd = true;
				
				this.transform.FindChild("back").gameObject.SetActiveRecursively(true);
				
				// Asks for a rating when the game count is a multiple of 5 or greater than 5, so
				// at 5 and after every game from 6 on.
				if(GameManager.Instance.GetStatisticsManager().GetGameCount() % 5 == 0)
				{
					RateMe.askToRate(RateMeObject.APP_ID, Localization.instance.Get("grow_shooter"), Localization.instance.Get("rate_me_desc"), Localization.instance.Get("rate_me_post"), Localization.instance.Get("rate_me_later"), Localization.instance.Get("rate_me_dontask")); 
				}
				else if(GameManager.Instance.GetStatisticsManager().GetGameCount() > 5)
				{
					RateMe.askToRate(RateMeObject.APP_ID, Localization.instance.Get("grow_shooter"), Localization.instance.Get("rate_me_desc"), Localization.instance.Get("rate_me_post"), Localization.instance.Get("rate_me_later"), Localization.instance.Get("rate_me_dontask")); 				
				}
				
			}
			
			distanceLabel.text = string.Format("{0:N0}m", distance);
			scoreLabel.text = string.Format("{0:N0}", score);
			crystalLabel.text = string.Format("{0:N0}", crystal);
		}
		
		if(bDisapper)
		{
			// The reverse run uses the same clip, so this waits for it to finish.
			if(!animation.IsPlaying("Window - Forward"))
			{
				if(bBackMain)
				{
					bBackMain = false;
	                GameManager.Instance.ShowLobby();
				}
				
				bDisapper = false;
				
				gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
            // While the panel is not closing, the black screen is shown again every frame.
            GameManager.Instance.GetBlackScreenUI().ShowBlackScreen();
		}
	}

	public void ShowPanel()
	{
		this.gameObject.SetActiveRecursively(true);
		
		// Rewinds the clip and plays it forward from the start, even if it was left reversed by
		// DisapperPanel.
		this.animation["Window - Forward"].speed = 1;
		this.animation["Window - Forward"].time = 0;
		this.animation.Stop();
		this.animation.Play("Window - Forward");
		
		
		distance = 0;
        crystal = 0;
		score = 0;
		
		noneCompleteLabel.SetActiveRecursively(false);
		objectiveLastIndex = 0;
		objectiveAddCount = 0;
		
		targetDistance = GameManager.Instance.GetMoveDistance();
		
        int tmpDis = GameManager.Instance.GetScore();
        // Crystals come from the score in tiers: 0.005 each up to 150000, then 0.0013, then
        // 0.00065, then 0.0003. Each tier starts where the last ended: 750, 750+2600 and
        // 3350+1950. For example, a score of 3000000 gives 750+2600+850000*0.00065 = 3902.5.
        if (tmpDis < 150000)
        {
            targetCrystal = tmpDis * 0.005f;
        }
        else
        {
            targetCrystal = 750;

            tmpDis -= 150000;
            if (tmpDis > 2000000)
            {
                targetCrystal += 2600;

                tmpDis -= 2000000;

                if (tmpDis > 3000000)
                {
                    targetCrystal += 1950;

                    tmpDis -= 3000000;

                    targetCrystal += tmpDis * 0.0003f;
                }
                else
                {
                    targetCrystal += tmpDis * 0.00065f;
                }

            }
            else
            {
                targetCrystal += tmpDis * 0.0013f;
            }
        }

		targetScore = GameManager.Instance.GetScore();
        // Crystals are credited here, once per ShowPanel call and truncated, not when the count-up
        // ends.
        DataManager.Instance.AddCrystalCount((int)targetCrystal);
        score = targetScore;
		
		bDistanceCounted = false;
		bCrystalCounted = false;
		bScoreCounted = false;
		bAllAnimationEnd = false;
		
		bBackMain = false;
		bDisapper = false;
		
		bObjectiveShow = false;
		
		// -1 so a cleared objective at index 0 passes the index check in Update.
		objectiveLastIndex = -1;
		GameManager.Instance.GetStatisticsManager().ResultUpdateObjective();
		objectivePanel.ClearItem();

		multiply = GameManager.Instance.GetStatisticsManager().GetTotalMultiplyBonus();
		multiplyLabel.text = string.Format("+{0:F0}%", multiply * 100);
		
        GameManager.Instance.GetBlackScreenUI().ShowBlackScreen();
		
		objectivePanel.GetComponent<UIDraggablePanel>().ResetPosition();

		// Adds the same 1% per cleared objective that Update adds later. The reported score then
		// matches the final shown score, as long as the list does not change.
		float addMultiply = multiply;

		StatisticsManager.ObjectiveItem[] list = GameManager.Instance.GetStatisticsManager().GetIngameObjectiveList();
		for(int i=0; i<list.Length; ++i)
		{
			if(list[i].bClear)
			{
				addMultiply += 0.01f;
			}
		}

		float addMultiScore = targetScore + targetScore * addMultiply;
		
		//Everyplay
		if(Everyplay.IsRecording() == true)
		{
			
			Everyplay.StopRecording();
			
			// Any character index not listed below keeps "Knight".
			string cName = "Knight";
			
			switch(DataManager.Instance.GetCurrentCharacterBase())
			{
			case CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER:
				cName = "Archer";
				break;
			case CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT:
				cName = "Knight";
				break;
			case CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN:
				cName = "Magician";
				break;
			}
			
			Everyplay.SharedInstance.SetMetadata("level", GameManager.Instance.GetPlayerLevel());
			Everyplay.SharedInstance.SetMetadata("character", cName);
			Everyplay.SharedInstance.SetMetadata("score", addMultiScore);
        }
        // The multiplied score is truncated to int for the leaderboard, statistics and
        // Social.ReportScore.
        GameManager.Instance.writeResultScoreToLeaderBoard((int)addMultiScore);
        GameManager.Instance.GetStatisticsManager().AddScore((int)addMultiScore);

        Social.ReportScore((int)addMultiScore, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
            // handle success or failure
            if (success)
            {
                Debug.Log("google game score upload ok");
            }
            else
            {
                Debug.Log("google game score fail");
            }
        });

		// The back child stays hidden until Update finishes the count-up.
		this.transform.FindChild("back").gameObject.SetActiveRecursively(false);
	}

	public void DisapperPanel()
	{
		// Does nothing if the panel is already inactive, so no reverse play or black-screen change
		// happens.
		if(gameObject.active == false)
			return;		
		
		this.animation["Window - Forward"].speed = -1;
		// A speed of -1 from the clip's end plays it backward to the start.
		this.animation["Window - Forward"].time = this.animation["Window - Forward"].length;
		this.animation.Play("Window - Forward");
		
		bDisapper = true;		
		
		GameManager.Instance.GetBlackScreenUI().DisappearBlackScreen();
	}

	public void GoToMain()
	{
        DataManager.Instance.SetRecordCheckBox(false);

		DisapperPanel();
		// Read only by Update after the reverse animation ends, so setting it after DisapperPanel
		// still takes effect.
		bBackMain = true;
	}
}
