/*
 * Runs the shop panel's data side. Start sends the shop list request and the owned props request,
 * and the responses are routed by tag. analyzeBuyList fills FPanelData's chip, work card and
 * diamond card lists and refreshes the gold tab. analyzeMyToolsList rebuilds
 * FPanelData.MyWorkCardList from the owned card groups. Rows call requestMyTools again after a
 * purchase.
 */
using UnityEngine;
using System.Collections;
using obtarix.framework.utils;

public class FPBuyManager : MonoBehaviour,BGIRequestResult {
	private const int FPBuyREQTag = 1;
	private const int FPMyToolsREQTag = 2;
	public GameObject checkTabs;
	
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		Debug.Log (responeStr);
		if(requestTag == FPBuyREQTag ){
			analyzeBuyList(responeStr);
		}else if(requestTag == FPMyToolsREQTag){
			analyzeMyToolsList(responeStr);
		}
	}
	
	void BGIRequestResult.requestFail (int requestTag)
	{
		if(requestTag == FPBuyREQTag){
			Debuger.log("FPEmail REQ  fail!");
		}
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
		
	}
	
	void Awake(){
	}
	
	void  OnDestroy(){
		CyradorStat.setPoint("BuyPanel", "close", "游戏操作");
	}
	public void Start(){
		CyradorStat.setPoint("BuyPanel", "open", "游戏操作");
		string url = Configs.HttpServerUrl + "/mobile/shop_paigow.php?ac=list&bundleid=" + Configs.bundleid + "&device=" + BGTools.GetDeviceLoginModel() + "&sk=" + UserData.sessionKey;
		// The logged text stops before "&sk=", so the session key is not written to the log.
		print("Guest Http Login URL:" + url.Substring(0, url.IndexOf("&sk=")));
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,url,FPBuyREQTag);
		// Both requests are in flight at once; their answers may arrive in either order and are
		// handled separately by tag.
		requestMyTools();
	}
	
	public void requestMyTools()
	{
		string url = Configs.HttpServerUrl + "/mobile/shop.php?ac=myprops&bundleid=" 
			+ Configs.bundleid + "&device=" + BGTools.GetDeviceLoginModel() 
				+ "&sk=" + UserData.sessionKey;
		print("requestMyTools URL:" + url.Substring(0, url.IndexOf("&sk=")));
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,url,FPMyToolsREQTag);
	}
	
	//支付
	private void analyzeBuyList(string str){
		Hashtable rs = MiniJSON.jsonDecode(str) as Hashtable;
		
		// The decoded reply must be an object with a "pay" array; otherwise the lines below fail.
		ArrayList payArray = rs["pay"] as ArrayList;
		
		int length = payArray.Count;
		// An existing list is cleared rather than replaced, so code that holds the same list sees
		// the new contents.
		if(FPanelData.ChipsAndStoneItems != null){
			FPanelData.ChipsAndStoneItems.Clear();
		}else{
			FPanelData.ChipsAndStoneItems = new ArrayList();
		}
		Hashtable mapList = null;
		for(int i = 0 ; i < length ; i++){
			FPPayItem payItem = new FPPayItem();
			// The field map is built once from the first item and reused for every entry of the
			// same type.
			if(mapList == null){
				mapList = ObjectUtils.getMapList(payItem);
			}
			ObjectUtils.copyValues(payArray[i],payItem,mapList,false);
			Debug.Log(string.Format("{0},{1},{2}",payItem.payway,payItem.paykey,payItem.symbol));
			// The server's symbol is only logged; every item is shown with "$".
			payItem.symbol = "$";
			FPanelData.ChipsAndStoneItems.Add(payItem);
			
		}
 		((FPBuyGodsRefresh)checkTabs.transform.FindChild("BuyGolds").GetComponent<FPBuyGodsRefresh>()).refreshList();
		
		// The gold tab has already been refreshed at this point. A missing "props" array returns
		// here, which also leaves the diamond cards untouched.
		ArrayList propsArray = rs["props"] as ArrayList;
		if(propsArray == null){
			Debug.LogWarning("work is null!");
			return ;
		}
		
		length = propsArray.Count;
		
		if(FPanelData.WorkAndPreItems != null){
			FPanelData.WorkAndPreItems.Clear();
		}else{
			FPanelData.WorkAndPreItems = new ArrayList();
		}
		mapList = null;
		for(int i = 0 ; i < length ; i ++){
			FPWorkCardItem fpWorkCardItem = new FPWorkCardItem();
			if(mapList == null){
				mapList = ObjectUtils.getMapList(fpWorkCardItem);
			}
			ObjectUtils.copyValues(propsArray[i],fpWorkCardItem,mapList,false);
			fpWorkCardItem.symbol = "$";
			FPanelData.WorkAndPreItems.Add(fpWorkCardItem);
		}
		
		ArrayList diamondCard = rs["diamond"] as ArrayList;
		if (diamondCard == null) {
			return ;
		}
		// The list is cleared only if it exists and is not created here, so it must already exist
		// for the Adds below.
		if(FPanelData.DiamondCardList!=null){
			FPanelData.DiamondCardList.Clear();
		}
		Debuger.log("ccccccccccccccccccccccccccc"+diamondCard.Count);
		for(int i=0;i<diamondCard.Count;i++){
			FPDiamondCardItem card=new FPDiamondCardItem();
			// Every listed key must be present in each entry, because ToString on a missing key's
			// null value throws.
			Hashtable diamondCardTable=diamondCard[i] as Hashtable;
			card.Pid=diamondCardTable["pid"].ToString();
			card.PayWay=diamondCardTable["payway"].ToString();
			card.Omoney=diamondCardTable["omoney"].ToString();
			card.Money=diamondCardTable["money"].ToString();
			card.Golds=diamondCardTable["golds"].ToString();
			card.Stones=diamondCardTable["stones"].ToString();
			card.Plan=diamondCardTable["plan"].ToString();
			card.BonusBank=diamondCardTable["bonusbank"].ToString();
			card.BonusProps=diamondCardTable["bonusprops"].ToString();
			card.Currency=diamondCardTable["currency"].ToString();
			card.PayKey=diamondCardTable["paykey"].ToString();
			Debuger.log("PPPPPPP"+card.PayKey);
			card.Name=diamondCardTable["name"].ToString();
			card.Purpose=diamondCardTable["purpose"].ToString();
			card.Icon=diamondCardTable["icon"].ToString();
			card.Symbol="$";
			FPanelData.DiamondCardList.Add(card);
		}
	}
	
	/// <summary>
	/// Rebuilds the owned list from "mycards", then "smile", then "diamond", in that order. Empty
	/// or null entries are skipped through genItem.
	/// </summary>
	public static void analyzeMyToolsList(string str){
		Hashtable rs = (Hashtable)MiniJSON.jsonDecode(str);
		ArrayList mycards = (ArrayList)rs["mycards"];
		// If there is no "mycards" array, the existing owned list is left unchanged.
		if(mycards == null || mycards.ToString() == string.Empty){
			Debug.LogWarning("mycards is null!");
			return ;
		}
		int len = mycards.Count;
		if(FPanelData.MyWorkCardList != null){
			FPanelData.MyWorkCardList.Clear();
		}
		// The old list is emptied and then replaced, so anyone still holding the old reference
		// sees an empty list.
		FPanelData.MyWorkCardList = new ArrayList();
		for(int i = 0 ; i < len; i ++){
			Debug.Log(i + string.Empty);
			FPWorkCardItem fpWorkCardItem = genItem(mycards,i);
			if(fpWorkCardItem != null){
				FPanelData.MyWorkCardList.Add(fpWorkCardItem);
			}
		}
		
		ArrayList smile = (ArrayList)rs["smile"];
		// A missing "smile" array returns before the diamond cards are read.
		if(smile == null || smile.ToString() == string.Empty){
			Debug.LogWarning("smile is null!");
			return ;
		}

		len = smile.Count;
		for(int i = 0 ; i < len; i ++){
			Debug.Log(i + string.Empty);
			FPWorkCardItem fpWorkCardItem = genItem(smile,i);
			if(fpWorkCardItem != null){
				FPanelData.MyWorkCardList.Add(fpWorkCardItem);
			}
		}
			// diamond card 
		ArrayList diamond=rs["diamond"] as ArrayList;
		if(diamond!=null){
			for(int i=0;i<diamond.Count;i++){
				FPWorkCardItem fpWorkCardItem=genItem(diamond,i);
				if(fpWorkCardItem!=null){
					FPanelData.MyWorkCardList.Add(fpWorkCardItem);
				}
			}
		}else{
			Debug.LogError("diamond card is null in my tools!");
		}
	
	}
	
	public static FPWorkCardItem genItem(ArrayList mycards,int i){
		// Returns null for a null entry or one whose text is empty. Any other entry must be a
		// Hashtable.
		if(mycards[i] == null || mycards[i].ToString() == string.Empty){
			return null;
		}
		FPWorkCardItem fpWorkCardItem = new FPWorkCardItem();
		fpWorkCardItem.fromObject((Hashtable)mycards[i]);
		return fpWorkCardItem;
	}
	
	/// <summary>
	/// Scales realMoney by oldMoney/money and rounds it to a whole number; for example money "10",
	/// oldMoney "15" and realMoney "4" give 15/10×4 = 6, so "6".
	/// </summary>
	public static string genOldMoney(string money,string oldMoney,string realMoney){
		float _money = float.Parse(money);
		float _oldMoney = float.Parse(oldMoney);
		float _realMoney = float.Parse(realMoney);
		return (_oldMoney/_money * _realMoney).ToString("0");
	}
	
	
}
