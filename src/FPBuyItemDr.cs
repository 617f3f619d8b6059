/*
 * Drives one row in the shop lists. A row is filled through one of three item setters, which write
 * its labels, prices and icon. buyType then decides both the icon lookup and the payment path. On
 * a buy click the row either shows a confirm dialog tagged "buyGoods" or hands the item as JSON to
 * the native side through ExternalInterface. The native side reports back to onPayFinish. Server
 * answers to the HTTP purchase request arrive through the BGIRequestResult callbacks and are told
 * apart by request tag. Successful purchases reload user data or update FPanelData and the
 * player's balances.
 */
using UnityEngine;
using System.Collections;
using System;
using GardeVio.PelteNo;

public class FPBuyItemDr : MonoBehaviour,BGIRequestResult {
	/// <summary>
	/// Request tags: 1 routes a response to analyzeData (the work card purchase sent by buyGoods),
	/// and 2 routes it to analyzeDiamondCardData.
	/// </summary>
	private const int FPBuyWorkCardTag = 1;
	private const int FPBuyDiamondCardTag = 2;
	public GameObject Card_Icon;
	public GameObject Card_info;
	public GameObject Card_name;
	public GameObject Card_pricenew;
	public GameObject Card_priceold;
	
	public GameObject NewCurrency;
	public GameObject OldCurrency;
	/// <summary>
	/// Stays none until a caller or the DiamondCardItem setter changes it. The chip and workCard
	/// setters read it, so it must be set before those items are assigned.
	/// </summary>
	public BuyType buyType = BuyType.none;
	
	private FPPayItem _fpPayItem = null;
	private FPWorkCardItem _workCardItem = null;
	private FPDiamondCardItem _diamondCardItem = null;
	
	private string authurl = null;
	
	public enum BuyType{
		chip = 0,
		workCard,
		diamondCard,
		none
	}
	
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		Debug.Log (responeStr);
		if(requestTag == FPBuyWorkCardTag ){
			analyzeData(responeStr);
		}else if(requestTag == FPBuyDiamondCardTag){
			analyzeDiamondCardData(responeStr);
		}
	}
	
	void BGIRequestResult.requestFail (int requestTag)
	{
		if(requestTag == FPBuyWorkCardTag){
			Debuger.log("FPBuyWorkCardTag REQ  fail!");
		}
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
		
	}
	
	public FPPayItem fpPayItem{
		get{
			return _fpPayItem;
		}
		set{
			_fpPayItem = value;
			// The setter writes the labels right away, so the label objects must be wired and the
			// value must be non-null.
			Card_info.GetComponent<UILabel>().Text = _fpPayItem.purpose;
			Card_name.GetComponent<UILabel>().Text = _fpPayItem.name;
			
			if(buyType == BuyType.chip){
				string symbol =  string.Empty;
				UISysFontLabel f = Card_priceold.GetComponent<UISysFontLabel>();
				symbol = _fpPayItem.symbol;
				// The price text is the symbol joined to the amount; for example symbol "$" and
				// money "4.99" give "$4.99". The separate currency objects are then destroyed.
				Card_pricenew.GetComponent<UISysFontLabel>().Text = symbol + _fpPayItem.money + string.Empty ;
				f.Text = symbol + _fpPayItem.omoney + string.Empty ;
				Destroy(NewCurrency);
				Destroy(OldCurrency);
				
			}else if(buyType == BuyType.workCard){
			}
			
			UIFilledSprite spr = Card_Icon.GetComponent<UIFilledSprite>();
			
			spr.atlas = spr.atlas;

			// getTypeName sets the sprite from the item's icon code. MakePixelPerfect runs after
			// it so the widget takes the new sprite's size.
			getTypeName(spr);
			spr.MakePixelPerfect();
		}
	}
	
	public FPWorkCardItem workCardItem{
		get{
			return _workCardItem;
		}
		set{
			_workCardItem = value;
			Card_info.GetComponent<UILabel>().Text = _workCardItem.purpose;
			Card_name.GetComponent<UILabel>().Text = _workCardItem.name;
			
			// For a work card, the price labels and currency objects are only touched when buyType
			// is workCard.
			if(buyType == BuyType.chip){
				
			}else if(buyType == BuyType.workCard){
				string symbol =  string.Empty;
				UISysFontLabel f = Card_priceold.GetComponent<UISysFontLabel>();
				symbol = _workCardItem.symbol;
				Destroy(NewCurrency);
				Destroy(OldCurrency);
				Card_pricenew.GetComponent<UISysFontLabel>().Text = symbol + _workCardItem.money + string.Empty ;
				f.Text = symbol + _workCardItem.omoney + string.Empty ;
				
			}else{
			}
			
			UIFilledSprite spr = Card_Icon.GetComponent<UIFilledSprite>();
			
			spr.atlas = spr.atlas;
			
			getTypeName(spr);
			spr.MakePixelPerfect();
		}
	}
	
	public FPDiamondCardItem DiamondCardItem{
		get{
			return _diamondCardItem;
		}
		set{
			_diamondCardItem = value;
			// The setter sets buyType itself, so it can be assigned on a freshly created row.
			buyType=BuyType.diamondCard;
			Card_info.GetComponent<UILabel> ().Text = _diamondCardItem.Purpose;
			Card_name.GetComponent<UILabel> ().Text = _diamondCardItem.Name;
			string symbol = string.Empty;
			UISysFontLabel f = Card_priceold.GetComponent<UISysFontLabel> ();
			symbol = _diamondCardItem.Symbol;
			Destroy (NewCurrency);
			Destroy (OldCurrency);
			Card_pricenew.GetComponent<UISysFontLabel> ().Text = symbol + _diamondCardItem.Money;
			f.Text = symbol + _diamondCardItem.Omoney;
			UIFilledSprite spr = Card_Icon.GetComponent<UIFilledSprite> ();
			// Diamond cards take their sprite from GetDiamondCardIconName, because getTypeName
			// returns without change for this buy type.
			spr.spriteName = GetDiamondCardIconName(_diamondCardItem.Icon);
			spr.MakePixelPerfect ();
		}
	}
	/// <summary>
	/// Maps the four icon codes to their sprites. Any other value, including null, falls back to
	/// the blue card.
	/// </summary>
	private string GetDiamondCardIconName(string index){
		string spriteName=null ;
		if (index=="701") {
			spriteName="diamond_card_blue";
		} else if(index=="702"){
			spriteName="diamond_card_green";
		}else if(index=="703"){
			spriteName="diamond_card_orange";
		}else if(index=="704"){
			spriteName="diamond_card_purple";
		}else{
			spriteName="diamond_card_blue";
		}
		return spriteName;
	}
	/// <summary>
	/// Only chip and workCard rows parse an icon. int.Parse throws on an icon code that is not a
	/// number.
	/// </summary>
	private void getTypeName(UIFilledSprite icon){
		int index = 0;
		if(buyType == BuyType.chip){
			index = int.Parse(_fpPayItem.icon);
		}else if(buyType == BuyType.workCard){
			index = int.Parse(_workCardItem.icon);
		}else{
			return;
		}
		
		// For example, icon "12" selects "FPanel_Paycard_green". Codes 7–9, 17–19 and 22 clear the
		// sprite name, and a code outside 0–22 leaves the current sprite as it is.
		switch(index){
		//chip
		case 0: 
			icon.spriteName = "FPanel_chip0";
			break;
		case 1: 
			icon.spriteName = "FPanel_chip1";
			break;
		case 2: 
			icon.spriteName = "FPanel_chip2";
			break;
		case 3: 
			icon.spriteName = "FPanel_chip3";
			break;
		case 4: 
			icon.spriteName = "FPanel_chip4";
			break;
		case 5: 
			icon.spriteName = "FPanel_chip5";
			break;
			//stone
		case 6: 
			icon.spriteName = "FPanel_stone";
			break;
		case 7: 
			icon.spriteName = string.Empty;
			break;
		case 8: 
			icon.spriteName = string.Empty;
			break;
		case 9: 
			icon.spriteName = string.Empty;
			break;
			//workcard
		case 10:
			icon.spriteName = "FPanel_Paycard_white";
			break;
		case 11:
			icon.spriteName = "FPanel_Paycard_blue";
			break;
		case 12:
			icon.spriteName = "FPanel_Paycard_green";
			break;
		case 13:
			icon.spriteName = "FPanel_Paycard_yellow";
			break;
		case 14:
			icon.spriteName = "FPanel_Paycard_red";
			break;
		case 15:
			icon.spriteName = "FPanel_Paycard_orange";
			break;
		case 16:
			icon.spriteName = "FPanel_Paycard_violet";
			break;
		case 17:
			icon.spriteName = string.Empty;
			break;
		case 18:
			icon.spriteName = string.Empty;
			break;
		case 19:
			icon.spriteName = string.Empty;
			break;
		case 20:
			icon.spriteName = "FPanel_expressions_pkg";
			break;
		case 21:
			icon.spriteName = "FPanel_expressions_pkgmac";
			break;
		case 22:
			icon.spriteName = string.Empty;
			break;
		}
	}
	
	/// <summary>
	/// How payway is read depends on the buy type. Chip and diamond rows show the confirm dialog on
	/// "0" and go to native payment on "1"; work card rows do the reverse. Any other payway does
	/// nothing.
	/// </summary>
	public void buyButtonOnClick(){
		string ProhibitList = UserData.configs["MobileGuestNotice"] as string;
		bool PayProhibit = false;
		if ( Base.IOS_IPAD || Base.PC)
		{
			PayProhibit = (ProhibitList.IndexOf("IPAD") >= 0);
		}
		else if ( Base.IOS_IPHONE)   
		{	
			PayProhibit = (ProhibitList.IndexOf("IPHONE") >= 0);
		}
		else
		{
			PayProhibit = (ProhibitList.IndexOf("ANDROID") >= 0);
		}

		if(buyType == BuyType.chip){
			if(_fpPayItem.payway == "0"){
				FPAlertDialog.show(gameObject,"buyGoods",FPAlertDialog.AlertStyle.Message,_fpPayItem.name + "\n" + _fpPayItem.purpose);
			}
			else if(_fpPayItem.payway == "1")
			{    
				//游客
				GuestBuyConfirm();		
			}

		}else if(buyType == BuyType.workCard){
			if(_workCardItem.payway == "1"){
				// Costs are listed only when they are not "0". For example, pstones "30" with
				// pchips "0" shows the name, one stone-cost line and then the purpose.
				FPAlertDialog.show(gameObject,"buyGoods",FPAlertDialog.AlertStyle.Message,_workCardItem.name + 
				                 (_workCardItem.pstones != "0" ? ("\n" + LangPack.getLang("spend") + "💎:" + _workCardItem.pstones) : string.Empty) + 
				                 (_workCardItem.pchips != "0" ? ("\n" + LangPack.getLang("spend") + LangPack.getLang("chip") + _workCardItem.pchips) : string.Empty)
				                 + "\n" + _workCardItem.purpose );
			}
			else if(_workCardItem.payway == "0")
			{
				//游客
				GuestBuyConfirm();
			}
			
		}
		else if(buyType == BuyType.diamondCard){
			if(_diamondCardItem.PayWay == "0"){
				FPAlertDialog.show(gameObject,"buyGoods",FPAlertDialog.AlertStyle.Message,_diamondCardItem.Name+ "\n" + _diamondCardItem.Purpose);
			}else if(_diamondCardItem.PayWay == "1"){
				//游客
				GuestBuyConfirm();
			}
		}
	}
	
	/// <summary>
	/// Called by the native pay flow with a JSON result. Only status "0" counts as success; a
	/// missing or other status shows nothing.
	/// </summary>
	public void onPayFinish(string data){
		Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;
		if(ht.ContainsKey("status") && ht["status"].ToString() == "0"){
			if(buyType == BuyType.chip){
				// Icon codes of 10 and above get the props message without reloading user info.
				// Lower codes reload it, since the bought goods change the balance.
				if(int.Parse(_fpPayItem.icon) >=10 ){
					GameObject alertObj = FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,_fpPayItem.name + LangPack.getLang("pay_success_props"));
					Vector3 vec3 = alertObj.transform.localPosition;
					vec3.z = -600;
					alertObj.transform.localPosition = vec3;
				}else{
					GameObject alertObj = FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,_fpPayItem.name + LangPack.getLang("pay_success"));
					Vector3 vec3 = alertObj.transform.localPosition;
					vec3.z = -600;
					alertObj.transform.localPosition = vec3;
					Global.reloadUserInfo();
				}
			}else if(buyType == BuyType.workCard){
				if(int.Parse(_workCardItem.icon) >=10 ){
					GameObject alertObj = FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,_workCardItem.name + LangPack.getLang("pay_success_props"));
					Vector3 vec3 = alertObj.transform.localPosition;
					vec3.z = -600;

					alertObj.transform.localPosition = vec3;
				}else{
					GameObject alertObj = FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,_workCardItem.name + LangPack.getLang("pay_success"));
					Vector3 vec3 = alertObj.transform.localPosition;
					vec3.z = -600;
					alertObj.transform.localPosition = vec3;
					Global.reloadUserInfo();
				}
				// Finds the shop manager by climbing exactly five parents and searching their
				// children, so this row must sit at that depth. The manager then re-requests the
				// owned props.
				transform.parent.parent.parent.parent.parent.GetComponentInChildren<FPBuyManager>().requestMyTools();
			}else if(buyType == BuyType.diamondCard){
				GameObject alertObj = FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,
				                                         DiamondCardItem.Name + LangPack.getLang("pay_success_props"));
				Vector3 vec3 = alertObj.transform.localPosition;
				vec3.z = -600;
				alertObj.transform.localPosition = vec3;
				Global.reloadUserInfo();
				// Diamond rows climb four parents and expect FPBuyManager on that object itself,
				// so the hierarchy depth matters here as well.
				transform.parent.parent.parent.parent.GetComponent<FPBuyManager>().requestMyTools();
			}
		}
	}
	
	public void changeSprite(UIFilledSprite spr,UIAtlas atlas,string spriteName){
		spr.atlas = atlas;
		spr.spriteName = spriteName;
	}
	
	/// <summary>
	/// The pay key is copied into productid so that the ProductID sent to the native side is the
	/// pay key. authurl ends up holding the second URL, and that is the one PayItemInfoToPhone
	/// sends.
	/// </summary>
	private void GuestBuyConfirm()
	{
		authurl = Configs.HttpServerUrl + "/mobile/validateaction.php?";
		authurl = Configs.HttpServerUrl + "/mobile/payandroid_paigow.php?";
		if(buyType == BuyType.chip){
			_fpPayItem.productid = _fpPayItem.paykey;
		}else if(buyType == BuyType.workCard){
			_workCardItem.productid = _workCardItem.paykey;
		}else if(buyType == BuyType.diamondCard){
			DiamondCardItem.ProductId = DiamondCardItem.PayKey;
		}
		PayItemInfoToPhone();
	}
	
	/// <summary>
	/// Sends product name, price, product id, player uid and authurl as one JSON object, with
	/// onPayFinish as the result callback. A row whose buyType is none sends nothing.
	/// </summary>
	private void PayItemInfoToPhone (){  
		if(buyType == BuyType.chip){
			ExternalInterface.callExtern (ExternalInterface.PAY_FINSH, onPayFinish,
			                              MiniJSON.jsonEncode (DataUtil.Hash ("ProductName", 
			                                                                  _fpPayItem.name, 
			                                                                  "Price", _fpPayItem.money, 
			                                                                  "ProductID", _fpPayItem.productid,
			                                                                  "uid",HallInfo.instance.player.uid,
			                                                                  "url" ,authurl)));
		}else if(buyType == BuyType.workCard){
			ExternalInterface.callExtern (ExternalInterface.PAY_FINSH, onPayFinish,
			                              MiniJSON.jsonEncode (DataUtil.Hash ("ProductName", 
			                                                                  _workCardItem.name,
			                                                                  "Price", _workCardItem.money,
			                                                                  "ProductID", _workCardItem.productid,
			                                                                  "uid",HallInfo.instance.player.uid,
			                                                                  "url" ,authurl)));
		}else if(buyType == BuyType.diamondCard){
			ExternalInterface.callExtern (ExternalInterface.PAY_FINSH, onPayFinish,
			                              MiniJSON.jsonEncode (DataUtil.Hash ("ProductName", 
			                                                                  _diamondCardItem.Name,
			                                                                  "Price", _diamondCardItem.Money,
			                                                                  "ProductID", _diamondCardItem.ProductId,
			                                                                  "uid",HallInfo.instance.player.uid,
			                                                                  "url" ,authurl)));
		}
	} 
	
	
	
	private void buyGoods(){
		// A card paid with diamonds or chips: the server answers through analyzeData.
		if(buyType == BuyType.workCard){
			// The URL carries the card's pid, the device model and the session key. The response
			// comes back with tag 1 to analyzeData.
			string url = Configs.HttpServerUrl + "/mobile/shop.php?ac=buyprops&pid=" + _workCardItem.pid + "&device=" + BGTools.GetDeviceLoginModel() + "&sk=" + UserData.sessionKey;
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPBuyWorkCardTag);
		}
	}
	
	/// <summary>
	/// Only state "1" triggers a reload of user info. Text that does not decode to an object is
	/// ignored.
	/// </summary>
	private void analyzeDiamondCardData(string data){
		Hashtable responeHT = MiniJSON.jsonDecode(data) as Hashtable;
		if(responeHT != null){
			string status = responeHT["state"].ToString();
			if(!string.IsNullOrEmpty (status) && status == "1"){
				Global.reloadUserInfo ();
			}
		}
	}
	
	// work card
	private void analyzeData(string responeStr){
		// A missing or empty state ends the method silently. The other fields default to empty,
		// which later means no deduction and no cost line. State "1" shows buy_fail, "2" shows
		// money_noenough, and any other state shows nothing.
		Hashtable responseHT = MiniJSON.jsonDecode (responeStr) as Hashtable;
		string state = responseHT.ContainsKey("state") ? responseHT["state"].ToString() : string.Empty;
		if(state == string.Empty) return;
		string needstones = responseHT.ContainsKey("needstones") ? responseHT["needstones"].ToString() : string.Empty;
		string upid = responseHT.ContainsKey("upid") ? responseHT["upid"].ToString() : string.Empty;
		string needchips = responseHT.ContainsKey("needchips") ? responseHT["needchips"].ToString() : string.Empty;
		string deadline = responseHT.ContainsKey("deadline") ? responseHT["deadline"].ToString() : string.Empty;
		
		if(state == "0"){
			//成功
			if(FPanelData.MyWorkCardList == null){
				FPanelData.MyWorkCardList = new ArrayList();
			}
			FPWorkCardItem fpWcardItem = new FPWorkCardItem();
			// The new owned card copies the row's item, then takes upid and deadline from the
			// server reply.
			fpWcardItem.fromObject(_workCardItem);
			fpWcardItem.upid = upid;
			fpWcardItem.deaddate = deadline;
			// Icons 20 and 21 keep the copied today value; every other card has it reset to "0".
			if(fpWcardItem.icon == "20" || fpWcardItem.icon == "21"){
			}else{
				fpWcardItem.today = "0";
			}
			
			// The bought card is a copy of the row's item, so a second purchase adds a card of its own.
			FPanelData.MyWorkCardList.Add(fpWcardItem);
			if(needstones != string.Empty){
				// The balances are reduced locally without a reload; for example, needstones "50"
				// with 120 stones leaves 70. The amounts must be integer text.
				HallInfo.instance.player.stones -= int.Parse (needstones);
			}
			if(needchips != string.Empty){
				HallInfo.instance.player.chip -= int.Parse(needchips);
			}

			FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,
			                   LangPack.getLang("buy_success") + 
			                   (needstones != string.Empty ? ("\n" + LangPack.getLang("spend") + "💎:" + needstones) : string.Empty) + 
			                   (needchips != string.Empty ? ("\n" + LangPack.getLang("spend") + LangPack.getLang("chip") + needchips) : string.Empty));
			
		}else if(state == "1"){
			//失败
			FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,
			                   LangPack.getLang("buy_fail"));

		}else if(state == "2"){
			//失败
			FPAlertDialog.show(gameObject,"buy",FPAlertDialog.AlertStyle.Message,
			                   LangPack.getLang("money_noenough"));
		}
	}
}
