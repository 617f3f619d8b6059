/*
 * Keeps one persistent chat connection through a BGSocket to a server from RoomData.chatServices.
 * Received bytes build up in a ByteStream, NDataProtocol splits them into packets, and the packets
 * are queued in msgData. LateUpdate ticks the socket and gives at most one queued packet per frame
 * to OnReceive. After an unrequested disconnect, connectServer is scheduled again. connectServer
 * must run first, because it creates the socket and buffer that send and receiveData use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ByteSocketHanler : MonoBehaviour, BGISocket {

    /// <summary>
    /// Holds the first instance's GameObject, and Awake destroys any later duplicate.
    /// </summary>
    public static GameObject onlyone = null;
    private BGSocket bgSocket;
    private HandleStatus handleStatus = HandleStatus.IDLE;
    /// <summary>
    /// Packets wait here until popMsgData takes them from the front.
    /// </summary>
    private ArrayList msgData = new ArrayList();
    /// <summary>
    /// 自己存储roomServices的索引。
    /// </summary>
    private int roomServiceIndex = 0;
    private ByteStream buffer;
    private NDataProtocol _protocol;
    public event DataReceiver OnReceive;
    public event SocketEventHandler onSocketDisconnect;
    public event SocketEventHandler onSocketConnect;

    private enum HandleStatus
    {
        IDLE,
        HANDLING
    };

    public bool isConnected = false;
    /// <summary>
    /// disconnectServer sets this flag and connectServer clears it. While it is set, automatic
    /// reconnects are blocked.
    /// </summary>
    private bool disconnectManal = false;
    void BGISocket.socketConnected()
    {
        isConnected = true;
        Debuger.log("Chat Socket Connected!");
        if(onSocketConnect!=null)
        {
            onSocketConnect();
            Debuger.log("Chat go login");
        }

    }

    void BGISocket.socketConnectFail()
    {
    }

    void BGISocket.scoketDiconnected()
    {
        isConnected = false;
        if (onSocketDisconnect != null)
        {
            onSocketDisconnect();
        }
        roomServiceIndex++;
        if (RoomData.chatServices.Count <= roomServiceIndex)
            roomServiceIndex = 0;
        // disconnectServer sets the flag before disconnecting, so its own disconnect doesn't
        // schedule a reconnect.
        if (!disconnectManal)
        {
            FrameDelayCall.AddTime(connectServer, 5, this);
        }
        Debuger.log("Chat  Socket Fail Connect");
    }

    void BGISocket.receiveData(byte[] receiveData)
    {

        // Packets are read while the protocol reports one available. Leftover bytes stay buffered
        // for the next call.
        buffer.write(receiveData, 0, int.MaxValue);
        IDataPack pack;
        int counter = 0;
        try
        {
            while (_protocol.exists(buffer))
            {
                counter++;
                pack = _protocol.next(buffer);
                if (pack != null)
                {
                    onReceive(pack as NDataPack);
                }
            }
        }
        catch (Exception ex)
        {
            // An exception ends parsing for this call. Unread bytes stay in the buffer.
            print("Chat Socket Error" + ex.ToString());
        }

        // The buffer is cleaned only when fully consumed, so partial packets survive.
        if (buffer.available() == 0)
        {
            buffer.clean();
        }
    }

    private void Awake()
    {
        if (onlyone != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        onlyone = this.gameObject;
        _protocol = new NDataProtocol();
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// A fresh, empty buffer keeps stale bytes from an earlier connection from being parsed.
    /// </summary>
    private void renewBGSocket()
    {
        if (bgSocket != null) bgSocket.release();
        bgSocket = null;
        buffer = null;
        buffer = new ByteStream(null);
        bgSocket = new BGSocket(this);
        bgSocket.socketName = "byteSocket";
    }

    void OnDestroy()
    {
        disconnectServer();
    }

    public void testBreak()
    {
        if(bgSocket!=null)
            bgSocket.disconnect();
    }

    void LateUpdate()
    {
        if (bgSocket != null)
            bgSocket.onUpdate(Time.deltaTime);
        // Each frame dispatches at most one packet.
        popMsgData();
    }

    public void connectServer()
    {
        renewBGSocket();
        disconnectManal = false;
        if (RoomData.chatServices.Count == 0)
        {
            // With no servers listed yet, it retries later.
            FrameDelayCall.Add(connectServer, 300, this);
            return;
        }
        // The search starts at a random index and walks forward, wrapping around, past null
        // entries. For example, with Count 3, a start of 2 and entry 2 null, it picks entry 0 and
        // leaves the index at 1.
        roomServiceIndex = NumberUtil.randomInt(0,RoomData.chatServices.Count)%RoomData.chatServices.Count;
        RoomServiceInfo roomServiceInfo = null;
        while (roomServiceInfo == null)
        {
            roomServiceInfo = (RoomServiceInfo)RoomData.chatServices[roomServiceIndex];
            roomServiceIndex++;
            roomServiceIndex %= RoomData.chatServices.Count;
        }
        bgSocket.connect(roomServiceInfo.ipAddress, roomServiceInfo.port);
        Debuger.log("chat connect to:" + roomServiceInfo.ipAddress + ":" + roomServiceInfo.port);
    }

    public void popMsgData()
    {
        lock (msgData)
        {
            if (msgData.Count == 0)
            {
                handleStatus = HandleStatus.IDLE;
                return;
            }
            else if (msgData.Count == 0)
            {
                handleStatus = HandleStatus.IDLE;
                return;
            }
            handleStatus = HandleStatus.HANDLING;
            // Without a subscriber, the packet stays queued and is offered again next frame.
            if (OnReceive != null)
            {
                OnReceive(msgData[0] as NDataPack);
                msgData.RemoveAt(0);
            }
        }
    }

    public IEnumerator connectToServer()
    {
        yield return 0;
        RoomServiceInfo config = (RoomServiceInfo)RoomData.chatServices[NumberUtil.randomInt(0, RoomData.chatServices.Count-1)];
        bgSocket.connect(config.ipAddress, config.port);
        Debuger.log("chat connect to:" + config.ipAddress + ":" + config.port);
    }

    public void disconnectServer()
    {
        // The flag is set first so the disconnect callback won't reconnect.
        disconnectManal = true;
        if (bgSocket != null)
        {
            bgSocket.disconnect();
            bgSocket = null;

        }
    }
    public void send(NDataPack pack)
    {
        try
        {
            if (pack != null)
            {
                if (bgSocket != null)
                {
                    // A null pack or a missing socket drops the send silently. Exceptions are only
                    // logged.
                    bgSocket.sendData(pack.generate(false));
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning(ex);
        }
    }

    private void onReceive(NDataPack pack)
    {
        // This only queues the packet, and LateUpdate dispatches it later.
        msgData.Add(pack);
    }

}
