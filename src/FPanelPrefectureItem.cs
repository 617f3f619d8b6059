/*
 * Region item. It shows a region name, or the localized "other" text when the name is empty. When
 * checked, it makes its rid the current region and rebuilds the agent list.
 */
using UnityEngine;

public class FPanelPrefectureItem : MonoBehaviour {
	
	public GameObject label;
	private string rid;
    
	public string Prefecture
	{
		set
		{
            if (value.Length > 0)
            {
                label.GetComponent<UILabel>().text = value;
            }
            else
            {
                label.GetComponent<UILabel>().text = Localization.instance.Get("agent_other");
            }
		}
	}
	
	public string Rid
	{
		set
		{
			rid = value;
		}
	}

	public void OnActivate()
	{
		if (GetComponent<UICheckbox>().isChecked)
        {
            FPanelAgent.currPrefecture = rid;
            FPanelAgent.onlyOne.CreateCurrAgentList();
		}
	}
}
