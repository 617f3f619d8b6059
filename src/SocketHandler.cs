/*
 * Keeps one persistent game-server connection. BGSocket calls the BGISocket methods: receiveData
 * splits the byte stream into length-prefixed frames queued in msgData, and socketConnected sends
 * the stored pkey login string. LateUpdate hands frames to OnReceive and runs a ping timeout that
 * forces a drop. sendPkey stores the login string and renews the socket, which connects to a
 * service from RoomData.roomServices. An unrequested drop in game triggers reconnect until the
 * retry limit, and the static onlyone points at the live instance until disconnect clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GardeVio.PelteNo;
using System.Net.Sockets;

public class SocketHandler : MonoBehaviour, BGISocket
{
    /// <summary>
    /// msgHead is the integer from a frame's first nine characters, and msgBody is the rest of the
    /// text.
    /// </summary>
    public delegate void GameDataHandler(int msgHead, String msgBody);
    public event GameDataHandler OnReceive;
    /// <summary>
    /// Received bytes not yet split into frames; one frame may span several receiveData calls.
    /// </summary>
    private List<byte> bufferData = new List<byte>();
    /// <summary>
    /// Complete frame payloads as byte[], oldest first. The head stays queued until popMsgData
    /// removes it.
    /// </summary>
    private ArrayList msgData = new ArrayList();
    private BGSocket bgSocket;
    enum HandleStatus
    {
        IDLE,
        HANDLING
    }
    public static SocketHandler onlyone = null;

    /// <summary>
    /// Counts down to the next ping, so the first ping goes out PINGPONGTIME (20) seconds after
    /// pinging starts.
    /// </summary>
    public float pingpongTimer = PINGPONGTIME;
    public const int PINGPONGTIME = 20;
    public const int MAX_RETRY_TIMES = 10;
    HandleStatus handleStatus;
    /// <summary>
    /// Index into RoomData.roomServices. clearData sets it at random, and each disconnect callback
    /// advances it.
    /// </summary>
    private int roomServiceIndex = 0;
    /// <summary>
    /// The login string, sent as the first message once the socket connects.
    /// </summary>
    private String pkeyStr;
    private GameSocketDataHandler gameSocketDataHandler;
    private bool startSendPingPong = false;
    /// <summary>
    /// Static, so the count is shared across instances; Awake, reAwake and ShowNonNetWork reset it.
    /// </summary>
    private static int retrytimes = 0;
    private float pingtime = 0;
    /// <summary>
    /// -1 before any ping, 0 while a pong is awaited, 1 once this ping's timeout was counted,
    /// otherwise the systime of the last pong.
    /// </summary>
    private long receivePongTimer = -1;
    private int pingTimeoutTimes = 0;
    /// <summary>
    /// Set by disconnect and cleared by connectToServer. While set, a socket drop does not
    /// reconnect.
    /// </summary>
    private bool manualdisconnect = false;
    private bool autoLogin = false;


    void BGISocket.receiveData(byte[] receiveData)
    {
        addDataToBuffer(receiveData);
        int dataLen = -1;
        byte[] dataByte = null;
        // Each frame is a 4-byte length in BitConverter's platform byte order, then that many
        // payload bytes. Example: a buffer of 4+10+4+3 bytes holding lengths 10 and 3 yields the
        // first frame through the else branch and the second through the exact-size branch.
        while (bufferData.Count >= 4)
        {
            byte[] lenBuf = { bufferData[0], bufferData[1], bufferData[2], bufferData[3] }; //放入缓存，减少GC
            dataLen = BitConverter.ToInt32(lenBuf, 0);//这样也有产生GC Alloc的问题
            // A negative length cannot start a frame, so the whole buffer is dropped.
            if (dataLen < 0)
            {
                bufferData.Clear();
                break;
            }
            // The payload is incomplete, so the bytes stay until more arrive.
            if (dataLen > bufferData.Count - 4)
            {
                break;
            }
            else if (dataLen == bufferData.Count - 4)
            {
                dataByte = bufferData.GetRange(4, dataLen).ToArray();
                this.msgData.Add(dataByte);
                //清空
                bufferData.RemoveRange(0, dataLen + 4);
                break;
            }
            else
            {
                // More bytes follow this frame, so it is taken and the loop parses the next one.
                dataByte = bufferData.GetRange(4, dataLen).ToArray();
                this.msgData.Add(dataByte);
                bufferData.RemoveRange(0, dataLen + 4);
            }
        }
    }

    void BGISocket.socketConnectFail()
    {
    }

    void BGISocket.socketConnected()
    {
        Debuger.log("Socket Connected!");
        // The stored login string goes out first on every new connection, before pinging is
        // switched on.
        bgSocket.sendString(pkeyStr);
        startSendPingPong = true;
    }

    void BGISocket.scoketDiconnected()
    {
        // Picks the next service for the following connect, wrapping at the end; with 3 services,
        // index 2 becomes 0.
        if (RoomData.roomServices.Count <= ++this.roomServiceIndex)
        {
            this.roomServiceIndex = 0;
        }
        Debuger.log("Socket Fail Connect");
        Debuger.log("########################################################################");
        Debuger.log("###################### disconnect     sockethandler###############################");
        Debuger.log("########################      我们被组织切断了     #################################");
        Debuger.log("########################################################################");
        //此时可以判断游戏处于什么状态，来做相应的操作，如果在游戏中断线，则重连
        if (Global.isInGame()&&!manualdisconnect)
        {
            reconnect();
        }
    }

    public static void QuickJoinGame()
    {
        if (onlyone != null)
        {
            // Does nothing when no instance is registered.
            onlyone.autofastSendPkey();
        }
    }


    public void testBreak()
    {
        if (bgSocket != null)
        {
            // Drops the socket without setting manualdisconnect, so the disconnect callback may
            // still reconnect; the ping timeout uses this.
            bgSocket.disconnect();
        }
    }

    void Awake()
    {
        // An instance created while another is registered neither registers itself nor persists
        // across scenes.
        if (onlyone != null)
        {
            return;
        }
        // clearData releases any socket and picks a random service before the instance registers.
        clearData();
        onlyone = this;
        MonoBehaviour.DontDestroyOnLoad(this as UnityEngine.Object);
        retrytimes = 0;
    }

    public void reAwake()
    {

        if (onlyone != null)
        {
            return;
        }
        // disconnect clears onlyone and runs clearData, and onlyone is then set back to this
        // instance.
        retrytimes = 0;
        this.disconnect();
        onlyone = this;
        MonoBehaviour.DontDestroyOnLoad(this as UnityEngine.Object);
    }

    public void renewBGSocket()
    {
        // Every sendPkey comes through here: the old socket is released, a new one is built, and
        // connectServer starts the connection.
        if (bgSocket != null)
        {
            bgSocket.release();
        }
        bgSocket = null;
        bgSocket = new BGSocket(this);
        bgSocket.socketName = "gameSocket";
        connectServer();
    }

    void LateUpdate()
    {
        float dt = Time.deltaTime;
        if (bgSocket != null)
        {
            bgSocket.onUpdate(dt);
        }
        #region 收到封包最高频率模块
		// i starts at 2 and is pre-decremented, so at most one frame is posted per LateUpdate, and
		// only while OnReceive has a subscriber.
		int i = 2;
		while(msgData.Count!=0&&this.OnReceive != null&&(--i)>0)
        {
			postMsgData();
		}
		#endregion

        // After the 20-second countdown a ping is sent, and pingtime and receivePongTimer restart
        // at 0.
        if (startSendPingPong)
        {
            pingtime += dt;
            if (pingpongTimer > 0)
            {
                pingpongTimer -= dt;
            }
            else
            {
                pingpongTimer = PINGPONGTIME;
                pingtime = 0;
                receivePongTimer = 0;
                this.sendPing();
            }
            // After 10 seconds with no pong, one timeout is counted, and receivePongTimer becomes
            // 1 so each ping counts once. A pong resets the count, so only two missed pongs in a
            // row force testBreak.
            if (pingtime > 10 && receivePongTimer == 0)
            {
                pingTimeoutTimes++;
                receivePongTimer = 1;
                Debug.LogWarning("################超时未收到时间ping返回:::" + pingTimeoutTimes);
                if (pingTimeoutTimes >= 2)
                {
                    Debug.LogWarning("################超时未收到时间ping两次:干");
                    testBreak();
                }
               
            }
            
        }

    }

    void OnUpdate(float delta)
    {
        if (this.handleStatus == HandleStatus.IDLE && this.msgData.Count != 0)
        {
            this.handleStatus = HandleStatus.HANDLING;
            postMsgData();
        }
    }

    public void connectServer()
    {
        this.connectToServer();
    }

    void OnDestroy()
    {
        // disconnect clears onlyone, so if another instance held it, that instance is put back.
        SocketHandler registered = onlyone;
        this.disconnect();
        if (registered != this)
        {
            onlyone = registered;
        }
    }

    public void postMsgData()
    {
        // Handles the head frame without removing it; popMsgData inside handleData does the
        // removal.
        handleData((byte[])this.msgData[0]); 			//Byte[]处理
    }

    public void popMsgData()
    {
        // Removes the head under a lock, then sets handleStatus to IDLE if the queue is empty or
        // HANDLING otherwise.
        lock (msgData)
        {
            if (msgData.Count != 0)
            {
                msgData.RemoveAt(0);
                if (msgData.Count == 0)
                {
                    this.handleStatus = HandleStatus.IDLE;
                }
                else
                {
                    this.handleStatus = HandleStatus.HANDLING;
                }
            }
            else
            {
                this.handleStatus = SocketHandler.HandleStatus.IDLE;
            }
        }
    }

    public void connectToServer()
    {
        manualdisconnect = false;
        #region 服务地址全部错误
        // With no services known yet, the connect is queued again through FrameDelayCall with a
        // delay of 300 instead of failing.
        if (RoomData.roomServices.Count == 0)
        {
            FrameDelayCall.Add(new FrameDelayCall.DelayCall(this.connectToServer), 300, this);
            return;
        }

        #endregion 
        print("########################################################################");
        // The disconnect callback advances roomServiceIndex, so repeated connects rotate through
        // the services.
        RoomServiceInfo roomServiceInfo = (RoomServiceInfo)RoomData.roomServices[roomServiceIndex];
        print("##########################" + roomServiceInfo.ipAddress + ":" + roomServiceInfo.port + "##############################################");
        bgSocket.connect(roomServiceInfo.ipAddress, roomServiceInfo.port);
        print("connect to:" + roomServiceInfo.ipAddress);
    }

    void handleData(byte[] inData)
    {
        String resStr = System.Text.UTF8Encoding.UTF8.GetString(inData);
        if (resStr == null)
        {
            return;
        }
        String resHead = resStr.Length >= 5 ? resStr.Substring(0, 5) : resStr;
        // A pong stores HallInfo's systime in receivePongTimer and resets the timeout count.
        if (resHead != null && resHead.Equals("_pong"))
        {
            print("##########" + resStr);
            receivePongTimer = HallInfo.instance.systime;
            pingTimeoutTimes = 0;
            popMsgData();
            return;
        }

        print("" + resStr);
        // A payload of 9 characters or fewer has no body after the head and is dropped.
        if (resStr.Length <= 9)
        {
            popMsgData();
            return;
        }
        var head = 0;
        try
        {
            // The first 9 characters must parse as an int. Example: "000001002hello" gives head
            // 1002 and body "hello".
            head = int.Parse(resStr.Substring(0, 9));
        }
        catch (Exception e)
        {
            Debuger.log("read head error");
            Debuger.log(e.ToString());
            popMsgData();
            return;
        }
        if (this.OnReceive != null)
        {
            // Handler exceptions are only logged, so the frame is still popped and the queue keeps
            // moving.
            try
            {
                this.OnReceive(head, resStr.Substring(9, resStr.Length - 9));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            popMsgData();

        }
    }

    private void addDataToBuffer(byte[] receiveData)
    {
        for (int i = 0; i < receiveData.Length; i++)
        {
            bufferData.Add(receiveData[i]);
        }
    }

    /// <summary>
    /// The name of this method is passed to the alert shown by reconnect; it resets retries and
    /// quits through QuitButtonScript.
    /// </summary>
    private void ShowNonNetWork()
    {
        
        retrytimes = 0;
        QuitButtonScript.Quit();
    }
    public void reconnect()
    {
        Debuger.log("########################retrytimesretrytim"+retrytimes+"     #################################");
        retrytimes++;
        // The count is incremented before the check, so starting from 0 the tenth call shows the
        // no-network alert instead of reconnecting.
        if (retrytimes >= SocketHandler.MAX_RETRY_TIMES)
        {
            FPAlertDialog.show(this.gameObject,"ShowNonNetWork",FPAlertDialog.AlertStyle.Message, LangPack.getLang("none_network",""),true);
            return;
        }
        // Drops the connection and clears onlyone, player data and the table index, then loads the
        // empty scene. Next it sends the pkey for the current room, which renews the socket, and
        // loads the game scene.
        this.disconnect();
        onlyone = null;
        GamePlayerData.GetInstance().reset();
        TableInfoItem.currentIndex = -1;
        Application.LoadLevel("empty");
        new WaitForSeconds(1);
        this.autoSendPkey();
        Global.goToGame();
    }
    private void clearData()
    {
        if (bgSocket != null)
        {
            bgSocket.release();
        }
        bgSocket = null;
        this.bufferData.Clear();
        this.msgData.Clear();
        this.handleStatus = HandleStatus.IDLE;
        // Integer Random.Range excludes the maximum, so 3 services give index 0, 1 or 2, and an
        // empty list gives 0.
        roomServiceIndex = UnityEngine.Random.Range(0, RoomData.roomServices.Count);
    }

    public void disconnect()
    {
        // Pinging stops and manualdisconnect is set before the socket drops, so the disconnect
        // callback does not reconnect.
        startSendPingPong = false;
        manualdisconnect = true;
        Debug.Log("########################################################################");
        Debug.Log("###################### dis connect     sockethandler manual#########################");
        Debug.Log("########################################################################"); Debug.Log("########################################################################");
        if (bgSocket != null)
        {
            bgSocket.disconnect();
        }
        onlyone = null;
        clearData();
    }

    public void autoSendPkey()
    {
        // With a room selected, this rejoins that exact roomid, rid and table. Without one, it
        // uses the quick-join form.
        GardeVio.PelteNo.RoomInfo roomInfo = GardeVio.PelteNo.HallInfo.instance.currentRoomInfo;
        if (roomInfo == null)
        {
            autofastSendPkey();
        }
        else
        {
            sendPkey(roomInfo.roomid, roomInfo.rid, roomInfo.tableid);
        }
    }

    public void autofastSendPkey()
    {
        // Sends the same null-room pkey whether or not the socket is connected, because sendPkey
        // always renews the socket.
        if (bgSocket != null && bgSocket.Connected)
        {
            this.sendPkey(null, 0, 0, true);
        }
        else
        {
            this.sendPkey(null, 0, 0, true);
        }
    }

    public void sendPkey(String roomID, int rid, int tableID, bool isAutoSend = false)
    {
        // Parts are joined by '|' and ended with '\0'; a null roomID adds nothing. Example: pkey
        // "k" with no room gives "01CONNk||0|0|8\0".
        String msg = "01CONN" + UserData.pkey + "|" + roomID + '|' + rid + '|' + tableID + '|' + 8 + '\0';
        MonoBehaviour.print("send:" + msg);
        pkeyStr = msg;
        autoLogin = isAutoSend;
        // The message is only stored here; renewBGSocket connects, and socketConnected sends it.
        renewBGSocket();
    }

    public void sendHIHA(int hiha)
    {
        // Unlike the other senders, this appends no '\0'.
        bgSocket.sendString("05HIHA" + hiha);
    }

    /// <summary>
    /// 申请上庄
    /// </summary>
    public void sendBeBanker()
    {
        String s = "05APBS" + '\0';
        HappiStat.setPoint("BeBanker", "玩");
        this.bgSocket.sendString(s);
    }

    public void sendRelife()
    {
        bgSocket.sendString("05RELF" + '\0');
    }

    public void sendSeat(int pos)
    {
        String s = "05SITD" + pos + '\0';
        this.bgSocket.sendString(s);
        // The local seat index is set right after sending, without waiting for a reply.
        HallInfo.instance.player.seatIndex = pos;
    }

    public void sendBet(int coinIndex, int area)
    {
        HappiStat.setPoint("bet", area, "玩");
        // coinIndex is zero-padded to two digits and the area appended. Example: coinIndex 3 and
        // area 2 give "05POPC032\0", while coinIndex 12 gives "05POPC12" plus the area.
        String s = "05POPC" + (coinIndex > 9 ? "" + (coinIndex) : "0" + coinIndex) + "" + area + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendStandUp()
    {
        String s = "05SDUP" + '\0';
        this.bgSocket.sendString(s);
        // A seat index of -1 marks the player as not seated.
        HallInfo.instance.player.seatIndex = -1;
    }

    public void sendUseItem(int pid, string toName)
    {
        String s = "02PROP" + pid + '|' + toName + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    /// <summary>
    /// 下庄请求
    /// </summary>
    public void sendNoBeBanker()
    {
        String s = "05UNBS" + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendBeFriend(String toName)
    {
        String s = "02FRID" + toName + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendDelFriend(String toName)
    {
        String s = "02DELF" + toName + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendEmo(int typeId, int emoID)
    {
        // emoID is formatted to two digits, then typeId follows. Example: emoID 7 and typeId 1
        // give "05SMIL071\0".
        String s = "05SMIL" + emoID.ToString("00") + typeId + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendLastBet(int sign)
    {
        String s = "05LPOP" + sign + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendBePart(long golds)
    {
        String s = "05PART" + golds + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendCencalBePart()
    {
        String s = "05UNPT" + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void SendPartList()
    {
        String s = "05PTER" + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendPing()
    {
        if (bgSocket == null)
        {
            return;
        }
        // The ping carries HallInfo's current systime.
        String s = "01PING" + HallInfo.instance.systime + '\0';
        MonoBehaviour.print("#################Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendPong(String pongStr)
    {
        // Expects exactly three space-separated fields: field 2 is subtracted from systime and
        // field 1 is echoed back. Example: systime 1000 and "x 5 900" send "01PONG100 5\0".
        String[] pongDatas = pongStr.Split(' ');
        if (pongDatas.Length != 3)
        {
            return;
        }
        long differ = HallInfo.instance.systime - long.Parse(pongDatas[2]);
        String s = "01PONG" + differ + ' ' + long.Parse(pongDatas[1]) + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }

    public void sendMassItem(int itemId)
    {
        String s = "02MPRO" + itemId + '\0';
        MonoBehaviour.print("Send Data:" + s);
        this.bgSocket.sendString(s);
    }
}
