/*
 * Handles a hall button that opens the personal-info panel at the tab given by infoType. For
 * PersonBank, a player whose isbanker is 0 gets a warning and no panel. The platform flag decides
 * which prefab is loaded and where it is placed, and the chosen tab is then passed to the panel's
 * FPStartPerInfo.
 */
using UnityEngine;
using System;
using GardeVio.PelteNo;

public class HallsPersonInfoDr : MonoBehaviour{
	
	public FPStartPerInfo.FPanelInfoType infoType;

	public void OnPress(bool press)
	{
		// Only the press-down event acts; the release is ignored.
		if( press){
			if(infoType == FPStartPerInfo.FPanelInfoType.PersonBank)
			{
				if(!(checkIsbank()))
				{
					return;
				}
			}
			
			GameObject prefab= null;
			// iPhone loads the IOS prefab at x = FPanelHelper.scrW() and z -200. iPad or PC loads
			// the other prefab at the origin with z -250. If neither flag is set, prefab stays
			// null and nothing opens.
			if(Base.IOS_IPHONE){
				prefab = (GameObject)Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-PersonInfo/FPanel-PersonInfo"));
				prefab.transform.parent = LoginSceneManager.rootPanel.transform;
				prefab.transform.localPosition = new Vector3(FPanelHelper.scrW(), 0f, -200f);
			}
			else if(Base.IOS_IPAD || Base.PC)
			{
				prefab = (GameObject)Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-PersonInfo/FPanel-PersonInfo"));
				prefab.transform.parent = LoginSceneManager.rootPanel.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, -250f);
			}
			
			if(prefab != null)
			{
				prefab.transform.localScale = new Vector3(1f, 1f, 1f);
				// Instantiate has already run the panel's Awake, so its props request is sent
				// before the tab is chosen here.
				prefab.GetComponent<FPStartPerInfo>().infoType = infoType;
			}
		}
	}
	
	//检测是否是银行
	private bool checkIsbank(){
		Debug.Log("HallInfo.instance.player.isbank="+HallInfo.instance.player.isbanker);
		// An isbanker value of 0 means the player has no bank.
		if(Convert.ToInt32(HallInfo.instance.player.isbanker) == 0)
		{
				FPAlertDialog.show(gameObject, "backToBaseInfo", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("no_bank_tip", string.Empty),true);
				return false;
		}
		return true;
	}
}
