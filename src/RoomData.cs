/*
 * Parses server JSON into static room data: the room and chat service endpoints, the chip
 * denominations, and the room list kept on HallInfo.instance. That room list is indexed three ways
 * for lookup, and the FindRoom lookups return rooms only after analyzeChannelInfo has filled those
 * indexes. analyzeChannelInfo also recounts online players per room from HallInfo's
 * onlineListSort. selectRoom writes the chosen room to both currentChannelInfo and
 * HallInfo.instance.currentRoomInfo, and the index overload also asks the chat handler to refresh.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GardeVio.PelteNo;

public static class RoomData
{

    public static ArrayList roomServices = new ArrayList();//房间服务器信息；
    public static ArrayList chatServices = new ArrayList();//聊天服务器信息；
    public static GardeVio.PelteNo.RoomInfo currentChannelInfo = null;
    public static List<long> coinsList = new List<long>();
    /// <summary>
    /// Keyed by roomid alone; when several tables share a roomid, only the first one parsed is
    /// kept.
    /// </summary>
    private static Dictionary<String, GardeVio.PelteNo.RoomInfo> roomidsort = new Dictionary<string, GardeVio.PelteNo.RoomInfo>();
    /// <summary>
    /// Keyed by roomid_rid_tableid, for example "7_2_3".
    /// </summary>
    private static Dictionary<String, GardeVio.PelteNo.RoomInfo> roomlistsort = new Dictionary<string, GardeVio.PelteNo.RoomInfo>();
    /// <summary>
    /// Keyed by the composed rInfo.id that analyzeChannelInfo builds.
    /// </summary>
    private static Dictionary<String, GardeVio.PelteNo.RoomInfo> roomlistsort2 = new Dictionary<string, GardeVio.PelteNo.RoomInfo>();
    private static String comparekey = String.Empty;
    public static GardeVio.PelteNo.RoomInfo FindRoomByRoomID(string roomid)
    {
        if (roomidsort.ContainsKey(roomid))
        {
            return roomidsort[roomid];
        }
        return null;
    }

    public static GardeVio.PelteNo.RoomInfo FindRoomByID(string roomid, int rid, int tableid)
    {
        // Tries the exact roomid_rid_tableid key first. With no match it falls back to the first
        // room with that roomid, which may be a different table.
        string compKey = roomid.ToString() + "_" + rid.ToString() + "_" + tableid.ToString();
        if (roomlistsort.ContainsKey(compKey))
        {
            return roomlistsort[compKey];
        }
        return FindRoomByRoomID(roomid);
    }

    public static GardeVio.PelteNo.RoomInfo FindRoomByID(string id)
    {
        if (roomlistsort2.ContainsKey(id))
        {
            return roomlistsort2[id];
        }
        return null;
    }


    public static void analyzeRoomServicesInfo(String roomServicesInfoStr)
    {
        Debuger.log(roomServicesInfoStr);
        // The payload must decode to a JSON array of objects that carry host and port.
        ArrayList arrList = MiniJSON.jsonDecode(roomServicesInfoStr) as ArrayList;
        roomServices.Clear();
        for (int i = 0; i < arrList.Count; i++)
        {
            Hashtable item = arrList [i] as Hashtable;
            // Each entry is parsed inside its own try, so a bad entry is only logged and the
            // entries after it still load.
            try
            {
                String ip = (string)item["host"];
                // The port is read through ToString, so it may arrive as a JSON number or as a
                // string.
                int port = int.Parse(item["port"].ToString());
                // Entries without a host string are not added, but they are still printed.
                if (ip != null)
                {
                    RoomServiceInfo serviceInfo = new RoomServiceInfo(ip, port);
                    roomServices.Add(serviceInfo);
                }
                MonoBehaviour.print("----IP:" + ip + " PORT:" + port);
            }
            catch (Exception e)
            {
                MonoBehaviour.print(e.ToString());
            }

        }
    }

    public static void analyzeChatServicesInfo(String roomServicesInfoStr)
    {
        ArrayList arrList = MiniJSON.jsonDecode(roomServicesInfoStr) as ArrayList;
        chatServices.Clear();
        for (int i = 0; i < arrList.Count; i++)
        {
            Hashtable item = arrList [i] as Hashtable;
            String ip = (string)item ["host"];
            // Here the port is cast to string before parsing, and no try wraps the entry, so an
            // exception stops the loop with chatServices holding only the entries before it.
            int port = int.Parse((string)item ["port"]);
            if (ip != null)
            {
                RoomServiceInfo serviceInfo = new RoomServiceInfo(ip, port);
                chatServices.Add(serviceInfo);
            }
        }
    }

    public static void analyzeChannelInfo(String channelStr)
    {
        ArrayList arrList = MiniJSON.jsonDecode(channelStr) as ArrayList;
        // The first call creates both lists. Later calls clear them and all three indexes, so
        // rooms from an earlier payload do not survive a refresh.
        if (GardeVio.PelteNo.HallInfo.instance.roomlist != null)
        {
            GardeVio.PelteNo.HallInfo.instance.roomlist.Clear();
            GardeVio.PelteNo.HallInfo.instance.roomlistOther.Clear();
            roomlistsort.Clear();
            roomlistsort2.Clear();
            roomidsort.Clear();
        }
        else
        {
            GardeVio.PelteNo.HallInfo.instance.roomlist = new List<GardeVio.PelteNo.RoomInfo>();
            GardeVio.PelteNo.HallInfo.instance.roomlistOther = new List<GardeVio.PelteNo.RoomInfo>();
        }
        for (int i = 0; i < arrList.Count; i++)
        {
            Hashtable item = arrList[i] as Hashtable;

            GardeVio.PelteNo.RoomInfo rInfo = new GardeVio.PelteNo.RoomInfo();
            rInfo.roomid = (String)item["roomid"];
            rInfo.tableName = (String)item["tablename"];
            // These fields are cast to String before int.Parse, so they must arrive as JSON
            // strings; only index is read through ToString.
            rInfo.tableid = int.Parse((String)item["tableid"]);
            rInfo.onlineMaxNum = int.Parse((String)item["onlineMaxNum"]);
            rInfo.maxBanker = int.Parse((String)item["maxBanker"]);
            rInfo.type = int.Parse((item["index"].ToString()));
            rInfo.minbosscoin = int.Parse((String)item["minbosscoin"]);
            rInfo.baseChip = (String)item["base"];
            rInfo.betLeast = int.Parse((String)item["betLeast"]);
            rInfo.minBringChip = int.Parse((String)item["minBringChip"]);
            rInfo.maxBringChip = int.Parse((String)item["maxBringChip"]);
            rInfo.coinsListStr = (String)item["chipset"];
            rInfo.rid = int.Parse((String)item["rid"]);
            rInfo.roomtype = int.Parse((String)item["roomtype"]);
            
            // Zero-padding keeps the last two digits of tableid. Example: roomtype 1, type 2, rid
            // 3 and tableid 5 give idstr "005" and id "12305"; tableid 123 gives the suffix "23".
            String idstr = "00" + rInfo.tableid.ToString();
            //生成房间唯一标识——目的是用来查询服务器用的，跟需求一样，房间类型+场次类型+服务器id+桌子编号
            rInfo.id = rInfo.roomtype.ToString() + rInfo.type.ToString() + rInfo.rid.ToString() + idstr.Substring(idstr.Length - 2, 2);
            rInfo.handleCoinsList();

            String compkey = rInfo.roomid.ToString() + "_" + rInfo.rid.ToString() + "_" + rInfo.tableid.ToString();
            // For a duplicate key the first room seen is kept, but every room is still added to
            // one of the lists below.
            if (!roomidsort.ContainsKey(rInfo.roomid))
            {
                roomidsort.Add(rInfo.roomid, rInfo);
            }
            if (!roomlistsort.ContainsKey(compkey))
            {
                roomlistsort.Add(compkey, rInfo);
            }

            if (!roomlistsort2.ContainsKey(rInfo.id))
            {
                roomlistsort2.Add(rInfo.id, rInfo);
            }
            // Rooms with roomtype 1 go to roomlist, and every other roomtype goes to
            // roomlistOther.
            if (rInfo.roomtype == 1)
            {
                GardeVio.PelteNo.HallInfo.instance.roomlist.Add(rInfo);
            }
            else
            {
                GardeVio.PelteNo.HallInfo.instance.roomlistOther.Add(rInfo);
            }
        }

        // Online counts are rebuilt from chat entries: each entry's id is looked up in the
        // composed-id index, and each hit adds one to that room's onlineNumStat.
        if(GardeVio.PelteNo.HallInfo.instance.onlineListSort.Count>0)
        {
            NChatInfo[] chatlist = new NChatInfo[GardeVio.PelteNo.HallInfo.instance.onlineListSort.Count];

            GardeVio.PelteNo.HallInfo.instance.onlineListSort.Values.CopyTo(chatlist,0);

            for(int i=0;i<chatlist.Length;i++)
            {
                NChatInfo chatinfo=chatlist[i];
                GardeVio.PelteNo.RoomInfo roominfo = RoomData.FindRoomByID(chatinfo.id.ToString());
                if(roominfo!=null)
                {
                    // The first hit on a room turns the flag on and resets onlineNumStat to 0, so
                    // that room is counted from zero.
                    if(roominfo.onlineNumByChatUpdate==false)
                    {
                        roominfo.onlineNumByChatUpdate=true;
                        roominfo.onlineNumStat=0;
                    }
                    roominfo.onlineNumStat++;
                }
            }
            // Only roomlist rooms copy the tally into onlineNum. A roomlist room with no hits
            // copies whatever onlineNumStat it already carried.
            for(int i=0;i< GardeVio.PelteNo.HallInfo.instance.roomlist.Count;i++)
            {
                GardeVio.PelteNo.HallInfo.instance.roomlist[i].onlineNumByChatUpdate=true;
                GardeVio.PelteNo.HallInfo.instance.roomlist[i].onlineNum=GardeVio.PelteNo.HallInfo.instance.roomlist[i].onlineNumStat;
            }

        }
    }

    public static void analyzeCoinsList(string coinsListStr)
    {
        // Replaces coinsList with the decoded array. Each element goes through ToString and
        // long.Parse, so numbers and numeric strings both work.
        ArrayList chipsArr = MiniJSON.jsonDecode(coinsListStr) as ArrayList;
        coinsList.Clear();
        for (int i = 0; i < chipsArr.Count; i++)
        {
            coinsList.Add(long.Parse(chipsArr[i].ToString()));
        }
    }

    public static int getCoinIndex(long coin)
    {
        // Linear search returning the first exact match or -1. Example: for [100, 500, 1000], coin
        // 500 gives 1.
        for (int i = 0; i < coinsList.Count; i++)
        {
            if (coinsList[i] == coin)
            {
                return i;
            }
        }
        return -1;
    }

    public static void selectRoom(GardeVio.PelteNo.RoomInfo room)
    {
        // The chained assignment puts the same object in both current-room references.
        currentChannelInfo = GardeVio.PelteNo.HallInfo.instance.currentRoomInfo = room;
    }

    public static void selectRoom(int index)
    {
        // A negative index clears the selection. A non-negative index must fall within roomlist,
        // which holds only roomtype 1 rooms.
        if (index < 0)
        {
            GardeVio.PelteNo.RoomInfo info = null;
            GardeVio.PelteNo.HallInfo.instance.currentRoomInfo = info;
            currentChannelInfo = info;
        }
        else
        {
            GardeVio.PelteNo.RoomInfo info = GardeVio.PelteNo.HallInfo.instance.roomlist[index];
            GardeVio.PelteNo.HallInfo.instance.currentRoomInfo = info;
            currentChannelInfo = info;
        }
        
        // Unlike the other overload, this one always notifies the chat handler on
        // ByteSocketHanler.onlyone when that object exists.
        GameObject gameObj = ByteSocketHanler.onlyone;
        if (gameObj != null)
        {
            gameObj.GetComponent<ChatDataHandler>().CHAT_CHANGE_INFO();
        }
    }
}
