/*
 * Switches between two road views on click for players with a nonzero vip value; others get a
 * platform-specific prompt instead. Start hides the children of both panels, and from then Update
 * re-applies every frame: bead plate children show while bSwitch is true, and the children of
 * bigRoadPanel's parent show while it is false. Awake only logs when a reference is unassigned.
 */
using UnityEngine;

public class SwitchRoad4Iphone : MonoBehaviour
{
	
	public GameObject beadPlateRoadPanel;
	public GameObject bigRoadPanel;
	public GameObject parentPanel;

	private bool bSwitch;

	// Use this for initialization
	void Awake()
	{
		if ( null == beadPlateRoadPanel || null == bigRoadPanel || null == parentPanel)
		{
			Debug.LogError("脚本要拖好啊:" + this.gameObject.name);
		}
	}

	void Start () 
	{
		NGUITools.SetActiveChildren(beadPlateRoadPanel,false);
		NGUITools.SetActiveChildren(bigRoadPanel,false);
		bSwitch = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		NGUITools.SetActiveChildren(beadPlateRoadPanel, bSwitch);
		NGUITools.SetActiveChildren(bigRoadPanel.transform.parent.gameObject, !bSwitch);
	}

	void OnClick()
	{
        if(GardeVio.PelteNo.HallInfo.instance.player.vip != 0)
        {
            bSwitch = !bSwitch;
        }
        else
        {
            ShowPrompt();
		}
	}

	private void ShowPrompt()
	{
		if (Base.IOS_IPAD || Base.PC)
		{
			GameMessageBoxBuilder.show(parentPanel,LangPack.getLang("see_big_road_need_vip",string.Empty));
		}
		else if (Base.IOS_IPHONE)
		{
			GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("see_big_road_need_vip",string.Empty));
		}
	}
}
