/*
 * Renders one chat line into textLabel with NGUI color tags, converted through
 * BanjiaoQuanjiaoTool.ToDBC. After each setText, countHeight measures the label so
 * FloatChatManager can stack lines and resize this line's collider. Clicking a line opens the
 * other party's player info and notifies an ancestor.
 */
using System.Collections;
using UnityEngine;

public class FloatChatLine : MonoBehaviour {
	public UILabel textLabel;
	public UILabel nameLabel;
	public byte type;
	
	
	/// <summary>
	/// Read by FloatChatManager.checkListSize to space lines vertically.
	/// </summary>
	public int lineHeight = 0;
	
	/// <summary>
	/// Null for lines set from a plain nickname and text. OnClick then opens no player info.
	/// </summary>
	private NChatMsg msg;
	
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setText(string nickname,string msg) {
		textLabel.Text = BanjiaoQuanjiaoTool.ToDBC("[7373C0]" + nickname + ": [-]" + msg);
		nameLabel.Text = string.Empty;
		countHeight();
	}
	
	public void setText(NChatMsg body,bool isShowBoard) {
		msg = body;
		string head = "[7373C0]" + body.fromnick + " : [-]";
		string content = null;
		// Game broadcasts carry JSON with cmd, roomid and golds. Only "broadcastJackpot" produces
		// content; otherwise content stays null, and the label shows the head alone.
		if(body.type == NChatMsg.TYPE_GAME_BROADCAST) {
			// 处理大派彩
			Debug.Log("body1=" + body.msg);
			Hashtable data = MiniJSON.jsonDecode(body.msg) as Hashtable;
			string cmd = data["cmd"].ToString();
			string rid = data["roomid"].ToString();
			string gold = data["golds"].ToString();
			string who = body.fromnick;
			if("broadcastJackpot".Equals(cmd)){
				content = string.Format(LangPack.getLang("show_lotter_to_broadcast",""), who, RoomData.FindRoomByID(rid).tableName, gold);
			}
		}
		else if(body.msg.Contains("<font color")) {
			content = HtmlTools.ReplaceColortagStrWithHex(body.msg);
		} else {
			content = body.msg;
		}
		// Results 1 and 2 replace the content with a notice. They also set fromid to 0 on the
		// shared body, so FloatChatManager's later color check no longer treats the message as the
		// player's own.
		if(body.result == (byte)1) {
			body.fromid = 0;
			content = "[9EDE00]" + LangPack.getLang("chatOffline","對方当前不在線，請稍後聯繫") + "[-]";
		} else if(body.result == (byte)2) {
			body.fromid = 0;
			content = "[9EDE00]" + LangPack.getLang("chatPunish","您已經被禁言，請稍後再試") + "[-]";
		} else {
			if(body.type == NChatMsg.TYPE_PRIVATE && body.result == 5) {
				head = "[9EDE00]" + LangPack.getLang("chatOfflineSign"," [離線信息] ") + "[-]" + head;
			}
			// Private messages other than result 5 get a head that depends on direction. Messages
			// to this player name the sender, messages from this player name the recipient, and
			// any other keeps the default head.
			if(body.type == NChatMsg.TYPE_PRIVATE && body.result != 5 ) {
				if(body.toid == GardeVio.PelteNo.HallInfo.instance.player.uid) {
					head = string.Format(LangPack.getLang("chat_toyou2","[ACA044]{0}[ACA015]對你[-]說:"),body.fromnick);
				} else if(body.fromid == GardeVio.PelteNo.HallInfo.instance.player.uid) {
					head = string.Format(LangPack.getLang("chat_tosome2","[ACA015]你對[ACA044]{0}[-]說:"),body.tonick);
				}
			} else if(body.type == NChatMsg.TYPE_RESULT_BROADCAST || body.fromid == 0) {
				head = LangPack.getLang("chat_system2","[9EDE00]系統:[-]");
			} else if(body.type == 1) {
			}
		}
		textLabel.Text = BanjiaoQuanjiaoTool.ToDBC(head + content);		
		nameLabel.Text = string.Empty;
		countHeight();
	}
	
	public void countHeight() {
	    // Height is the bounds height times the label's y scale, plus 2. For example, 2 × 20 + 2 =
	    // 42. Empty bounds (below 1) fall back to one scale step plus 2.
	    Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(textLabel.transform);
		if(bounds.size.y < 1) {
			lineHeight = (int)textLabel.transform.localScale.y + 2;
		}else{
			lineHeight = (int)(bounds.size.y * (textLabel.transform.localScale.y)) + 2;
		}
	
		BoxCollider childboder = this.GetComponent<BoxCollider>();
		if(childboder != null)
		{
			Vector3 v = childboder.size;
			Vector3 vec = childboder.center;
			// The collider is lineHeight plus half the font scale, and its centre is moved down by
			// half that height. For example, 42 + 10 = 52 gives center y -26.
			v.y = lineHeight + textLabel.transform.localScale.y / 2;
			vec.y = -v.y / 2;
			childboder.size = v;
			childboder.center = vec;
		}	
	}
	
	public void SetColor(Color col)
	{
		textLabel.color = col;
		nameLabel.color = col;
	}
	
	void OnClick() {
		if(msg == null) {
			// plain text line carries no sender info
		} else if(msg.type == 0 && msg.fromid == GardeVio.PelteNo.HallInfo.instance.player.uid) {
			GameIPHONEPlayerInfoPanel.newUserInfo(msg.toname, 0);
		}else{
			GameIPHONEPlayerInfoPanel.newUserInfo(msg.fromname, 0);
		}
		// DontRequireReceiver keeps SendMessage from logging an error if no ancestor handles
		// chatMsgClick.
		transform.parent.parent.parent.gameObject.SendMessage("chatMsgClick", SendMessageOptions.DontRequireReceiver);
	}
}
