/*
 * Drives the bank tab. When the tab's checkbox is activated and checked, it first confirms that
 * HallInfo's player has a bank (isbanker nonzero), then requests the bank and game gold balances.
 * A reply with ret 0 pushes both values into the FPMyBankPanel on targetReciever. A nonzero ret,
 * or a missing bank, shows a warning that carries the name backToBaseInfo, the method that
 * rechecks the base-info tab. Each such warning is kept in alertList and destroyed when this
 * object is destroyed.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;
using System;

public class FPMyBankBtDriver : MonoBehaviour,BGIRequestResult  {
	private const int ReqMybankTag = 1;

	public GameObject targetReciever;
	
	private bool isBanker = false;
	
	/// <summary>
	/// Holds every warning this object opens, so OnDestroy can remove them along with the tab.
	/// </summary>
	BetterList<GameObject> alertList = new BetterList<GameObject>();
	void BGIRequestResult.requestSuccessed(string responeStr , int requestTag)
	{
		Debuger.log(responeStr);
		
		print(responeStr);
		if(requestTag == ReqMybankTag){
			Debug.Log(responeStr);
			Hashtable ht = (System.Collections.Hashtable)MiniJSON.jsonDecode(responeStr);
			// The reply must decode to a table with a "ret" key holding an integer string.
			int ret = int.Parse(ht ["ret"].ToString());
			
			string errMsg = string.Empty;
			if(ht.ContainsKey("msg"))
			{
				errMsg = ht["msg"].ToString();
			}
			Debug.Log("ret="+ret+"msg="+errMsg);
			if(ret == 0)
			{
				// Bank is assigned before golds because FPMyBankPanel's myGameGolds setter redraws
				// both labels, while its myBankGolds setter only stores the value. A reply with
				// "bank" but no "golds" therefore leaves the labels unchanged.
				if(ht.ContainsKey("bank"))
				{
					targetReciever.GetComponent<FPMyBankPanel>().myBankGolds = ht["bank"].ToString();
				}
				if(ht.ContainsKey("golds"))
				{
					targetReciever.GetComponent<FPMyBankPanel>().myGameGolds = ht["golds"].ToString();	
				}
			}else{
				alertList.Add(FPAlertDialog.show(gameObject, "backToBaseInfo", FPAlertDialog.AlertStyle.Warnning, errMsg, true));
			}
		}
	}
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(requestTag == ReqMybankTag){
			Debuger.log("FPMyBankBtDriver get content  fail!");	
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
		
	}
	public void OnActivate(){
		
		bool isCheckeded  = GetComponent<UICheckbox>().isChecked;
		// Nothing is requested on deactivation. checkIsbank shows its own warning when it returns
		// false.
		if(isCheckeded && checkIsbank())
		{
			requestGolds();
		}
	}
	//检测是否是银行:0不是
	private bool checkIsbank(){
		Debug.Log("HallInfo.instance.player.isbank="+HallInfo.instance.player.isbanker);
		// An isbanker value of 0 means the player has no bank.
		if(Convert.ToInt32(HallInfo.instance.player.isbanker) == 0)
		{
				alertList.Add(FPAlertDialog.show(gameObject, "backToBaseInfo", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("no_bank_tip", string.Empty), true));
				return false;
		}
		return true;
	}
	//回到BaseInfo
	private void backToBaseInfo(){
		transform.parent.FindChild("BaseInfoBt").GetComponent<UICheckbox>().isChecked = true;
	}
	
	//查询银行数据接口
	public void requestGolds(){
		string logUrl = Configs.HttpServerUrl + "/main/bank.php?ac=init";
		// The session key is added only to the URL that is sent. The logged URL leaves it out.
		string url = logUrl + "&sessionKey="+UserData.sessionKey;
		print("Guest Http Login URL:" + logUrl);
		Debuger.log(logUrl);
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqMybankTag, 20f, false, false);
	}
	
	void OnDestroy()
	{
		int count = alertList.size;
		for (int i = 0; i < count; i++)  {
			DestroyImmediate(alertList[i]);
		}
	}
	
}
