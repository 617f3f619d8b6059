/*
 * Runs the chat panel: the input, a quick-phrase list, the scrolling list of lines in
 * chatTextPanelGridObject and an optional outside preview of recent lines. pushText creates a
 * FloatChatLine for each incoming message, colors it, mirrors it to the outside grid and flashes
 * the notice sprite. checkListSize then trims and restacks both lists. Outgoing text goes from
 * OnSubmit or setQuickChat to sendMessageChat, which picks the private, room or world channel.
 * chatMsgClick slides the panel between off-screen and centre, and setPrivateChat and
 * OnCancelPrivate set and clear the private target.
 */
using System;
using System.Collections;
using UnityEngine;

public class FloatChatManager : MonoBehaviour {
	public enum ChannelType {
		PERSON = 0,
		PUBLIC = 1,
		WORLD = 2,
	}

	#region Component Attribute
	public GameObject sendLabel;
	public GameObject CommonLabel;
	public GameObject chatTextLinePerfab;
	public FloatChatInput chatInput;
	public GameObject chatTextPanelGridObject;
	public GameObject outDisplayGrid;
	public GameObject quickChat;
	public UISprite QuickChatBack;
	public UILabel[] quickLabels;
	public GameObject cancelPrivateBtn;
	public GameObject outNoticeObj;
	public GameObject outChatLine;
	/// <summary>
	/// True while the quick-phrase list is shown and the text grid is hidden. New lines are created
	/// inactive during that time.
	/// </summary>
	private bool quickOpen = false;
	#endregion
	public ArrayList publicTextList = new ArrayList();
	public ArrayList publicTextListOut = new ArrayList();
	public int allMaxLine = 30;
	public int subMaxLine = 15;
	public int currentType = 1;
	#region Local Attribute
	private byte tmpIndex = 0;
	#endregion
	#region Private Fun
	#region unity override
	// Update is called once per frame
	void Update() {
			// Input holding only "|" counts as empty here, the same as in OnSubmit.
			if(chatInput.ChatFont.Text != string.Empty && chatInput.ChatFont.Text != "|"){
				sendLabel.SetActive(true);
				CommonLabel.SetActive(false);
			}else
			{
				CommonLabel.SetActive(true);
				sendLabel.SetActive(false);
			}
	}
	
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
			chatInput.ChatFont.Text=string.Empty;
			chatInput.NameFont.Text = string.Empty;
			quickChat.SetActive(false);
			QuickChatBack.alpha = 0.0f;
			cancelPrivateBtn.SetActive(false);
	}
	#endregion

	void OnSubmit () {
		// Submitting empty input toggles the quick-phrase list instead of sending anything.
		if(chatInput.ChatFont.Text == string.Empty || chatInput.ChatFont.Text == "|") {
			if(quickOpen) {
				quickChat.SetActive(false);
				chatTextPanelGridObject.SetActive(true);
				QuickChatBack.alpha = 0.0f;
                quickOpen=false;
			} else {
				quickChat.SetActive(true);
				chatTextPanelGridObject.SetActive(false);
				QuickChatBack.alpha = 1.0f;
                quickOpen=true;
			}
		} else {
			chatInput.gameObject.SendMessage("OnSelect", false);
			string sendContent = chatInput.ChatFont.Text + string.Empty;
			// Trailing '|' characters are stripped before sending.
			sendContent = sendContent.TrimEnd("|".ToCharArray());
			print(sendContent);
			print("==============="+toUsername+toNickname+toUid.ToString());
			Debug.Log(IsPrivateChat);
			sendMessageChat(sendContent);
			
		}
	}
	
	public void setQuickChat(string msgline) {
		// With empty input, OnSubmit toggles the quick list before the phrase is sent. With text
		// in the input, OnSubmit sends that text first.
		OnSubmit();
		sendMessageChat(msgline);
	}
	
	private void clearText() {
		chatInput.ChatFont.Text = string.Empty;
	}
	
	/**
	 * According ChatType send chatMsg to server
	 */
	public void sendMessageChat(string chatmsg) {
		// Clearing the input is deferred with delay 1 rather than done at once.
		FrameDelayCall.Add(new FrameDelayCall.DelayCall (clearText), 1, this, false);
		if(IsPrivateChat){
		    ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().PRIVATE_SEND_MESSAGE(toUid,toUsername,toNickname,chatmsg);
		} else if(Global.isInGame()) {
            // In game, with player state 9, a message like "H3" sends HIHA 3 instead of chat. A
            // second character that is not a nonzero digit, as in "H0" or "Hx", leaves x at 0, and
            // the message is sent as room chat.
            if(GardeVio.PelteNo.HallInfo.instance.player.state == (byte)9 && chatmsg.IndexOf("H") == 0 && chatmsg.Length > 1){
                string a= chatmsg.Substring(1,1);
                int x = 0;
                try{
                    x = int.Parse(a);
                }catch(Exception ){
                    x = 0;
                }
                if(x != 0){
                    ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendHIHA(x);
                    return;
                }

            }
			ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(chatmsg, NChatMsg.TYPE_ROOM);
		} else {
			ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(chatmsg, NChatMsg.TYPE_WORLD);
		}
		
	}
	
	public void setQuickChat(FloatChatQuickMsg msgline) {
	}
	
	public int toUid = 0;
	public string toUsername = null;
	public string toNickname = null;
	public bool IsPrivateChat = false;
	public void setPrivateChat(int uid,string username = null, string nickname = null) {
		toUid = uid;
		// Appending string.Empty turns a null name into "".
		toUsername = username + string.Empty;
		toNickname = nickname + string.Empty;
		IsPrivateChat = true;
		chatInput.PrivateChat(toNickname);
		
		cancelPrivateBtn.SetActive(true);
		// Moves the panel to the centre if it is not there already.
		if(!iamCenter){
			chatMsgClick();
		}
	}
	
	
	void OnCancelPrivate() {
		toUid = 0;
		toUsername = null;
		toNickname = null;
		IsPrivateChat = false;
		chatInput.PrivateChat(null);
		cancelPrivateBtn.SetActive(false);
	}
	private bool iamCenter =false;
	void chatMsgClick()
	{
		// A centred panel goes off-screen at x -1200 and the tables reappear. Otherwise the tables
		// are hidden and the input cleared, and the panel is centred. quickOpen is forced true so
		// that OnSubmit, with empty input, closes the quick list and shows the text grid.
		if(iamCenter)
		{
			TableShowController.showTables();
			transform.localPosition = new Vector3(-1200f, 0f, -100f);
			iamCenter=false;
		}else
		{
			TableShowController.hideTables();
			chatInput.ChatFont.Text = string.Empty;
			CommonLabel.SetActive(true);
			sendLabel.SetActive(false);
			transform.localPosition = new Vector3(0f, 0f, -200f);
			quickOpen=true;
			OnSubmit();
		    iamCenter=true;
		}
	}
	#endregion
	#region Public Fun
	public void pushText(string nickname,string msg) {
		// Both nickname and message must be non-empty, or nothing is shown.
		if(!string.IsNullOrEmpty(nickname) && !string.IsNullOrEmpty(msg)) {
			GameObject line = NGUITools.AddChild(chatTextPanelGridObject, chatTextLinePerfab);
            if(quickOpen){
                line.SetActive(false);
            }
			line.GetComponent<FloatChatLine>().setText(nickname, msg);
			publicTextList.Add(line);
			
			if(outDisplayGrid != null) {
				pushTextOut(nickname,msg);
			}
			if(outNoticeObj != null) {
				outNoticeObj.GetComponent<UISprite>().alpha = 1f;
				// Schedules 20 alpha toggles at delays 2, 5, 12, 15, 22, 25 and so on. The count
				// is even, so the sprite ends at alpha 1, as it started.
				for(int i=0;i<20;i++) {
				    if((i%2) == 0){
					    FrameDelayCall.Add(new FrameDelayCall.DelayCall (flashOutSign), 5*i+2, this,false);
                    } else {
                        FrameDelayCall.Add(new FrameDelayCall.DelayCall (flashOutSign), 5*i, this,false);
                    }
				}
			}
			
			checkListSize();
		}
	}
	
	public void pushText(NChatMsg body) {
		print("chat         ############     " + body.ToString());
		// Room messages from senders missing from GamePlayerData are dropped.
		if(body.type == NChatMsg.TYPE_ROOM){
			GardeVio.PelteNo.Player player = GamePlayerData.GetInstance().getPlayer(body.fromname);
			if(player == null){
				return;
			}
		}
		GameObject line = NGUITools.AddChild(chatTextPanelGridObject, chatTextLinePerfab);
		if(quickOpen){
			line.SetActive(false);
		}
		line.GetComponent<FloatChatLine>().setText(body, true);
		if(body.result != 1 && body.result != 2) {
		}
		publicTextList.Add(line);
		
		Color col;
		// Broadcast and system types are colored 9EDE00, private messages EBEBEB, the player's own
		// messages EBEBEB, and all others white.
		if(body.type == NChatMsg.TYPE_RESULT_BROADCAST || body.type == 202 || body.type == 200 || body.type == NChatMsg.TYPE_GAME_BROADCAST) {
			col = NGUIMath.HexToColor(0x9ede00ff);
		} else if(body.type == NChatMsg.TYPE_PRIVATE) {
			col = NGUIMath.HexToColor(0xebebebff);
		} else {
			col = NGUIMath.HexToColor(0xffffffff);
			if(body.fromid == GardeVio.PelteNo.HallInfo.instance.player.uid) {
				col = NGUIMath.HexToColor(0xebebebff);
			}
		}
		line.GetComponent<FloatChatLine>().SetColor(col);
		if(outDisplayGrid != null) {
			pushTextOut(body);
		}
		if(outNoticeObj != null) {
			outNoticeObj.GetComponent<UISprite>().alpha = 1f;
			for(int i=0;i<20;i++) {
                if((i%2) == 0){
            	    FrameDelayCall.Add(new FrameDelayCall.DelayCall (flashOutSign), 5*i+2, this,false);
                } else {
                    FrameDelayCall.Add(new FrameDelayCall.DelayCall (flashOutSign), 5*i, this,false);
                }
			}
		}
		checkListSize();
	}
	private void pushTextOut(string nickname,string msg) {
		if(!string.IsNullOrEmpty(nickname) && !string.IsNullOrEmpty(msg)) {
			GameObject line = NGUITools.AddChild(outDisplayGrid, outChatLine);
			line.GetComponent<FloatChatLine>().setText(nickname, msg);
			publicTextListOut.Add(line);
		}
	}
	
	private void pushTextOut(NChatMsg body) {
		GameObject line = NGUITools.AddChild(outDisplayGrid, outChatLine);
		line.GetComponent<FloatChatLine>().setText(body, false);
		publicTextListOut.Add(line);
		// Lines in the outside preview are always white.
		Color col = NGUIMath.HexToColor(0xffffffff);
		line.GetComponent<FloatChatLine>().SetColor(col);
	}
	
	private void flashOutSign(){
		if(outNoticeObj.GetComponent<UISprite>().alpha == 0f) {
			outNoticeObj.GetComponent<UISprite>().alpha = 1f;
		} else {
			outNoticeObj.GetComponent<UISprite>().alpha = 0f;
		}
	}
	
	public void checkListSize() {
		// The main list keeps the newest 60 lines. For example, at 63 lines the first 3 are
		// destroyed and removed. Lines are then stacked from the newest at y 0 downward, each by
		// lineHeight + 4.
		if(publicTextList.Count > 60) {
			for(int i=0; i<publicTextList.Count-60; i++) {
				Destroy(publicTextList[i] as GameObject);
			}
			publicTextList.RemoveRange(0, publicTextList.Count-60);
		}
		int height = 0;
		for(int i=publicTextList.Count-1; i>=0; i--) {
			GameObject tmp = publicTextList[i] as GameObject;
			Vector3 v = new Vector3(0f, height, -2f);
			height = height - tmp.GetComponent<FloatChatLine>().lineHeight;
			height = height - 4;
			tmp.transform.localPosition = v;
		}
		// Above 5 lines, the preview keeps the newest 6. For example, 7 lines lose 1, and 6 lines
		// lose none. Preview lines stack with no gap.
		if(publicTextListOut.Count > 5) {
			for(int i=0; i<publicTextListOut.Count-6; i++) {
				Destroy(publicTextListOut[i] as GameObject);
			}
			publicTextListOut.RemoveRange(0, publicTextListOut.Count-6);
		}
		height = 0;
		for(int i=publicTextListOut.Count-1; i>=0; i--) {
			GameObject tmp = publicTextListOut[i] as GameObject;
			Vector3 v = new Vector3(0f, height, -2f);
			height = height - tmp.GetComponent<FloatChatLine>().lineHeight;
			tmp.transform.localPosition = v;
		}
	}
	#endregion
}
