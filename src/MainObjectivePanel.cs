/*
 * Shows either the total or the in-game objective list in a shared ObjectivePanel, with a title
 * and, for totals, a bonus line built from the number of cleared objectives. Every enable shows
 * the totals. After each ShowPanel, Update waits half a second, then repositions the grid and
 * resets the draggable panel's scroll position once.
 */
using UnityEngine;

public class MainObjectivePanel : MonoBehaviour
{
	public ObjectivePanel totalObjectivePanel;
    private float curTime;
    private bool bRepositioned;
    public enum OBJECTIVE_TYPE
    {
		TOTAL_OBJECTIVE,
        INGAME_OBJECTIVE
    }

    void Start ()
    {
        // Start moves the panel to z -20 and then hides it until ShowPanel activates it.
        Vector3 pos = new Vector3(0, 0, -20);
        this.transform.localPosition = pos;

        this.gameObject.SetActiveRecursively(false);
    }

	void Update ()
    {
        if (!bRepositioned)
        {
            // curTime and bRepositioned are reset at the end of ShowPanel, so this delayed layout
            // runs once per show.
            curTime += Time.deltaTime;
            if (curTime > 0.5f)
            {
                curTime = 0;
                totalObjectivePanel.transform.FindChild("uigrid").GetComponent<UIGrid>().Reposition();
                totalObjectivePanel.GetComponent<UIDraggablePanel>().ResetPosition();
                bRepositioned = true;
            }
        }
    }

    public void ShowPanel(OBJECTIVE_TYPE type)
    {
        // Without a statistics manager the panel is left unchanged, even if it is inactive.
        if( GameManager.Instance.GetStatisticsManager() == null )
        {
            return;
        }
		
        // Activation comes first: an inactive panel's OnEnable lists the totals, and the clear
        // below drops that list before this type's is added.
        this.gameObject.SetActiveRecursively(true);
		totalObjectivePanel.ClearItem();
		totalObjectivePanel.transform.FindChild("uigrid").GetComponent<UIGrid>().Reposition();
		// The objective lists are refreshed before they are read.
		GameManager.Instance.GetStatisticsManager().UpdateObjective();
        switch(type)
        {
            case OBJECTIVE_TYPE.INGAME_OBJECTIVE:
				StatisticsManager.ObjectiveItem[] ingameObjectiveList = GameManager.Instance.GetStatisticsManager().GetIngameObjectiveList();
				for(int i = 0; i < ingameObjectiveList.Length; i++)
				{
					// In-game items are always drawn as not cleared.
					totalObjectivePanel.AddObjectiveItem(ingameObjectiveList[i].title, ingameObjectiveList[i].desc, false);
				}
                this.transform.FindChild("title").GetComponent<UILabel>().text = Localization.instance.Get("ingame_button");
                this.transform.FindChild("bonus").gameObject.SetActiveRecursively(false);
                break;
            case OBJECTIVE_TYPE.TOTAL_OBJECTIVE:
				StatisticsManager.ObjectiveItem[] totalObjectiveList = GameManager.Instance.GetStatisticsManager().GetTotalObjectiveList();
				int clearCount = 0;
				for(int i = 0; i < totalObjectiveList.Length; i++)
				{
					if(totalObjectiveList[i].bClear)
						clearCount++;
					totalObjectivePanel.AddObjectiveItem(totalObjectiveList[i].title, totalObjectiveList[i].desc, totalObjectiveList[i].bClear);
				}
                this.transform.FindChild("title").GetComponent<UILabel>().text = Localization.instance.Get("totalgame_button");

                this.transform.FindChild("bonus").gameObject.SetActiveRecursively(true);
                // Example: 3 cleared objectives fill the bonus text's placeholder with 3.
                this.transform.FindChild("bonus").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("objective_bonus_convert"), clearCount);
                break;
        }
        curTime = 0;
        bRepositioned = false;
    }
	void OnEnable()
	{
		
		ShowPanel(OBJECTIVE_TYPE.TOTAL_OBJECTIVE);
	}
}
