// Stand-in for the game's chat server: binary packs (8-byte little-endian header: int16 type,
// int16 result with 0x0800 = zlib body, uint32 body length; body = NDataObject fields), login,
// online list, presence and chat relay. Written from the client's ChatDataHandler/N* classes;
// not a copy of any real chat server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
using System.Threading.Tasks;
using FluorineFx;
using FluorineFx.AMF3;

namespace GameServer
{
    /// <summary>Pack type ids (the client's ChatIds use the same values).</summary>
    public static class ChatIds
    {
        public const short UPID_CLIENT_LOGIN = 1, UPID_IDL = 2, UPID_CHAT = 3, UPID_CHANGE_INFO = 4, UPID_ONLINE_LIST = 5,
            UPID_CHANGE_ROOM_INFO = 6, UPID_CHAT_NOTIFY = 7, UPID_CLEAN_CHAT = 8;
    }

    class ChatClient
    {
        public TcpClient Tcp; public volatile bool Closed; public bool LoggedIn, Listed;
        public int Uid; public string Username = "", Nickname = "";
        public ulong Golds; public string RoomId = ""; public int TableId, Rid, Id, Level, Vip;
        readonly Channel<byte[]> outq = Channel.CreateUnbounded<byte[]>();

        public ChatClient(TcpClient t) { Tcp = t; Task.Run(WriteLoop); }

        public void Send(short type, ByteArray body, short result = 0)
        {
            if (Closed) return;
            var h = new ByteArray { endian = Endian.LITTLE_ENDIAN };
            h.WriteShort(type); h.WriteShort(result);
            var b = body?.ToArray() ?? new byte[0];
            h.WriteUnsignedInt((uint)b.Length);
            h.WriteBytes(b, 0, b.Length);
            outq.Writer.TryWrite(h.ToArray());
        }

        async Task WriteLoop()
        {
            try { var s = Tcp.GetStream(); await foreach (var f in outq.Reader.ReadAllAsync()) await s.WriteAsync(f, 0, f.Length); } catch { }
        }

        public void Close() { if (Closed) return; Closed = true; outq.Writer.TryComplete(); try { Tcp.Close(); } catch { } }
    }

    class ChatServer
    {
        readonly TcpListener listener; volatile bool stopped;
        readonly List<ChatClient> clients = new List<ChatClient>();
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public ChatServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Stop() { stopped = true; listener.Stop(); lock (Store.Gate) foreach (var c in clients.ToList()) c.Close(); }

        async Task AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient t;
                try { t = await listener.AcceptTcpClientAsync(); } catch { if (stopped) return; continue; }
                t.NoDelay = true;
                var c = new ChatClient(t);
                lock (Store.Gate) clients.Add(c);
                new System.Threading.Thread(() => ReadLoop(c)) { IsBackground = true }.Start(); // blocking reads: a thread of its own, not the pool's
            }
        }

        void ReadLoop(ChatClient c)
        {
            try
            {
                var s = c.Tcp.GetStream();
                var head = new byte[8];
                while (ReadFull(s, head, 8))
                {
                    short type = BitConverter.ToInt16(head, 0), result = BitConverter.ToInt16(head, 2);
                    uint len = BitConverter.ToUInt32(head, 4);
                    if (len > 1 << 20) break;
                    var body = new byte[len];
                    if (!ReadFull(s, body, (int)len)) break;
                    var ba = new ByteArray();
                    ba.WriteBytes(body, 0, body.Length); ba.Position = 0;
                    if ((result & 0x0800) != 0) ba.Uncompress();
                    try { lock (Store.Gate) Handle(c, type, ba); }
                    catch (Exception e) { Console.Error.WriteLine("CHAT pack " + type + ": " + e.Message); }
                }
            }
            catch { }
            lock (Store.Gate)
            {
                clients.Remove(c);
                if (c.Listed) Broadcast(ChatIds.UPID_CHANGE_INFO, Info(c, false), c);
            }
            c.Close();
        }

        static bool ReadFull(Stream s, byte[] b, int n)
        {
            int got = 0;
            while (got < n) { int r = s.Read(b, got, n - got); if (r <= 0) return false; got += r; }
            return true;
        }

        void Broadcast(short type, ByteArray body, ChatClient except = null)
        {
            foreach (var o in clients) if (o != except && o.Listed) o.Send(type, body);
        }

        void Handle(ChatClient c, short type, ByteArray b)
        {
            switch (type)
            {
                case ChatIds.UPID_CLIENT_LOGIN:
                    {
                        // ChatLogin: int uid, UTF username, UTF nickname, UTF pkey
                        int uid = b.ReadInt(); string un = b.ReadUTF(), nn = b.ReadUTF(), key = b.BytesAvailable > 0 ? b.ReadUTF() : "";
                        Store.ByPkey.TryGetValue(key, out var u);
                        c.Uid = u?.Uid ?? uid; c.Username = u?.Username ?? un; c.Nickname = u?.Nickname ?? nn;
                        c.Level = u?.Level ?? 1; c.Vip = u?.Vip ?? 0; c.Golds = (ulong)(u?.Golds ?? 0);
                        // An older chat connection of the same uid is dropped quietly.
                        foreach (var o in clients.Where(o => o != c && o.Uid == c.Uid && o.LoggedIn).ToList()) { o.Listed = false; o.Close(); }
                        c.LoggedIn = true;
                        c.Send(ChatIds.UPID_CLIENT_LOGIN, new ByteArray());
                        break;
                    }
                case ChatIds.UPID_CHANGE_INFO:
                    {
                        if (!c.LoggedIn) return;
                        // NChatInfo: int uid, uint64 golds, bool online, UTF roomid, int tableid, AMF3 other
                        b.ReadInt(); c.Golds = b.ReadUInt64(); b.ReadBoolean(); c.RoomId = b.ReadUTF(); c.TableId = b.ReadInt();
                        var other = b.BytesAvailable > 0 ? b.ReadObject() as ASObject : null;
                        if (other != null)
                        {
                            int I(string k, int d) => other.TryGetValue(k, out var v) && v != null ? Convert.ToInt32(v) : d;
                            c.Rid = I("rid", 0); c.Id = I("id", 0); c.Level = I("level", c.Level); c.Vip = I("vip", c.Vip);
                        }
                        if (c.Id == 0) { c.RoomId = ""; c.TableId = 0; c.Rid = 0; }
                        if (!c.Listed)
                        {
                            c.Listed = true;
                            var list = new ByteArray();
                            var listed = clients.Where(o => o.Listed).ToList();
                            list.WriteShort((short)listed.Count);
                            foreach (var o in listed) WriteInfo(list, o, true);
                            c.Send(ChatIds.UPID_ONLINE_LIST, list);
                        }
                        Broadcast(ChatIds.UPID_CHANGE_INFO, Info(c, true), c);
                        break;
                    }
                case ChatIds.UPID_CHAT:
                    {
                        if (!c.Listed && !c.LoggedIn) return;
                        // NChatMsg: byte type, int fromid, UTF fromname, UTF fromnick, int toid, UTF toname, UTF tonick, UTF msg
                        byte mt = b.ReadUnsignedByte(); b.ReadInt(); b.ReadUTF(); string fromnick = b.ReadUTF();
                        int toid = b.ReadInt(); string toname = b.ReadUTF(), tonick = b.ReadUTF(), msg = b.BytesAvailable > 0 ? b.ReadUTF() : "";
                        // A jackpot (204) goes out to everyone as a game broadcast (203), the type the
                        // client shows it under.
                        if (mt == 204) mt = 203;
                        var m = new ByteArray();
                        m.WriteByte(mt); m.WriteInt(c.Uid); m.WriteUTF(c.Username); m.WriteUTF(string.IsNullOrEmpty(fromnick) ? c.Nickname : fromnick);
                        m.WriteInt(toid); m.WriteUTF(toname); m.WriteUTF(tonick); m.WriteUTF(msg);
                        if (mt == 0)
                        {
                            var to = clients.Where(o => o.Listed && (o.Uid == toid || (toid == 0 && o.Username == toname))).ToList();
                            foreach (var o in to) o.Send(ChatIds.UPID_CHAT, m);
                            if (to.Count == 0) c.Send(ChatIds.UPID_CHAT, m, 1);   // result 1: not online
                            else if (!to.Contains(c)) c.Send(ChatIds.UPID_CHAT, m);   // the sender's own copy
                        }
                        else if (mt == 3)
                        {
                            // The table server knows the sender's table, also when it was entered by quick start.
                            var t = TableServer.TableOf(c.Uid);
                            foreach (var o in clients.Where(o => o.Listed && (t != null ? TableServer.TableOf(o.Uid) == t : o.RoomId.Length > 0 && o.RoomId == c.RoomId))) o.Send(ChatIds.UPID_CHAT, m);
                        }
                        else Broadcast(ChatIds.UPID_CHAT, m);
                        break;
                    }
                // UPID_IDL and anything else: no reply.
            }
        }

        /// <summary>An operator's line to everyone online: a notify board, or a system message (200).</summary>
        public void Notify(string msg, bool board)
        {
            var b = new ByteArray();
            if (board) { b.WriteUTF(msg); b.WriteObject(new ASObject()); }
            else { b.WriteByte(200); b.WriteInt(0); b.WriteUTF("system"); b.WriteUTF("System"); b.WriteInt(0); b.WriteUTF(""); b.WriteUTF(""); b.WriteUTF(msg); }
            Broadcast(board ? ChatIds.UPID_CHAT_NOTIFY : ChatIds.UPID_CHAT, b);
        }

        static ByteArray Info(ChatClient c, bool online) { var b = new ByteArray(); WriteInfo(b, c, online); return b; }

        static void WriteInfo(ByteArray b, ChatClient c, bool online)
        {
            b.WriteInt(c.Uid);
            var g = BitConverter.GetBytes(c.Golds); if (!BitConverter.IsLittleEndian) Array.Reverse(g);
            b.WriteBytes(g, 0, 8);
            b.WriteBoolean(online); b.WriteUTF(c.RoomId); b.WriteInt(c.TableId);
            b.WriteObject(new ASObject {
                { "uid", c.Uid }, { "username", c.Username }, { "nickname", c.Nickname }, { "level", c.Level }, { "vip", c.Vip },
                { "rid", c.Rid }, { "id", c.Id }, { "tableid", c.TableId }, { "roomid", c.RoomId } });
        }
    }
}
