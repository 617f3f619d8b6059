/*
 * Fills a lottery winner panel and switches it between a winner list and a title view. Start sends
 * an HTTP request tagged 1 for the lucky list, shows the list view and chooses a title object from
 * the room id and jackpot id. The response comes back through BGIRequestResult, and
 * analyzeStarList turns each JSON record into a WinnerInfo for the StarList component. onWinner
 * and onInfo flip between the two views, each acting only while its own checkbox is checked.
 */
using UnityEngine;
using System.Collections;
using System;

public class StarListPanel : MonoBehaviour, BGIRequestResult
{
	public GameObject WinnerTitle;
	public GameObject StarTitle;
	public GameObject StarListp;
	public GameObject checkBoxInfo;
	public GameObject checkBoxWinner;

	
	void  BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		// Tag 1 marks the list request sent in Start; other tags are ignored.
		if (requestTag == 1) {
			Debug.Log (responeStr);
			analyzeStarList (responeStr);
		} 
	}
	void  BGIRequestResult.requestFail (int requestTag)
	{
		if (requestTag == 1) {
			print ("FPStarList REQ  fail!");
			Debuger.log("FPStarList REQ  fail!");
		} 
	}
	void BGIRequestResult.requestSuccessedTexture ( Texture texure, int requestTag ){}
	
	// Use this for initialization
	void Start ()
	{

		// The request URL carries the session key; the logged URL leaves it out.
		string url = Configs.HttpServerUrl + "/main/luckylist.php?ac=lotterylist&sk="+UserData.sessionKey;
		string logUrl = Configs.HttpServerUrl + "/main/luckylist.php?ac=lotterylist";
		print ("Guest Http Login URL:" + logUrl);
		Debug.LogError("Guest Http Login URL:" + logUrl);
		BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, url, 1, 20f, false, false);

		StarTitle.SetActive (true);
		StarListp.SetActive (true);

		// Game id "24" is used when no jackpot id is set.
		string gameIDSaveString = "24";
		if (GameSceneManager.jackpotId.Length > 0) {
			gameIDSaveString = GameSceneManager.jackpotId;
		}
		string currentRoom = GardeVio.PelteNo.HallInfo.instance.currentRoomInfo.roomid;
		// Takes the room id's last two characters, so the id needs at least two; a suffix of "03"
		// shows winnerGaoji, moves its label to z = -10 and skips the game-id titles.
		string lastPiece = currentRoom.Substring(currentRoom.Length - 2);
		Debug.LogError(lastPiece);
		if(lastPiece.Equals("03")) {
			{
				
				WinnerTitle = transform.FindChild ("winnerGaoji").gameObject;
				if(WinnerTitle!=null){
					WinnerTitle.SetActive (true);
					GameObject go = WinnerTitle.GetComponentInChildren<UILabel>().gameObject;
					go.transform.localPosition = new Vector3(go.transform.localPosition.x,go.transform.localPosition.y,-10);
				}

			}
			return;
		}

		
		string titleName = "double_24";
		// Ids 1 to 4 use the nine title with nine_N, ids 17, 18, 19 and 24 the double title; any
		// other id keeps the inspector's WinnerTitle and the default double_24.
		switch (gameIDSaveString) {
		case "1":
			
			WinnerTitle = transform.FindChild ("winnerNineTitle").gameObject;
			titleName = "nine_1";
			break;
		case "2":
			
			WinnerTitle = transform.FindChild ("winnerNineTitle").gameObject;
			titleName = "nine_2";
			break;
		case "3":
			
			WinnerTitle = transform.FindChild ("winnerNineTitle").gameObject;
			titleName = "nine_3";
			break;
		case "4":
			
			WinnerTitle = transform.FindChild ("winnerNineTitle").gameObject;
			titleName = "nine_4";
			break;
		case "17":
			
			WinnerTitle = transform.FindChild ("winnerDoubleTitle").gameObject;
			titleName = "double_17";
			break;
		case "18":
			
			WinnerTitle = transform.FindChild ("winnerDoubleTitle").gameObject;
			titleName = "double_18";
			break;
		case "19":
			
			WinnerTitle = transform.FindChild ("winnerDoubleTitle").gameObject;
			titleName = "double_19";
			break;
		case "24":
			
			WinnerTitle = transform.FindChild ("winnerDoubleTitle").gameObject;
			titleName = "double_24";
			break;
		default:
			break;
		}
		
		
		
		
		if (WinnerTitle != null && titleName.Length > 0) {
			GameObject icon = WinnerTitle.transform.FindChild ("icon").gameObject;
			GameObject iconBg = WinnerTitle.transform.FindChild ("icon_bg").gameObject;
			GameObject name = WinnerTitle.transform.FindChild (titleName).gameObject;
			if (name != null && icon != null && iconBg != null) {
				icon.GetComponent<UISprite> ().spriteName = Localization.instance.Get ("tableEvent");
				// The icon goes 70 units left of and 25 above the chosen name child, its
				// background 10 below it.
				icon.transform.localPosition = new Vector3 (name.transform.localPosition.x - 70, name.transform.localPosition.y + 25, icon.transform.localPosition.z);
				iconBg.transform.localPosition = new Vector3 (name.transform.localPosition.x, name.transform.localPosition.y - 10, iconBg.transform.localPosition.z);
			}
			
		}
	}
	
	public void analyzeStarList (string loginInfoString)
	{
		Debug.LogError (loginInfoString);
		if (loginInfoString == null) {
			return;
		}
		
	
		StarListp.GetComponent<StarList>().ClearPlayerInfo();
		// Expects a JSON array of records; empty records are skipped and ltime is stored as time.
		ArrayList m = (ArrayList)MiniJSON.jsonDecode (loginInfoString);
		if (null == m)return;
		for (int i = 0; i < m.Count; i++) {
			Hashtable hash = (Hashtable)m[i];
			if(hash.Count>0){
				WinnerInfo info = new WinnerInfo();
				info.uid = hash["uid"].ToString();
				info.username = hash["username"].ToString();
				info.nickname = hash["nickname"].ToString();
				info.changes = hash["changes"].ToString();
				info.time = hash["ltime"].ToString();
				StarListp.GetComponent<StarList>().AddPlayerInfo(info);
			}
		}
		
	
		StarListp.GetComponent<StarList>().CreateList();
		
	}
	
	
	/// <summary>
	/// Reverse of onInfo; the list's grid is repositioned when the list becomes active again.
	/// </summary>
	private void onWinner(){
		if(!checkBoxWinner.GetComponent<UICheckbox>().isChecked)return;
		if(WinnerTitle.activeSelf){
			WinnerTitle.SetActive(false);
		}
		if(!StarTitle.activeSelf){
			StarTitle.SetActive(true);
			
		}
		
		if(!StarListp.activeSelf){
			StarListp.SetActive(true);
			StarListp.transform.GetChild(0).GetComponent<UIGrid>().Reposition();
		}
	}
	private void onInfo(){
		if(!checkBoxInfo.GetComponent<UICheckbox>().isChecked)return;
		if(!WinnerTitle.activeSelf){
			WinnerTitle.SetActive(true);
			
		}
		
		if(StarTitle.activeSelf){
			StarTitle.SetActive(false);
			
		}
		
		if(StarListp.activeSelf){
			StarListp.SetActive(false);
		
		}
	}
}
