/*
 * Runs the client side of the chat connection as a Unity component. It hooks the socket's receive,
 * connect and disconnect events, logs in from the JSON in UserData.shortpkey when the socket
 * connects, and routes each incoming packet by type to a handler. Handlers keep
 * HallInfo.instance.onlineListSort and each room's onlineNum in step with the server, and pass
 * chat lines to the chat panel for the current platform. The connected field moves through 0, 1
 * and 2 on disconnect, connect and arrival of the online list. Update sends an idle packet every
 * PINGTIME seconds and releases queued sends.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using System.Collections;
using FluorineFx.AMF3;
using System.Collections.Generic;
using GardeVio.PelteNo;

public class ChatDataHandler : MonoBehaviour
{ 	
	private int talk;
	private ByteSocketHanler socket;
	/// <summary>
	/// 0 means the socket is down, 1 means connected and logging in, 2 means the online list has
	/// arrived. send queues only at 0, while Update drains the queue only above 1, so anything
	/// queued waits for the online list even after the login has gone out.
	/// </summary>
	private int connected = 0;
	private string tmpPrivate;
	private string tmpworld;
	public static NChatMsg[] chatInfo = new NChatMsg[3];

	public static GameObject OnlinePlayer;
	public static float PINGTIME = 10;
	/// <summary>
	/// Seconds left until the next idle packet. Update counts it down with Time.deltaTime and
	/// refills it from PINGTIME, so a change to PINGTIME takes effect at the next refill.
	/// </summary>
	private float deltatime = 10;
	/// <summary>
	/// Packets built while connected is 0, kept oldest first.
	/// </summary>
	private List<NDataPack> offlinemsgs = new List<NDataPack>();
	
	private static ChatDataHandler onlyone = null;
	/// <summary>
	/// The first instance becomes the singleton and subscribes to the socket on its own GameObject.
	/// Any later instance only refreshes OnlinePlayer and does not subscribe, so each packet is
	/// handled once.
	/// </summary>
	void Awake()
	{
		if (onlyone != null) {
			findHallObject();
			return;			
		}
		onlyone = this;
		socket = gameObject.GetComponent<ByteSocketHanler>();
		socket.OnReceive += new DataReceiver(this.onReceive);
		socket.onSocketDisconnect +=new SocketEventHandler (onSocketDisconnect);
		socket.onSocketConnect +=new SocketEventHandler (onSocketConnect);
		findHallObject();
	} 
	
	    
    public void findHallObject ()
    {
        // GameObject.Find returns null when no active object has that name, which is why callers
        // check OnlinePlayer before use.
        OnlinePlayer = GameObject.Find ("OnlinePlayerButton");
    }

	// Use this for initialization
	void Start ()
	{
		if (!socket.isConnected) {
			socket.connectServer();
		}             
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (deltatime > 0) {
			deltatime -= Time.deltaTime;			
		} else {
			deltatime = PINGTIME;
			IDLE();
		}
		// Sends one queued packet per frame, oldest first: three queued packets leave over three
		// frames once the online list has arrived.
		if (connected > 1 && offlinemsgs.Count > 0) {
			socket.send(offlinemsgs[0]);
			offlinemsgs.RemoveAt(0);
		}
	}
	
	public void onSocketConnect ()
	{
		Debuger.log("Chat login!!");
		// Set before the login is sent, so that send writes it to the socket instead of queueing
		// it.
		connected = 1;
		ChatLogin login = new ChatLogin(null);
		// The short key must be JSON with nn, uid, un and key entries; a missing nn, uid or un
		// makes ToString throw, and a non-numeric uid makes int.Parse throw.
		Hashtable tmp = MiniJSON.jsonDecode(UserData.shortpkey) as Hashtable;
		login.nickname = tmp["nn"].ToString();
		login.uid = int.Parse(tmp["uid"].ToString());
		login.username = tmp["un"].ToString();
		login.pkey = (String)tmp["key"];
		send(ChatIds.UPID_CLIENT_LOGIN, login);
	}
	
	public void send(int cmd, NDataObject body)
	{
		// The body may be null, as IDLE passes it.
		NDataPack dp = new NDataPack((short)cmd, 0, body);
		if (connected == 0) {
			offlinemsgs.Add(dp);
			return;
		}
		socket.send(dp);
	}
    


	public void onSocketDisconnect ()
	{
		connected = 0;	
	}
	
	public void onReceive (NDataPack pack)
	{
		// Null packets, and types with no case below, are dropped without effect.
		if (pack == null) {
			return;
		}
		switch (pack.type()) {
				
		case ChatIds.UPID_CHAT:
			CHAT_MSG(pack.body(),pack);
			break;       
		case ChatIds.UPID_CLIENT_LOGIN:
			CHAT_LOGIN(pack.body());
			break;
		case ChatIds.UPID_CHANGE_INFO:
			UPID_CHANGE_INFO(pack);
			break;
		case ChatIds.UPID_CHANGE_ROOM_INFO:
			UPID_CHANGE_ROOM_INFO(pack);
			break;
		case ChatIds.UPID_CHAT_NOTIFY:
			UPID_CHAT_NOTIFY(pack);
			break;
		case ChatIds.UPID_ONLINE_LIST:
			UPID_ONLINE_LIST(pack.body());
			break;
		case ChatIds.UPID_CLEAN_CHAT:
			UPID_CLEAN_CHAT(pack);
			break;
		}      
	}
	
	private void UPID_CHAT_NOTIFY (NDataPack bytes)
	{
		// Decodes the notice from the pack body and shows only its msg text on the notification
		// board.
		NChatNotify chatNotify = new NChatNotify(null);
		chatNotify.readExternal(bytes.body());
		String msg = chatNotify.msg;
		GameNotificationBoard.showBoard(msg);
	}

	private void UPID_CHANGE_ROOM_INFO (NDataPack bytes)
	{
		// Room updates are decoded and logged per room, and nothing is stored.
		NRoomList roomList = new NRoomList(null);
		roomList.readExternal(bytes.body ());

		foreach (NRoomInfo roomInfo in roomList.list) {
			Debuger.log("roomid,tableid" + roomInfo.roomid + "," +  roomInfo.tableid + ",onlinenum:" + roomInfo.onlinenum);
		}
	}
			
	protected void CHAT_MSG (NChatMsg body) 
	{

	}
	
    protected void CHAT_MSG (ByteArray bytes, NDataPack pack)
    {
        // The pack's result code is not one of the message's declared fields, so it is copied onto
        // the message after decoding.
        NChatMsg chat = new NChatMsg (null);
        chat.readExternal (bytes);
		chat.result = pack.result();
	  
        // Platform flags choose the panel: iPad and PC look up ChatBGameObject, and iPhone looks
        // up ChatPanel. On other platforms, or when the panel is not in the scene, the message is
        // dropped. Type 204 (TYPE_JACKPOT) is never pushed to either panel.
        if (Base.IOS_IPAD || Base.PC) {
            GameObject chatPanel = GameObject.Find ("ChatBGameObject");
            if (chat.type != 204 && chatPanel != null) {
                chatPanel.GetComponent<HallGameChatManager> ().pushText (chat);
            }
         
        } else if (Base.IOS_IPHONE) {
            GameObject chatPanel = GameObject.Find ("ChatPanel");
            if (chat.type != 204 && chatPanel != null) {
                chatPanel.GetComponent<FloatChatManager> ().pushText (chat);
            }
        }
    }

    protected void UPID_CHANGE_INFO (NDataPack bytes)
    {
        // info is a fresh decode of the update, and p below is the stored entry for the same uid.
        // Their id values drive the per-room counters, where 0 means not in a room, matching what
        // CHAT_CHANGE_INFO sends.
        NChatInfo info = new NChatInfo ();
        info.cmd = bytes.result ();
        info.readExternal (bytes.body ());
        if (info.uid == HallInfo.instance.player.uid) {
            Debug.Log ("########CHANGE!!!!!####:" + info.ToString ());
        }
        if (HallInfo.instance.onlineListSort.ContainsKey (info.uid)) {
            NChatInfo p = HallInfo.instance.onlineListSort [info.uid];
            // Going offline: the room the user was stored in loses one, the user's row leaves the
            // online list UI, and the entry is removed.
            if (!info.online) {
                if(p.id!=0){
                    if(RoomData.FindRoomByID (p.id+"")!=null){
                        RoomData.FindRoomByID (p.id+"").onlineNum--;
                    }
                }
                if (OnlinePlayer != null) {
                    OnlinePlayer.GetComponent<OnLinePlayerScript> ().deleteOnlineItem (info.uid);
                }
                HallInfo.instance.onlineListSort.Remove (info.uid);
            } else {

                // Room change traced: stored id 5 and new id 7 move one from room 5 to room 7. New
                // id 0 only decrements room 5, and stored id 0 only increments room 7. Rooms
                // FindRoomByID cannot find are skipped, and onlineNum never drops below 0.
                if (p.id != info.id) {
                    //包括在大厅和从大厅进房间的情况

                    if(p.id!=0 && info.id!=0){
                        if(RoomData.FindRoomByID (p.id+"")!=null){
                            RoomData.FindRoomByID (p.id+"").onlineNum--;
                        }
                        if(RoomData.FindRoomByID (info.id+"")!=null){
                            RoomData.FindRoomByID (info.id+"").onlineNum++;
                        }
                    }else if(info.id==0){
                        //离开房间做的统计

                        if(RoomData.FindRoomByID (p.id+"")!=null){
                            RoomData.FindRoomByID (p.id+"").onlineNum--;
                        }
                    }else if(p.id==0){

                        //进入房间做的统计
                        if(RoomData.FindRoomByID (info.id+"")!=null){
                            RoomData.FindRoomByID (info.id+"").onlineNum++;
                        }
                    }
                }

                //更新状态
                p.readExternal (bytes.body ());
            }
        } else {
            // An unknown uid is added with its decoded state and counted in its room when its id
            // is not 0.
            HallInfo.instance.onlineListSort.Add (info.uid, info);
            if (OnlinePlayer != null) {
                OnlinePlayer.GetComponent<OnLinePlayerScript> ().AddOnlineItem (info);
            }


            if(info.id!=0){
                if(RoomData.FindRoomByID (info.id+"")!=null){
                RoomData.FindRoomByID (info.id+"").onlineNum++;
                }
            }
            
        }
    }

    protected void UPID_CLEAN_CHAT (NDataPack bytes)
    {
    }
    
    protected void UPID_ONLINE_LIST (ByteArray bytes)
    {
        // Reaching 2 lets Update start draining the offline queue.
        connected = 2;
        Debug.Log ("#############UPID_ONLINE_LIST");
        NChatOnlineList list = new NChatOnlineList (null);
        list.readExternal (bytes);
        // The list replaces the dictionary rather than merging into it; a uid repeated within one
        // list makes Dictionary.Add throw.
        HallInfo.instance.onlineListSort.Clear ();


        // Room counts are rebuilt in two passes: onlineNumStat is zeroed and tallied per user,
        // then copied into onlineNum. For example, three users with id 5 give room 5 an onlineNum
        // of 3, whatever increments or decrements it had before.
        for (int i = 0; i<HallInfo.instance.roomlist.Count; i++) {
           HallInfo.instance.roomlist [i].onlineNumStat = 0;
        }

        for (int i = 0; i < list.list.Count; i++) {
            NChatInfo info = (NChatInfo)list.list [i];
            HallInfo.instance.onlineListSort.Add (info.uid, info);
          
            RoomInfo roommm = RoomData.FindRoomByID(info.id+"");
            if(roommm!=null){
               roommm.onlineNumStat ++;
            }

        }
        
        
        for (int i = 0; i<HallInfo.instance.roomlist.Count; i++) {
            

            HallInfo.instance.roomlist [i].onlineNum = HallInfo.instance.roomlist [i].onlineNumStat;
        }
        if (GameObject.Find ("OnlinePlayerButton") != null) {
            GameObject.Find ("OnlinePlayerButton").GetComponent<OnLinePlayerScript> ().processOnlineInit ();
        }
    }              

	protected void CHAT_LOGIN (ByteArray bytes)
	{	
		// The login reply's body is not read; any reply of this type triggers sending the player's
		// own state.
		CHAT_CHANGE_INFO();
	}
	
	public void CHAT_CHANGE_INFO ()
	{
		// In the hall, other carries id 0. In a room, id is the room's id parsed as an int, which
		// is the value UPID_CHANGE_INFO compares across updates for this uid.
		NChatInfo info = new NChatInfo();
		info.uid = HallInfo.instance.player.uid;
		info.golds = (UInt64)HallInfo.instance.player.chip;
		info.online = true;
		info.other.Add("username", HallInfo.instance.player.username);
		info.other.Add("vip", HallInfo.instance.player.vip);
		info.other.Add("level", HallInfo.instance.player.level);
		if (HallInfo.instance.currentRoomInfo != null) {
			info.roomid = HallInfo.instance.currentRoomInfo.roomid;
			info.tableid = HallInfo.instance.currentRoomInfo.tableid;
			info.other.Add("rid", HallInfo.instance.currentRoomInfo.rid);
			info.other.Add("id", int.Parse(HallInfo.instance.currentRoomInfo.id));
            Debug.Log ("####CHAT_CHANGE_INFO##$$$$$$$$$$" + info.ToString () + HallInfo.instance.currentRoomInfo.id);
		} else {
			info.other.Add("id", 0);
		}
		send(ChatIds.UPID_CHANGE_INFO, info);
	}
	
	public void SYS_SEND_MESSAGE (string nickname, string chips,byte type=NChatMsg.TYPE_JACKPOT)
	{
		NChatMsg chat = new NChatMsg (null);
		chat.type = type;
		chat.fromnick = nickname;
		// Needs HallInfo.instance.currentRoomInfo to be set, because its id goes into the JSON
		// text together with the chip string and the broadcastJackpot command.
		chat.msg = MiniJSON.jsonEncode(DataUtil.Hash("roomid", HallInfo.instance.currentRoomInfo.id,"golds", chips,"cmd","broadcastJackpot"));        
        send (ChatIds.UPID_CHAT, chat);
	}	

	public void CHAT_SEND_MESSAGE (string msg,byte type=NChatMsg.TYPE_WORLD)
	{   
		Debug.Log ("chat send::::" + msg);
		NChatMsg chat = new NChatMsg (null);
		chat.type = type;
		chat.fromid = HallInfo.instance.player.uid;
		chat.fromname = HallInfo.instance.player.username;
		chat.fromnick = HallInfo.instance.player.nickname;
		chat.msg = msg;	
        print (chat.ToString ());
        // A vip level of 9 replaces whatever type the caller passed with TYPE_GM.
        if(HallInfo.instance.player.vip==9)
        {
            chat.type=NChatMsg.TYPE_GM;
        }
        send (ChatIds.UPID_CHAT, chat);
	}
	
	public void PRIVATE_SEND_MESSAGE (int toid, string toname, string tonick, string msg)
	{
		NChatMsg chat = new NChatMsg (null);
		chat.type = NChatMsg.TYPE_PRIVATE;
		chat.fromid = HallInfo.instance.player.uid;
		chat.fromname = HallInfo.instance.player.username;
		chat.fromnick = HallInfo.instance.player.nickname;
		chat.toid = toid;
		chat.toname = toname;
		chat.tonick = tonick;
		chat.msg = msg;
		Debug.Log ("this i s my-----------------------" + chat.msg);
        send (ChatIds.UPID_CHAT, chat);
	}
	
	/// <summary>
	/// Sent with no body. While connected is 0 it goes into the offline queue like any other send.
	/// </summary>
	protected void IDLE ()
	{
        send (ChatIds.UPID_IDL, null);
	}
	
	public static void handleDone(){
		}
	
}
