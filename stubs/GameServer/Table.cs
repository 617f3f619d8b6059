// Stand-in for the game's table server: the table socket (4-byte little-endian length + UTF-8
// text both ways; server text = 9-digit head + JSON body, or "_pong"), the room list, and one
// round loop per table (Pai Gow areas 1-4 against the banker, Baccarat areas 0-4). Written from
// the client's handlers in src/; not a copy of any real game server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace GameServer
{
    static class H
    {
        public const int Enter = 134230529, UserList = 12313, State = 134230042, GameMsg = 134230043, Boss = 12369,
            RoomInfo = 12370, Place = 12373, Bet = 12374, StandUp = 12375, LastBet = 12376, Result = 134230105,
            BetInfo = 134230106, Smile = 134230107, UseProp = 12381, Friend = 12384, MassProp = 12388, Relife = 12394,
            CanRelife = 134230123, LightType = 134230124, Box = 134230132, Coin = 134230110, LightAward = 134230119, Lottery = 134230131, BePart = 12405, UnPart = 12406, Partners = 12407;
    }

    /// <summary>One room of the Channels list; each room has one table (tableid 1).</summary>
    class Room
    {
        public string RoomId, Name; public int Index, Rid;  // Index 1 = Pai Gow, 2 = Baccarat
        public long Base, BetLeast, MinBossCoin, MinBring, MaxBring; public long[] Chips;
        public int OnlineMax = 100, MaxBanker = 10;
        public Table Table;
        public string LotteryId; public long Jackpot;                 // the room's jackpot, fed by 1% of every round's bets
        public readonly List<JO> Winners = new List<JO>();           // its last winners, newest first (luckylist.php)
        public bool Baccarat => Index == 2;
        public bool NoBanker => RoomId.EndsWith("03", StringComparison.Ordinal);
        public bool Affordable(long golds) => golds >= MinBring && (MaxBring == 0 || golds <= MaxBring);
        public int ChipGlobalIndex(long v) => Array.IndexOf(Routes.AllChips, v);

        static string S(long v) => v.ToString(CultureInfo.InvariantCulture);
        public JO ChannelJson() => new JO {
            { "roomid", RoomId }, { "tablename", Name }, { "tableid", "1" }, { "onlineMaxNum", S(OnlineMax) }, { "maxBanker", S(MaxBanker) },
            { "index", Index }, { "minbosscoin", S(MinBossCoin) }, { "base", S(Base) }, { "betLeast", S(BetLeast) },
            { "minBringChip", S(MinBring) }, { "maxBringChip", S(MaxBring) }, { "chipset", string.Join("|", Chips.Select(S)) },
            { "rid", S(Rid) }, { "roomtype", "1" } };
    }

    static class Rooms
    {
        static readonly long[] Low = { 100, 500, 1000, 5000, 10000 }, Mid = { 1000, 5000, 10000, 50000, 100000 }, High = { 10000, 50000, 100000, 500000, 1000000 };
        public static readonly List<Room> All = new List<Room>
        {
            new Room { RoomId = "111-01", LotteryId = "17", Name = "Pai Gow Novice", Index = 1, Rid = 1, Base = 100, BetLeast = 100, MinBossCoin = 100000, MinBring = 0, Chips = Low },
            new Room { RoomId = "112-02", LotteryId = "18", Name = "Pai Gow Middle", Index = 1, Rid = 2, Base = 1000, BetLeast = 1000, MinBossCoin = 1000000, MinBring = 20000, Chips = Mid },
            new Room { RoomId = "113-03", LotteryId = "19", Name = "Pai Gow Open", Index = 1, Rid = 3, Base = 100, BetLeast = 100, MinBossCoin = 100000, MinBring = 0, Chips = Low, OnlineMax = 1 },
            new Room { RoomId = "114-04", LotteryId = "24", Name = "Pai Gow VIP", Index = 1, Rid = 4, Base = 10000, BetLeast = 10000, MinBossCoin = 10000000, MinBring = 1000000, Chips = High },
            new Room { RoomId = "211-01", LotteryId = "1", Name = "Baccarat Novice", Index = 2, Rid = 1, Base = 100, BetLeast = 100, MinBossCoin = 500000, MinBring = 0, Chips = Low },
            new Room { RoomId = "212-02", LotteryId = "2", Name = "Baccarat Middle", Index = 2, Rid = 2, Base = 1000, BetLeast = 1000, MinBossCoin = 2000000, MinBring = 20000, Chips = Mid },
            new Room { RoomId = "213-03", LotteryId = "3", Name = "Baccarat Open", Index = 2, Rid = 3, Base = 100, BetLeast = 100, MinBossCoin = 500000, MinBring = 0, Chips = Low },
        };
        public static Room Find(string roomid) => All.FirstOrDefault(r => r.RoomId == roomid);
        public static Room QuickPick(long golds) => All.FirstOrDefault(r => !r.Baccarat && r.Affordable(golds));
    }

    /// <summary>A user at a table.</summary>
    class Player
    {
        public User U; public TConn C; public int Pos = -1; public bool Gone;
        public List<int[]> Bets = new List<int[]>();      // {global coin index, area} this round
        public List<int[]> LastBets = new List<int[]>();  // previous round's bets
        public int Streak, LostStreak; public long Stake;
        public long Total => Bets.Sum(b => Routes.AllChips[b[0]]);
        public long On(int area) => Bets.Where(b => b[1] == area).Sum(b => Routes.AllChips[b[0]]);
    }

    /// <summary>One table-socket connection.</summary>
    class TConn
    {
        public TcpClient Tcp; public User U; public Table T; public volatile bool Closed;
        readonly Channel<byte[]> outq = Channel.CreateUnbounded<byte[]>();

        public TConn(TcpClient tcp) { Tcp = tcp; Task.Run(WriteLoop); }

        public void SendText(string text)
        {
            if (Closed) return;
            var b = Encoding.UTF8.GetBytes(text);
            var f = new byte[4 + b.Length];
            BitConverter.GetBytes(b.Length).CopyTo(f, 0);   // little-endian on every supported host
            if (!BitConverter.IsLittleEndian) Array.Reverse(f, 0, 4);
            b.CopyTo(f, 4);
            outq.Writer.TryWrite(f);
        }

        public void Send(int head, object body) => SendText(head.ToString("D9", CultureInfo.InvariantCulture) + Json.Write(body));

        async Task WriteLoop()
        {
            try
            {
                var s = Tcp.GetStream();
                await foreach (var f in outq.Reader.ReadAllAsync()) await s.WriteAsync(f, 0, f.Length);
            }
            catch { }
        }

        public void Close() { if (Closed) return; Closed = true; outq.Writer.TryComplete(); try { Tcp.Client.Shutdown(SocketShutdown.Both); } catch { } try { Tcp.Close(); } catch { } }
        public void CloseSoon() { outq.Writer.TryComplete(); Task.Delay(300).ContinueWith(_ => Close()); }
    }

    class TableServer
    {
        readonly TcpListener listener; volatile bool stopped;
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        public static readonly List<TConn> Conns = new List<TConn>();

        public TableServer(int port)
        {
            lock (Store.Gate) { Conns.Clear(); foreach (var r in Rooms.All) { r.Table?.Stop(); r.Table = new Table(r); r.Jackpot = r.Base * 100; r.Winners.Clear(); } }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            stopped = true; listener.Stop();
            lock (Store.Gate) { foreach (var c in Conns.ToList()) c.Close(); foreach (var r in Rooms.All) r.Table?.Stop(); }
        }

        async Task AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient tcp;
                try { tcp = await listener.AcceptTcpClientAsync(); } catch { if (stopped) return; continue; }
                tcp.NoDelay = true;
                var c = new TConn(tcp);
                lock (Store.Gate) Conns.Add(c);
                new System.Threading.Thread(() => ReadLoop(c)) { IsBackground = true }.Start(); // blocking reads: a thread of its own, not the pool's
            }
        }

        static void ReadLoop(TConn c)
        {
            try
            {
                var s = c.Tcp.GetStream();
                var len = new byte[4];
                while (true)
                {
                    if (!ReadFull(s, len, 4)) break;
                    int n = len[0] | len[1] << 8 | len[2] << 16 | len[3] << 24;
                    if (n < 0 || n > 1 << 20) break;
                    var b = new byte[n];
                    if (!ReadFull(s, b, n)) break;
                    string text = Encoding.UTF8.GetString(b).TrimEnd('\0');
                    try { Command(c, text); } catch (Exception e) { Console.Error.WriteLine("TABLE " + text + ": " + e); }
                }
            }
            catch { }
            lock (Store.Gate)
            {
                Conns.Remove(c);
                c.T?.Disconnected(c);
            }
            c.Close();
        }

        static bool ReadFull(Stream s, byte[] b, int n)
        {
            int got = 0;
            while (got < n) { int r = s.Read(b, got, n - got); if (r <= 0) return false; got += r; }
            return true;
        }

        /// <summary>The table a user's live connection is at (caller holds Gate).</summary>
        public static Table TableOf(int uid) => Conns.FirstOrDefault(c => c.U?.Uid == uid && !c.Closed)?.T;

        /// <summary>Tells each user at a table whose golds differ from before of his new golds (caller holds Gate).</summary>
        public static void CoinUpdates(Dictionary<int, long> before)
        {
            foreach (var u in Store.ByUid.Values)
                if (before.TryGetValue(u.Uid, out long g) && g != u.Golds)
                    foreach (var c in Conns.Where(c => c.U == u && c.T != null))
                        c.Send(H.Coin, new JO { { "nDeltGold", u.Golds - g }, { "nGold", u.Golds.ToString(CultureInfo.InvariantCulture) } });
        }

        /// <summary>Closes a user's table socket (caller holds Gate).</summary>
        public static bool Drop(string username)
        {
            var mine = Conns.Where(c => c.U?.Username == username && !c.Closed).ToList();
            foreach (var c in mine) c.Close();
            return mine.Count > 0;
        }

        static void Command(TConn c, string text)
        {
            if (text.Length < 6) return;
            string cmd = text.Substring(2, 4), arg = text.Substring(6);
            if (cmd == "PING") { c.SendText("_pong"); return; }
            lock (Store.Gate)
            {
                if (cmd == "CONN") { Conn(c, arg); return; }
                c.T?.Command(c, cmd, arg);
            }
        }

        /// <summary>01CONN pkey|roomid|rid|tableid|gametype; an empty roomid is a quick join.</summary>
        static void Conn(TConn c, string arg)
        {
            var p = arg.Split('|');
            string pkey = p[0], roomid = p.Length > 1 ? p[1] : "";
            JO Fail(int r) => new JO { { "result", r }, { "roomid", roomid }, { "rid", 0 } };
            if (!Store.ByPkey.TryGetValue(pkey, out var u)) { c.Send(H.Enter, Fail(5)); return; }
            Room room = roomid.Length == 0 ? Rooms.QuickPick(u.Golds) : Rooms.Find(roomid);
            if (room == null) { c.Send(H.Enter, Fail(roomid.Length == 0 ? 4 : 3)); return; }
            if (!room.Affordable(u.Golds)) { c.Send(H.Enter, Fail(4)); return; }
            // Another live connection of this user: it is told "logged in elsewhere" (8) and closed.
            foreach (var o in Conns.ToList())
                if (o != c && o.U == u && !o.Closed)
                {
                    o.Send(H.Enter, Fail(8));
                    var ot = o.T; o.T = null; o.U = null;
                    ot?.Disconnected(o);
                    o.CloseSoon();
                }
            if (c.T != null && c.T != room.Table) c.T.Disconnected(c);
            // A full room is busy (2): the client offers to try again.
            if (!room.Table.Has(u) && room.Table.Count >= room.OnlineMax) { c.Send(H.Enter, Fail(2)); return; }
            c.U = u; c.T = room.Table;
            room.Table.Join(c, u);
        }
    }

    class Table
    {
        readonly Room room;
        readonly List<Player> players = new List<Player>();
        readonly List<Player> queue = new List<Player>();   // banker applicants
        Player banker;                                      // null = system banker
        bool bankerLeaving, bankerLeaveAnnounced;
        int bankerRounds; long bankerWin;
        int state; DateTime phaseStart; double phaseTotal;
        Random rnd;
        // Pai Gow
        List<string> deck = new List<string>();
        string[][] cards; int[] points; int[] doubled;
        readonly List<int>[] hist = { new List<int>(), new List<int>(), new List<int>(), new List<int>() };
        readonly int[] wins = new int[4], loses = new int[4];
        // Baccarat
        List<string> shoe = new List<string>(); int shoeSize; bool newShoe;
        readonly List<int> road = new List<int>(); int roundsInShoe; int[] bPoints; int curSign = -1;

        static string S(long v) => v.ToString(CultureInfo.InvariantCulture);
        GameServerSettings Cfg => GameServerHost.Settings;
        int Areas => room.Baccarat ? 5 : 4;
        int FirstArea => room.Baccarat ? 0 : 1;

        public Table(Room r)
        {
            room = r;
            int seed = GameServerHost.Settings.Seed;
            rnd = seed == 0 ? new Random() : new Random(seed + r.Rid * 31 + r.Index * 7);
            Task.Run(Loop);
        }

        volatile bool stopped;
        public void Stop() => stopped = true;
        public int Count => players.Count;
        public bool Has(User u) => players.Any(p => p.U == u);

        // ---------- joining and leaving ----------

        JO Record(Player p) => new JO {
            { "uid", p.U.Uid }, { "username", p.U.Username }, { "nickname", p.U.Nickname }, { "nCoins", S(p.U.Golds) }, { "nPos", p.Pos },
            { "nVip", p.U.Vip }, { "nLevel", p.U.Level }, { "nExps", p.U.Exps }, { "nCharms", p.U.Charms }, { "nSex", p.U.Sex },
            { "nWinInfo", p.Streak }, { "nLampType", p.Streak > 0 ? 1 : 0 } };

        JO PlayerList() => new JO { { "num", players.Count }, { "list", players.Select(p => (object)Record(p)).ToList() } };

        public void Join(TConn c, User u)
        {
            var p = players.FirstOrDefault(x => x.U == u);
            bool isNew = p == null;
            if (isNew) { p = new Player { U = u }; players.Add(p); }
            p.C = c; p.Gone = false;
            c.Send(H.Enter, new JO { { "result", 0 }, { "roomid", room.RoomId }, { "rid", room.Rid }, { "wingolds", u.WinGolds }, { "winbase", u.WinBase } });
            c.Send(H.RoomInfo, RoomInfo());
            c.Send(H.UserList, PlayerList());
            if (isNew) All(H.GameMsg, Merge(new JO { { "type", 0 } }, Record(p)), p);
            if (state >= 1 && state <= 5) c.Send(H.State, StateJson(true));
        }

        static JO Merge(JO a, JO b) { a.AddRange(b); return a; }

        JO RoomInfo()
        {
            var jo = new JO { { "nTableId", 1 }, { "part", S(PartMin) }, { "ratio", 15 } };   // the shared bank: least share, size in tenths of minbosscoin
            if (room.Baccarat)
            {
                var signs = new List<object>(road.Select(x => (object)x));
                if (state == 4 && curSign >= 0) signs.Add(curSign);   // the client skips the last sign while dealing
                jo.Add("nRounds", roundsInShoe); jo.Add("betinfo", signs);
            }
            else
            {
                jo.Add("betinfo", Enumerable.Range(0, 4).Select(a => (object)new JO {
                    { "info", Enumerable.Range(0, 6).Select(i => (object)(hist[a].Count > 6 ? hist[a][hist[a].Count - 6 + i] : i < hist[a].Count ? hist[a][i] : -1)).ToList() },
                    { "win", wins[a] }, { "lose", loses[a] } }).ToList());
                jo.Add("nRounds", bankerRounds);
            }
            jo.Add("nBosschips", S(bankerWin));
            jo.Add("ApplyBossList", queue.Count == 0 ? (object)"" : queue.Select(q => (object)new JO { { "username", q.U.Username }, { "nCoins", S(q.U.Golds) }, { "nickname", q.U.Nickname }, { "nLevel", q.U.Level } }).ToList());
            // The room's jackpot id, which each table's winners list sends to luckylist.php.
            jo.Add("lotteryid", room.LotteryId);
            return jo;
        }

        public void Disconnected(TConn c)
        {
            var p = players.FirstOrDefault(x => x.C == c);
            if (p == null) return;
            p.C = null; p.Gone = true;
            if (p.Bets.Count == 0 && p != banker) Remove(p);
        }

        void Remove(Player p)
        {
            if (queue.Remove(p)) All(H.Boss, new JO { { "result", 2 }, { "username", p.U.Username }, { "nCoins", S(p.U.Golds) }, { "nickname", p.U.Nickname }, { "nLevel", p.U.Level } });
            players.Remove(p);
            All(H.GameMsg, new JO { { "type", 2 }, { "username", p.U.Username }, { "nPos", p.Pos } });
        }

        void Send(Player p, int head, object body) => p.C?.Send(head, body);
        void All(int head, object body, Player except = null) { foreach (var p in players) if (p != except) p.C?.Send(head, body); }

        // ---------- the round loop ----------

        async Task Loop()
        {
            while (!stopped)
            {
                bool any; lock (Store.Gate) any = players.Count > 0;
                if (!any) { await Task.Delay(100); continue; }
                try { if (room.Baccarat) await RoundBaccarat(); else await RoundPaiGow(); }
                catch (Exception e) { Console.Error.WriteLine("TABLE " + room.RoomId + ": " + e); await Task.Delay(1000); }
            }
        }

        static Task Wait(double s) => Task.Delay(TimeSpan.FromSeconds(Math.Max(0.01, s)));

        void Phase(int st, double total) { state = st; phaseStart = DateTime.UtcNow; phaseTotal = total; }
        int Cost => (int)Math.Min(phaseTotal, (DateTime.UtcNow - phaseStart).TotalSeconds);
        bool Betting => state == 2 && (DateTime.UtcNow - phaseStart).TotalSeconds < phaseTotal + 0.5;

        List<object> BottomPour() => Enumerable.Range(FirstArea, Areas).Select(a =>
        {
            var counts = new int[Routes.AllChips.Length];
            foreach (var p in players) foreach (var b in p.Bets) if (b[1] == a) counts[b[0]]++;
            return (object)counts;
        }).ToList();

        JO StateJson(bool forJoiner)
        {
            var jo = new JO { { "roomState", state } };
            switch (state)
            {
                case 1:
                    if (room.Baccarat) jo.Add("totalTime", newShoe ? 1 : 0); else jo.Add("cardnum", deck.Count);
                    break;
                case 2:
                    jo.Add("totalTime", Cfg.BetSeconds); jo.Add("costTime", forJoiner ? Cost : 0);
                    if (room.Baccarat) { jo.Add("cardnum", shoe.Count); jo.Add("lottery", S(room.Jackpot)); }
                    break;
                case 4:
                    jo.Add("cardArr", cards);
                    if (room.Baccarat) jo.Add("pointArr", bPoints);
                    break;
                case 5:
                    jo.Add("cardArr", cards); jo.Add("pointArr", points); jo.Add("beDoubledArr", doubled);
                    break;
            }
            if (state != 1) jo.Add("bottomPourArr", BottomPour());
            return jo;
        }

        void Broadcast() { All(H.State, StateJson(false)); }

        async Task RoundPaiGow()
        {
            lock (Store.Gate)
            {
                StartOfRound();
                if (deck.Count < 10) { deck = NewCards(1); }
                Phase(1, Cfg.ShuffleSeconds); Broadcast();
            }
            await Wait(Cfg.ShuffleSeconds);
            lock (Store.Gate) { Phase(2, Cfg.BetSeconds); Broadcast(); }
            await Wait(Cfg.BetSeconds);
            lock (Store.Gate) { Phase(3, Cfg.BetDoneSeconds); Broadcast(); }
            await Wait(Cfg.BetDoneSeconds);
            lock (Store.Gate)
            {
                cards = new string[5][];
                for (int i = 0; i < 5; i++) cards[i] = new[] { Draw(deck), Draw(deck) };
                points = cards.Select(PaiGowPoint).ToArray();
                Phase(4, Cfg.DealSeconds); Broadcast();
            }
            await Wait(Cfg.DealSeconds);
            lock (Store.Gate)
            {
                int bm = Mult(points[0]);
                doubled = new int[5];
                for (int a = 1; a <= 4; a++) doubled[a - 1] = points[a] > points[0] ? Mult(points[a]) : bm;
                doubled[4] = bm;
                Phase(5, Cfg.CompareSeconds); Broadcast();
                SettlePaiGow();
            }
            await Wait(Cfg.CompareSeconds);
            lock (Store.Gate) EndOfRound();
            await Wait(Cfg.BetweenRoundsSeconds);
        }

        async Task RoundBaccarat()
        {
            lock (Store.Gate)
            {
                StartOfRound();
                newShoe = false;
                if (shoe.Count < Math.Max(6, shoeSize / 8))
                {
                    shoe = NewCards(Math.Max(1, Cfg.BaccaratDecks)); shoeSize = shoe.Count;
                    newShoe = true; road.Clear(); roundsInShoe = 0;
                }
                curSign = -1;
                Phase(1, Cfg.ShuffleSeconds); Broadcast();
            }
            await Wait(Cfg.ShuffleSeconds);
            lock (Store.Gate) { Phase(2, Cfg.BetSeconds); Broadcast(); }
            await Wait(Cfg.BetSeconds);
            lock (Store.Gate) { Phase(3, Cfg.BetDoneSeconds); Broadcast(); }
            await Wait(Cfg.BetDoneSeconds);
            lock (Store.Gate)
            {
                DealBaccarat();
                Phase(4, Cfg.BaccaratResultSeconds); Broadcast();
                SettleBaccarat();
            }
            await Wait(Cfg.BaccaratResultSeconds);
            lock (Store.Gate) { road.Add(curSign); EndOfRound(); }
            await Wait(Cfg.BetweenRoundsSeconds);
        }

        List<string> NewCards(int decks)
        {
            var l = new List<string>();
            string[] ranks = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
            for (int d = 0; d < decks; d++) foreach (var s in "abcd") foreach (var r in ranks) l.Add(s + r);
            for (int i = l.Count - 1; i > 0; i--) { int j = rnd.Next(i + 1); (l[i], l[j]) = (l[j], l[i]); }
            return l;
        }

        static string Draw(List<string> from) { var c = from[from.Count - 1]; from.RemoveAt(from.Count - 1); return c; }
        static string Rank(string id) => id.Substring(1);
        static int Value(string id) { var r = Rank(id); return r == "10" || r == "J" || r == "Q" || r == "K" ? 0 : int.Parse(r, CultureInfo.InvariantCulture); }

        /// <summary>Pai Gow two-card point: a pair is 10 + rank order (2..14, ace high), otherwise the sum mod 10.</summary>
        static int PaiGowPoint(string[] c)
        {
            if (Rank(c[0]) == Rank(c[1]))
            {
                string r = Rank(c[0]);
                int order = r == "1" ? 14 : r == "J" ? 11 : r == "Q" ? 12 : r == "K" ? 13 : int.Parse(r, CultureInfo.InvariantCulture);
                return 10 + order;
            }
            return (Value(c[0]) + Value(c[1])) % 10;
        }

        /// <summary>The multiplier the client shows (GamePokersManager.getXDouble).</summary>
        static int Mult(int point) => point < 7 ? 1 : point == 7 ? 2 : point == 8 ? 3 : point == 9 ? 4 : 5;

        void StartOfRound()
        {
            foreach (var p in players) p.Bets.Clear();
            // Banker rotation: leave on request, after maxBanker rounds, or when short of minbosscoin.
            if (room.NoBanker) { banker = null; return; }
            if (banker != null && (bankerLeaving || banker.Gone || bankerRounds >= room.MaxBanker || banker.U.Golds < room.MinBossCoin))
            {
                if (!bankerLeaveAnnounced) All(H.StandUp, new JO { { "nState", 1 }, { "nPos", 0 } });
                var old = banker; banker = null; old.Pos = -1;
                NewTerm();
                if (!NextBanker()) All(H.GameMsg, new JO { { "type", 1 }, { "btype", 1 }, { "username", "" }, { "nCoins", "0" }, { "nPos", 0 }, { "nVip", 0 }, { "nickname", "" }, { "nLevel", 0 } });
                if (old.Gone) Remove(old);
            }
            else if (banker == null)
            {
                if (bankerRounds >= room.MaxBanker) NewTerm();
                NextBanker();
            }
        }

        bool NextBanker()
        {
            while (queue.Count > 0)
            {
                var n = queue[0]; queue.RemoveAt(0);
                if (n.Gone || n.U.Golds < room.MinBossCoin)
                {
                    All(H.Boss, new JO { { "result", 2 }, { "username", n.U.Username }, { "nCoins", S(n.U.Golds) }, { "nickname", n.U.Nickname }, { "nLevel", n.U.Level } });
                    continue;
                }
                NewTerm();
                banker = n; n.Pos = 0; bankerLeaving = false; bankerLeaveAnnounced = false; n.U.UpBosses++;
                All(H.GameMsg, new JO { { "type", 1 }, { "btype", 1 }, { "username", n.U.Username }, { "nCoins", S(n.U.Golds) }, { "nPos", 0 },
                    { "nVip", n.U.Vip }, { "nickname", n.U.Nickname }, { "nLevel", n.U.Level } });
                return true;
            }
            return false;
        }

        void NewTerm()
        {
            bankerRounds = 0; bankerWin = 0;
            for (int a = 0; a < 4; a++) { hist[a].Clear(); wins[a] = 0; loses[a] = 0; }
        }

        void SettlePaiGow()
        {
            var seatGolds = new long[14][]; var seatTimes = new int[14][];
            for (int i = 0; i < 14; i++) { seatGolds[i] = new long[4]; seatTimes[i] = new int[4]; }
            var bankerDelta = new long[4];
            var deltas = new Dictionary<Player, long[]>();
            foreach (var p in players)
            {
                if (p == banker || p.Bets.Count == 0) continue;
                var d = new long[4];
                for (int a = 1; a <= 4; a++)
                {
                    long bet = p.On(a); if (bet == 0) continue;
                    bool win = points[a] > points[0];
                    d[a - 1] = win ? bet * Mult(points[a]) : -bet * Mult(points[0]);
                    bankerDelta[a - 1] -= d[a - 1];
                    if (p.Pos > 0) { seatGolds[p.Pos][a - 1] = d[a - 1]; seatTimes[p.Pos][a - 1] = doubled[a - 1]; }
                }
                deltas[p] = d;
            }
            seatGolds[0] = bankerDelta;
            for (int a = 0; a < 4; a++) seatTimes[0][a] = doubled[4];
            for (int a = 0; a < 4; a++)
            {
                bool w = points[a + 1] > points[0];
                hist[a].Add(w ? 1 : 0); if (w) wins[a]++; else loses[a]++;
            }
            bankerRounds++; bankerWin += bankerDelta.Sum();
            if (banker != null) { banker.U.AddGolds(bankerDelta.Sum()); banker.U.Bosses++; }
            // The jackpot: an area whose hand reaches PaiGowJackpotPoint (a pair) pays its bettors.
            PayJackpot(players.Where(p => p != banker && Enumerable.Range(1, 4).Any(a => points[a] >= Cfg.PaiGowJackpotPoint && p.On(a) > 0)).ToList());
            var groupInfo = new JO { { "betinfo", Enumerable.Range(1, 4).Select(a => (object)(points[a] > points[0] ? 1 : 0)).ToList() }, { "nRounds", bankerRounds } };
            foreach (var p in players)
            {
                deltas.TryGetValue(p, out var d);
                long net = d?.Sum() ?? 0;
                if (d != null) { p.U.AddGolds(net); Played(p, net); }
                Send(p, H.Result, new JO { { "mine", (d ?? new long[4]).Select(x => (object)x).ToList() }, { "nPosGolds", seatGolds }, { "nPosTimes", seatTimes }, { "ndeltexp", d != null ? 1 : 0 } });
                Send(p, H.BetInfo, groupInfo);
            }
            RememberBets();
        }

        void DealBaccarat()
        {
            string p1 = Draw(shoe), b1 = Draw(shoe), p2 = Draw(shoe), b2 = Draw(shoe);
            var pc = new List<string> { p1, p2 }; var bc = new List<string> { b1, b2 };
            int p = (Value(p1) + Value(p2)) % 10, b = (Value(b1) + Value(b2)) % 10, p0 = p, b0 = b;
            if (p < 8 && b < 8)
            {
                int third = -1;
                if (p <= 5) { var c = Draw(shoe); pc.Add(c); third = Value(c); p = (p + third) % 10; }
                bool bankerDraws = third < 0 ? b <= 5
                    : b <= 2 || (b == 3 && third != 8) || (b == 4 && third >= 2 && third <= 7) || (b == 5 && third >= 4 && third <= 7) || (b == 6 && (third == 6 || third == 7));
                if (bankerDraws) { var c = Draw(shoe); bc.Add(c); b = (b + Value(c)) % 10; }
            }
            cards = new[] { pc.ToArray(), bc.ToArray() };
            bPoints = new[] { p0, p, b0, b };
        }

        void SettleBaccarat()
        {
            int pf = bPoints[1], bf = bPoints[3];
            bool tie = pf == bf, pw = pf > bf, bw = bf > pf;
            // Pairs as the client shows them: the first two cards share their second character.
            bool pp = cards[0][0].Substring(1, 1) == cards[0][1].Substring(1, 1);
            bool bp = cards[1][0].Substring(1, 1) == cards[1][1].Substring(1, 1);
            curSign = (tie ? 2 : bw ? 1 : 0) + (pp && bp ? 23 : pp ? 10 : bp ? 13 : 0);
            roundsInShoe++;
            var seatGolds = new string[14][];
            for (int i = 0; i < 14; i++) seatGolds[i] = Enumerable.Repeat("0", 5).ToArray();
            var bankerDelta = new long[5];
            var deltas = new Dictionary<Player, long[]>();
            foreach (var pl in players)
            {
                if (pl == banker || pl.Bets.Count == 0) continue;
                var d = new long[5];
                for (int a = 0; a < 5; a++)
                {
                    long bet = pl.On(a); if (bet == 0) continue;
                    switch (a)
                    {
                        case 0: d[a] = tie ? 0 : pw ? bet : -bet; break;
                        case 1: d[a] = pp ? bet * 11 : -bet; break;
                        case 2: d[a] = bp ? bet * 11 : -bet; break;
                        case 3: d[a] = tie ? 0 : bw ? bet * 95 / 100 : -bet; break;
                        case 4: d[a] = tie ? bet * 8 : -bet; break;
                    }
                    bankerDelta[a] -= d[a];
                    if (pl.Pos > 0) seatGolds[pl.Pos][a] = S(d[a]);
                }
                deltas[pl] = d;
            }
            seatGolds[0] = bankerDelta.Select(S).ToArray();
            bankerRounds++; bankerWin += bankerDelta.Sum();
            if (banker != null) { banker.U.AddGolds(bankerDelta.Sum()); banker.U.Bosses++; }
            // The jackpot: the winning side's first two cards at BaccaratJackpotPoint (a natural nine) pay its bettors.
            int side = pw ? 0 : bw ? 3 : -1;
            if (side >= 0 && bPoints[side == 0 ? 0 : 2] >= Cfg.BaccaratJackpotPoint) PayJackpot(players.Where(p => p != banker && p.On(side) > 0).ToList());
            var lights = new List<object>();
            foreach (var pl in players)
            {
                deltas.TryGetValue(pl, out var d);
                long net = d?.Sum() ?? 0;
                if (d != null)
                {
                    pl.U.AddGolds(net); Played(pl, net);
                    if (net > 0)
                    {
                        pl.Streak++; lights.Add(new JO { { "username", pl.U.Username }, { "ltimes", pl.Streak }, { "ltype", 1 } });
                        // Every LightAwardStreak wins in a row, the lamp's award: a tenth of the jackpot.
                        if (pl.Streak % Math.Max(1, Cfg.LightAwardStreak) == 0)
                            All(H.LightAward, new JO { { "username", pl.U.Username }, { "awardgolds", S(Win(pl, room.Jackpot / 10)) } });
                    }
                    else if (net < 0)
                    {
                        if (pl.Streak >= 3) { pl.LostStreak = pl.Streak; Send(pl, H.CanRelife, new JO { { "golds", RelifeCost(pl) } }); }
                        pl.Streak = 0;
                    }
                }
                Send(pl, H.Result, new JO { { "mine", (d ?? new long[5]).Select(x => (object)x).ToList() }, { "nPosGolds", seatGolds } });
                Send(pl, H.BetInfo, new JO { { "nRounds", roundsInShoe } });
            }
            if (lights.Count > 0) All(H.LightType, new JO { { "wInfo", lights } });
            RememberBets();
        }

        /// <summary>When a winner was paid: Pai Gow's list (StarList) reads seconds since 1970, Baccarat's (BaccaratJackpotCellIphone) a date.</summary>
        string LotteryTime() => room.Baccarat ? DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : S(Store.Now());

        /// <summary>Pays a winner from the jackpot and lists him (luckylist.php); returns the golds.</summary>
        long Win(Player p, long golds)
        {
            room.Jackpot -= golds; p.U.AddGolds(golds);
            room.Winners.Insert(0, new JO { { "uid", p.U.Uid }, { "username", p.U.Username }, { "nickname", p.U.Nickname }, { "changes", S(golds) }, { "ltime", LotteryTime() } });
            if (room.Winners.Count > 20) room.Winners.RemoveAt(20);
            return golds;
        }

        /// <summary>The round's bets feed the jackpot (1%); its lucky bettors share half of it (the lottery message).</summary>
        void PayJackpot(List<Player> lucky)
        {
            room.Jackpot += players.Sum(p => p.Total) / 100;
            if (lucky.Count == 0) return;
            long share = room.Jackpot / 2 / lucky.Count;
            All(H.Lottery, lucky.Select(p => (object)new JO { { "un", p.U.Username }, { "lottery", S(Win(p, share)) } }).ToList());
        }

        long RelifeCost(Player p) => room.BetLeast * 10 * Math.Max(1, p.LostStreak);

        void Played(Player p, long net)
        {
            var u = p.U;
            u.Rounds++; u.TaskRounds++; u.Wagered += p.Total; if (net > 0) { u.Wins++; u.TaskWins++; }
            int before = u.Level; u.Exps++; u.Level = Store.LevelFor(u.Exps);
            if (u.Level != before) All(H.GameMsg, new JO { { "type", 3 }, { "username", u.Username }, { "nLevel", u.Level } });
            if (net > 0)
            {
                u.WinGolds += net;
                if (u.WinGolds >= u.WinBase)
                {
                    long bonus = Math.Max(1, u.WinBase / 10);
                    u.AddGolds(bonus); u.WinGolds = 0;
                    Send(p, H.Box, new JO { { "un", u.Username }, { "bonus", bonus } });
                }
            }
        }

        void RememberBets()
        {
            foreach (var p in players) if (p.Bets.Count > 0) p.LastBets = p.Bets.ToList();
        }

        void EndOfRound()
        {
            foreach (var p in players.Where(x => x.Gone && x != banker).ToList())
            {
                p.Bets.Clear();
                Remove(p);
            }
            All(H.UserList, PlayerList());
            state = 6;
        }

        // ---------- commands ----------

        public void Command(TConn c, string cmd, string arg)
        {
            var p = players.FirstOrDefault(x => x.C == c);
            if (p == null) return;
            switch (cmd)
            {
                case "SITD": Sit(p, arg); break;
                case "SDUP": StandUp(p); break;
                case "POPC": Bet(p, arg); break;
                case "LPOP": LastBet(p, arg); break;
                case "APBS": Apply(p); break;
                case "UNBS": Unapply(p); break;
                case "PART": Part(p, arg); break;
                case "UNPT": Unpart(p); break;
                case "PTER": Send(p, H.Partners, Partners()); break;
                case "SMIL": Smile(p, arg); break;
                case "RELF": Relife(p); break;
                case "HIHA": if (p.U.State == 9) Send(p, H.GameMsg, new JO { { "type", 4 }, { "info", string.Join(",", wins.Select(w => S(w))) + "," + S(bankerRounds) } }); break;
                case "PROP": Prop(p, arg); break;
                case "MPRO": MassProp(p, arg); break;
                case "FRID": Befriend(p, arg); break;
                case "DELF": { var o = Store.FindByName(arg); if (o != null) { o.Friends.Remove(p.U.Uid); p.U.Friends.Remove(o.Uid); } break; }
            }
        }

        void Sit(Player p, string arg)
        {
            if (!int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int pos) || pos < 1 || pos > 13) { Send(p, H.Place, new JO { { "result", 3 }, { "username", p.U.Username }, { "nPos", pos } }); return; }
            if (p == banker) { Send(p, H.Place, new JO { { "result", 2 }, { "username", p.U.Username }, { "nPos", pos } }); return; }
            if (p.Pos == pos) { Send(p, H.Place, new JO { { "result", 2 }, { "username", p.U.Username }, { "nPos", pos } }); return; }
            if (players.Any(x => x.Pos == pos)) { Send(p, H.Place, new JO { { "result", 3 }, { "username", p.U.Username }, { "nPos", pos } }); return; }
            if (p.U.Golds < room.BetLeast) { Send(p, H.Place, new JO { { "result", 1 }, { "username", p.U.Username }, { "nPos", pos } }); return; }
            p.Pos = pos;
            All(H.Place, new JO { { "result", 0 }, { "username", p.U.Username }, { "nPos", pos } });
        }

        void StandUp(Player p)
        {
            if (p == banker)
            {
                if (!bankerLeaving) { bankerLeaving = true; bankerLeaveAnnounced = true; All(H.StandUp, new JO { { "nState", 1 }, { "nPos", 0 } }); }
                return;
            }
            if (p.Pos <= 0) return;
            int pos = p.Pos; p.Pos = -1;
            All(H.StandUp, new JO { { "nState", 0 }, { "nPos", pos } });
        }

        void Bet(Player p, string arg)
        {
            if (arg.Length < 3) return;
            int idx = int.Parse(arg.Substring(0, 2), CultureInfo.InvariantCulture), area = int.Parse(arg.Substring(2), CultureInfo.InvariantCulture);
            int code = CheckBet(p, new List<int[]> { new[] { idx, area } });
            var jo = new JO { { "nresult", code }, { "nBet", idx }, { "nGate", area }, { "username", p.U.Username } };
            if (code != 0) { Send(p, H.Bet, jo); return; }
            p.Bets.Add(new[] { idx, area });
            All(H.Bet, jo);
        }

        /// <summary>0 ok; 1 chip problem; 2 too few chips; 3 not now / banker / player+banker; 4 above the banker's cover.</summary>
        int CheckBet(Player p, List<int[]> add)
        {
            if (!Betting || p == banker) return 3;
            long sum = 0;
            foreach (var b in add)
            {
                if (b[0] < 0 || b[0] >= Routes.AllChips.Length || !room.Chips.Contains(Routes.AllChips[b[0]])) return 1;
                if (b[1] < FirstArea || b[1] >= FirstArea + Areas) return 1;
                sum += Routes.AllChips[b[0]];
            }
            long mine = p.Total + sum, table = players.Sum(x => x.Total) + sum;
            if (room.Baccarat)
            {
                bool player = p.On(0) > 0 || add.Any(b => b[1] == 0), bank = p.On(3) > 0 || add.Any(b => b[1] == 3);
                if (player && bank) return 3;
                if (mine > p.U.Golds) return 2;
                if (banker != null && table > banker.U.Golds) return 4;
            }
            else
            {
                if (mine > p.U.Golds / 5) return 2;
                long max = banker != null ? banker.U.Golds / 5 : room.MinBossCoin * 3 / 5;
                if (table > max) return 4;
            }
            return 0;
        }

        void LastBet(Player p, string arg)
        {
            int sign = arg == "2" ? 2 : 1;
            if (!Betting) return;
            var fail = new JO { { "nSign", sign }, { "username", p.U.Username }, { "nTotal", "0" }, { "list", new List<object>() } };
            if (p.LastBets.Count == 0) { Send(p, H.LastBet, Merge(new JO { { "nresult", 1 } }, fail)); return; }
            var add = new List<int[]>();
            for (int k = 0; k < sign; k++) add.AddRange(p.LastBets.Select(b => new[] { b[0], b[1] }));
            int code = CheckBet(p, add);
            if (code != 0) { Send(p, H.LastBet, Merge(new JO { { "nresult", code == 4 ? 3 : code == 2 ? 2 : 1 } }, fail)); return; }
            p.Bets.AddRange(add);
            var list = add.GroupBy(b => (b[0], b[1])).Select(g => (object)new JO {
                { "ChipSets", g.Count() }, { "bChip", Array.IndexOf(room.Chips, Routes.AllChips[g.Key.Item1]) }, { "bGate", g.Key.Item2 } }).ToList();
            All(H.LastBet, new JO { { "nresult", 0 }, { "nSign", sign }, { "username", p.U.Username }, { "nTotal", S(add.Sum(b => Routes.AllChips[b[0]])) }, { "list", list } });
        }

        JO BossJo(int result, Player p) => new JO { { "result", result }, { "username", p.U.Username }, { "nCoins", S(p.U.Golds) }, { "nickname", p.U.Nickname }, { "nLevel", p.U.Level } };

        void Apply(Player p)
        {
            if (room.NoBanker || p == banker || queue.Contains(p) || p.U.Golds < room.MinBossCoin) { Send(p, H.Boss, BossJo(1, p)); return; }
            queue.Add(p);
            All(H.Boss, BossJo(0, p));
        }

        void Unapply(Player p)
        {
            if (queue.Remove(p)) { All(H.Boss, BossJo(2, p)); return; }
            if (p == banker) StandUp(p);
        }

        long PartTotal => (long)(room.MinBossCoin * 1.5);
        long PartMin => room.MinBossCoin / 10;

        JO Partners() => new JO { { "nresult", 0 }, { "num", players.Count(x => x.Stake > 0) },
            { "list", players.Where(x => x.Stake > 0).Select(x => (object)new JO { { "uid", x.U.Uid }, { "golds", x.Stake } }).ToList() } };

        void Part(Player p, string arg)
        {
            long.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out long golds);
            long staked = players.Sum(x => x.Stake);
            if (room.NoBanker) { Send(p, H.BePart, new JO { { "nresult", 4 } }); return; }
            if (golds < PartMin || golds > p.U.Golds || staked >= PartTotal) { Send(p, H.BePart, new JO { { "nresult", 1 } }); return; }
            p.Stake += golds;
            All(H.BePart, new JO { { "nresult", 0 }, { "uid", p.U.Uid }, { "golds", golds }, { "left", Math.Max(0, PartTotal - staked - golds) },
                { "nn", Uri.EscapeDataString(p.U.Nickname) }, { "total", staked + golds } });
        }

        void Unpart(Player p)
        {
            if (p.Stake <= 0) { Send(p, H.UnPart, new JO { { "nresult", 1 } }); return; }
            p.Stake = 0;
            All(H.UnPart, new JO { { "nresult", 0 }, { "uid", p.U.Uid } });
        }

        void Smile(Player p, string arg)
        {
            if (arg.Length < 3 || p.Pos < 0) return;
            int id = int.Parse(arg.Substring(0, 2), CultureInfo.InvariantCulture), type = int.Parse(arg.Substring(2), CultureInfo.InvariantCulture);
            long now = Store.Now();
            bool owned = type == 0 || p.U.Smiles.Any(s => s[0] == type && s[1] > now);
            var jo = new JO { { "nState", owned ? 0 : 1 }, { "username", p.U.Username }, { "nSeat", p.Pos }, { "nSmillieType", type }, { "nSmillieID", id } };
            if (owned) All(H.Smile, jo); else Send(p, H.Smile, jo);
        }

        void Relife(Player p)
        {
            long cost = RelifeCost(p);
            if (!room.Baccarat || p.LostStreak <= 0 || p.U.Golds < cost) return;
            p.U.AddGolds(-cost); p.Streak = p.LostStreak; p.LostStreak = 0;
            All(H.Relife, new JO { { "username", p.U.Username }, { "ltimes", p.Streak }, { "ltype", 1 } });
        }

        void Prop(Player p, string arg)
        {
            var parts = arg.Split('|');
            if (parts.Length < 2 || !int.TryParse(parts[0], out int pid)) return;
            var to = players.FirstOrDefault(x => x.U.Username == parts[1]);
            if (to == null || to.Pos < 0 || !PayProp(p, pid, 1, out int charms)) return;
            to.U.Charms += charms;
            All(H.UseProp, new JO { { "fromname", p.U.Username }, { "toname", to.U.Username }, { "nPid", pid }, { "nBonusChips", 0 }, { "nBonusCharms", charms } });
        }

        void MassProp(Player p, string arg)
        {
            if (!int.TryParse(arg, out int pid) || p.Pos < 0) return;
            var to = players.Where(x => x != p && x.Pos >= 0).ToList();
            if (to.Count == 0 || !PayProp(p, pid, to.Count, out int charms)) return;
            foreach (var x in to) x.U.Charms += charms;
            All(H.MassProp, new JO { { "fromname", p.U.Username }, { "toname", to.Select(x => (object)x.U.Username).ToList() }, { "nPid", pid }, { "nBonusChips", 0 }, { "nBonusCharms", charms } });
        }

        /// <summary>The item's price (the config's props) for n players, from his chips or stones; false for an unknown item or one he can't pay for.</summary>
        static bool PayProp(Player p, int pid, int n, out int charms)
        {
            var t = Routes.TableProps.FirstOrDefault(x => x.Pid == pid);
            charms = t.Charms;
            long cost = t.Price * n;
            if (t.Pid == 0 || cost > (t.Payway == 0 ? p.U.Golds : p.U.Stones)) return false;
            if (t.Payway == 0) p.U.AddGolds(-cost); else p.U.Stones -= (int)cost;
            return true;
        }

        void Befriend(Player p, string toName)
        {
            var me = p.U; var o = Store.FindByName(toName);
            JO F(int rel, string fuser, string user, string fnick) => new JO { { "fusername", fuser }, { "username", user }, { "nrel", rel }, { "fnickname", Uri.EscapeDataString(fnick ?? "") }, { "ntype", 0 } };
            if (o == null) { Send(p, H.Friend, F(-2, toName, me.Username, "")); return; }
            if (o == me) { Send(p, H.Friend, F(-1, toName, me.Username, "")); return; }
            if (me.Friends.Contains(o.Uid)) { Send(p, H.Friend, F(-3, toName, me.Username, o.Nickname)); return; }
            if (me.Friends.Count >= 200) { Send(p, H.Friend, F(-4, toName, me.Username, o.Nickname)); return; }
            var oConns = TableServer.Conns.Where(c => c.U == o && !c.Closed).ToList();
            if (Store.PendingFriends.Remove((o.Uid, me.Uid)))
            {
                me.Friends.Add(o.Uid); o.Friends.Add(me.Uid);
                Send(p, H.Friend, F(0, o.Username, me.Username, o.Nickname));                  // "added <o>"
                foreach (var c in oConns) c.Send(H.Friend, F(1, o.Username, me.Username, me.Nickname)); // o's dialog: now friends
                return;
            }
            Store.PendingFriends.Add((me.Uid, o.Uid));
            foreach (var c in oConns) c.Send(H.Friend, F(0, o.Username, me.Username, me.Nickname));     // o's dialog: accept?
        }
    }
}
