/*
 * Bank panel that shows bank and in-game gold balances and sends withdraw and deposit requests.
 * getOutGolds and storeGolds check the input text and send a request tagged ReqGetGoldsTag or
 * ReqStoreGoldsTag. Both tags go to dealMsg. When dealMsg gets ret 0, it stores the new balances,
 * copies the game golds into HallInfo's player, reloads user info, clears both inputs and shows a
 * success message built from the balances. FPMyBankBtDriver fills the initial balances through the
 * same two properties.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPMyBankPanel : MonoBehaviour ,BGIRequestResult {

	public GameObject LabelBankGolds;
	public GameObject LabelGameGolds;
	public GameObject InputGetOut;//取出金币输入框
	public GameObject InputStore;//存入金币输入框
	private string _myBankGolds = string.Empty;
	private string _myGameGolds = string.Empty;
	/// <summary>
	/// The two tags only label the request; dealMsg handles both replies the same way.
	/// </summary>
	private const int ReqGetGoldsTag = 1;
	private const int ReqStoreGoldsTag = 2;
	
	//处理取出或者存入的结果
	void BGIRequestResult.requestSuccessed(string responeStr , int requestTag)
	{
		Debug.Log(responeStr + "ReqGetGoldsTag="+requestTag);
		if(requestTag == ReqGetGoldsTag){
			dealMsg(responeStr,requestTag);
		}
		else if(requestTag == ReqStoreGoldsTag){
			dealMsg(responeStr,requestTag);
		}
	}
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(requestTag == ReqGetGoldsTag){
			Debuger.log("FPMyBankBtDriver get content  fail!");	
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
		
	}
	public string myBankGolds{
		set{
			_myBankGolds = value;
		}
		get{
			return _myBankGolds;
		}
	}
	/// <summary>
	/// The setter redraws both the bank and game labels, so the bank value must be set first.
	/// Setting myBankGolds alone updates no label.
	/// </summary>
	public string myGameGolds{
		get{
			return _myGameGolds;
		}
		set{
			_myGameGolds = value;
			if(LabelBankGolds == null)
			{	
				Debug.LogWarning("LabelBankGolds is null!");
			}
			LabelBankGolds.GetComponent<UILabel>().text = _myBankGolds;
				
			LabelGameGolds.GetComponent<UILabel>().text = _myGameGolds;
		}
	}
	//取款
	public void getOutGolds(){
		string getGolds = InputGetOut.GetComponent<UIInput>().text;
		// An empty input shows the input_null message, and text rejected by FPComTools.IsNumber
		// shows input_integer. Unlike storeGolds, "0" passes here and is sent.
		if(getGolds != string.Empty)
		{
			if(FPComTools.IsNumber(getGolds))
			{
				// The validated text is appended as the amount. The printed URL omits the session
				// key.
				string url = Configs.HttpServerUrl + "/main/bank.php?ac=get&sessionKey="+UserData.sessionKey+"&amount="+getGolds;
				print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/bank.php?ac=get&amount="+getGolds);
				BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqGetGoldsTag, 20f, false, false);
			}
			else
			{
				FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("input_integer", string.Empty));
			}
		}else{
			FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("input_null", string.Empty));
		}
	}
	//存款
	public void storeGolds(){
		string storeGolds = InputStore.GetComponent<UIInput>().text;
		// Deposits treat "0" the same as an empty field.
		if(storeGolds != string.Empty && storeGolds != "0")
		{
			if(FPComTools.IsNumber(storeGolds))
			{
				string url = Configs.HttpServerUrl + "/main/bank.php?ac=save&sessionKey="+UserData.sessionKey+"&amount="+storeGolds;
				print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/bank.php?ac=save&amount="+storeGolds);
				BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqStoreGoldsTag, 20f, false, false);
			}
			else
			{
				FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("input_integer", string.Empty));
			}
		}else{
			FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("input_null", string.Empty));
		}
	}
	
	
	//处理身体获取的数据
	private void dealMsg(string responeStr,int requestTag)
	{
		// A null or empty reply returns without any message.
		if(responeStr == null || responeStr == string.Empty)
		{
			return ;
		}
		Debug.Log(responeStr);
		Hashtable ht = (System.Collections.Hashtable)MiniJSON.jsonDecode(responeStr);
		// ret starts at 1, so a reply without "ret" is handled as a failure.
		int ret = 1;
		if(ht.ContainsKey("ret"))
		{
			ret = int.Parse(ht ["ret"].ToString());
		}
		string errMsg = string.Empty;
		if(ht.ContainsKey("msg"))
		{
			errMsg = ht["msg"].ToString();
		}
		Debug.Log("ret="+ret+"msg="+errMsg);
		//请求成功，返回基本数据
		if(ret == 0)
		{
			if(ht.ContainsKey("bank") )
			{
								myBankGolds = ht["bank"].ToString();
			}
			if(  ht.ContainsKey("golds"))
			{
								myGameGolds = ht["golds"].ToString();
			}
			//成功页会弹出提示，弹出提示同时会弹出错误信息
			errMsg = string.Format(LangPack.getLang("bank_outin_success",string.Empty),myBankGolds,myGameGolds);
			// Parses whatever myGameGolds holds. If the reply has no "golds", the value from an
			// earlier reply is used, so it must already be numeric text.
			HallInfo.instance.player.golds = long.Parse(myGameGolds);
			
			//偷梁换柱更新游戏金币数
			Global.reloadUserInfo();
			
			//请求成功后把输入框中的金额恢复默认初始化，这两个输入框应该是只有一个有数据的
			InputStore.GetComponent<UIInput>().text = string.Empty;
			// Both fields are cleared because one panel serves both deposit and withdrawal.
			InputGetOut.GetComponent<UIInput>().text = string.Empty;
			
			FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, errMsg, true);
		}else{
			//无返回数据，弹警告提示
			FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, errMsg, true);
		}
	}
	
	
	private void getFriendList()
	{
		string urlTime = Configs.HttpServerUrl + "/main/friendlist.php?rand=" + FPDateUtils.getTimeStamp(System.DateTime.Now) + "&sessionKey="+UserData.sessionKey;
		
		string url = string.Empty;
		if(HallInfo.instance.player.username != null)
		{
				url = Configs.UserInfo + "?type=username&username="+ HallInfo.instance.player.username;
		}
		else
		{
				url = Configs.UserInfo + "?type=uid&uid="+HallInfo.instance.player.uid;
		}
		print("Guest Http Login URL:" + url);
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqStoreGoldsTag, 20f, false, false);
	}
}
