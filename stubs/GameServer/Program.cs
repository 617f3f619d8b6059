// Stand-in for the game's servers: one process on 127.0.0.1 with three listeners
// (HTTP + proxy, the table socket, the chat socket). Written from the client's code in src/;
// it answers only what the client reads. Not a copy of any real game server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>Tunables. Tests may change them before or after Start (phase lengths are read each round).</summary>
    public class GameServerSettings
    {
        // Pai Gow round: shuffle -> betting -> bet done -> deal -> compare -> (player list) -> next.
        public double ShuffleSeconds = 2;
        public int BetSeconds = 15;
        public double BetDoneSeconds = 1;
        public double DealSeconds = 3;          // deal animation (10 cards x 0.2 s) before the compare
        public double CompareSeconds = 14;      // compare (~11.5 s) + coins (1.5 s) before the player list
        // Baccarat: deal state + result, then the card animation and cover (~10 s) before the next round.
        public double BaccaratResultSeconds = 12;
        public double BetweenRoundsSeconds = 1; // after the round's player list, before the next shuffle
        public int BaccaratDecks = 8;           // shoe size; a new shoe wipes the roads
        public long GuestGolds = 200000;
        public long WinBase = 50000;            // chest: bonus when a player's wins reach this
        public int Seed = 0;                    // 0 = random; otherwise decks are reproducible
        public string NewestVersion;            // the newest client version (fourth start argument); null: none newer
        public int PaiGowJackpotPoint = 12;     // an area's hand at this point or above (12: a pair) wins the jackpot
        public int BaccaratJackpotPoint = 9;    // the winning side's first two cards at this point (9: a natural nine) win it
        public int LightAwardStreak = 5;        // a lamp's award every this many wins in a row (Baccarat)
    }

    /// <summary>The three listeners and their actual ports.</summary>
    public class Servers
    {
        public int HttpPort, TablePort, ChatPort;
        internal HttpServer Http; internal TableServer Table; internal ChatServer Chat;
        public void Stop()
        {
            try { Http?.Stop(); } catch { }
            try { Table?.Stop(); } catch { }
            try { Chat?.Stop(); } catch { }
        }
    }

    public static class GameServerHost
    {
        public static GameServerSettings Settings = new GameServerSettings();

        /// <summary>Starts all three listeners on 127.0.0.1 (0 = pick a free port).</summary>
        public static Servers Start(int httpPort = 0, int tablePort = 0, int chatPort = 0, GameServerSettings settings = null)
        {
            if (settings != null) Settings = settings;
            Store.Reset();
            var s = new Servers();
            s.Table = new TableServer(tablePort);
            s.Chat = new ChatServer(chatPort);
            s.TablePort = s.Table.Port; s.ChatPort = s.Chat.Port;
            Store.TablePort = s.TablePort; Store.ChatPort = s.ChatPort;
            s.Http = new HttpServer(httpPort);
            s.HttpPort = s.Http.Port;
            return current = s;
        }

        static Servers current;

        /// <summary>An operator's line: notify|system &lt;text&gt;, lock|drop &lt;username&gt;. Returns what it did.</summary>
        public static string Operator(string line)
        {
            var p = line.Trim().Split(' ', 2);
            string arg = p.Length > 1 ? p[1].Trim() : "";
            lock (Store.Gate)
                switch (p[0])
                {
                    case "notify": case "system": current.Chat.Notify(arg, p[0] == "notify"); return "sent";
                    case "lock":
                        var u = Store.FindByName(arg);
                        if (u == null) return "no user " + arg;
                        u.Locked = true; return "locked " + arg;
                    case "drop": return TableServer.Drop(arg) ? "dropped " + arg : arg + " is at no table";
                }
            return "unknown: " + line;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int P(int i) => args.Length > i ? int.Parse(args[i], CultureInfo.InvariantCulture) : 0;
            // The fourth argument is the newest client version; settings follow as name=value (e.g. LightAwardStreak=1).
            if (args.Length > 3 && !args[3].Contains('=')) GameServerHost.Settings.NewestVersion = args[3];
            foreach (var a in args.Skip(3).Where(a => a.Contains('=')).Select(a => a.Split('=', 2)))
            {
                var f = typeof(GameServerSettings).GetField(a[0]);
                f.SetValue(GameServerHost.Settings, Convert.ChangeType(a[1], f.FieldType, CultureInfo.InvariantCulture));
            }
            var s = GameServerHost.Start(P(0), P(1), P(2));
            Console.WriteLine("HTTP listening on 127.0.0.1:" + s.HttpPort);
            Console.WriteLine("TABLE listening on 127.0.0.1:" + s.TablePort);
            Console.WriteLine("CHAT listening on 127.0.0.1:" + s.ChatPort);
            Console.Out.Flush();
            // Operator lines on standard input; at its end the servers keep running.
            for (string line; (line = Console.ReadLine()) != null;)
                if (line.Trim().Length > 0) Console.WriteLine(GameServerHost.Operator(line));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>Ordered JSON object: new JO { {"k", v}, ... }.</summary>
    public class JO : List<KeyValuePair<string, object>>
    {
        public void Add(string k, object v) => Add(new KeyValuePair<string, object>(k, v));
        public override string ToString() => Json.Write(this);
    }

    public static class Json
    {
        public static string Write(object o) { var sb = new StringBuilder(); W(sb, o); return sb.ToString(); }

        static void W(StringBuilder sb, object o)
        {
            switch (o)
            {
                case null: sb.Append("null"); break;
                case string s: Str(sb, s); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case int or long or short or byte or uint or ulong: sb.Append(Convert.ToString(o, CultureInfo.InvariantCulture)); break;
                case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
                case JO jo:
                    sb.Append('{');
                    for (int i = 0; i < jo.Count; i++) { if (i > 0) sb.Append(','); Str(sb, jo[i].Key); sb.Append(':'); W(sb, jo[i].Value); }
                    sb.Append('}'); break;
                case IDictionary dict:
                    sb.Append('{'); bool first = true;
                    foreach (DictionaryEntry e in dict) { if (!first) sb.Append(','); first = false; Str(sb, e.Key.ToString()); sb.Append(':'); W(sb, e.Value); }
                    sb.Append('}'); break;
                case IEnumerable en:
                    sb.Append('['); bool f = true;
                    foreach (var x in en) { if (!f) sb.Append(','); f = false; W(sb, x); }
                    sb.Append(']'); break;
                default: Str(sb, o.ToString()); break;
            }
        }

        static void Str(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    /// <summary>A mail in a user's inbox (FPEmail: every field a string).</summary>
    public class Mail
    {
        public int Pid; public int FromId; public string FromName, FromNick, Title, Body;
        public long Golds; public int State; public long SendTime; public bool GoldsTaken;
    }

    /// <summary>An owned card (FPWorkCardItem fields, all strings).</summary>
    public class Prop
    {
        public int Upid, Pid, Icon, TimeLen; public string Name, Purpose; public long BonusChips; public int BonusCharms;
        public bool Diamond; public string UsedDay = "";
    }

    public class User
    {
        public int Uid; public string Username, Nickname, Sex = "m", SessionKey, Pkey, AccessToken;
        public long Golds, Bank, StartGolds, MaxGolds, WinGolds, WinBase;
        public int Vip, Level = 1, Exps, Charms, Stones, IsGetVip, State, Pay, IsBanker;   // bank, VIP, pay: none at start (only a purchase, the free VIP trial or a test sets them)
        public long Wagered;                                 // golds bet since the last VIP rebate
        public int Rounds, Wins, Bosses, UpBosses;
        public List<Mail> Mails = new List<Mail>();
        public HashSet<int> Friends = new HashSet<int>();
        public List<Prop> Props = new List<Prop>();
        public List<int[]> Smiles = new List<int[]>();      // {pid, deadline}
        public int DailyDay; public string DailyClaimed = "";
        public bool FreeGoldsTaken, LikeTaken;
        public int TaskRounds, TaskWins; public bool TaskRoundsTaken, TaskWinsTaken;
        public List<string[]> Feedback = new List<string[]>(); // {ask, answer}
        public bool Locked;                                    // by the operator: a login answers the locked-account error
        public bool Agent; public string AgentRid = "", AgentName = "", AgentRegion = "", AgentPhone = "", AgentQQ = "", AgentInfo = "";

        public void AddGolds(long d) { Golds += d; if (Golds < 0) Golds = 0; if (Golds > MaxGolds) MaxGolds = Golds; }
    }

    /// <summary>All state, guarded by one lock (Store.Gate).</summary>
    public static class Store
    {
        public static readonly object Gate = new object();
        public static int TablePort, ChatPort;
        public static readonly Dictionary<int, User> ByUid = new Dictionary<int, User>();
        public static readonly Dictionary<string, User> BySession = new Dictionary<string, User>();
        public static readonly Dictionary<string, User> ByPkey = new Dictionary<string, User>();
        public static readonly Dictionary<string, User> ByName = new Dictionary<string, User>();
        public static readonly Dictionary<string, string[]> Accounts = new Dictionary<string, string[]>(); // email -> {password, nickname, token}
        public static readonly Dictionary<string, int> TokenUser = new Dictionary<string, int>();
        public static readonly HashSet<(int, int)> PendingFriends = new HashSet<(int, int)>();    // (from uid, to uid)
        static int nextUid = 10000, nextMail = 1, nextUpid = 1;

        /// <summary>A new server starts with no users (one server per process at a time).</summary>
        public static void Reset()
        {
            lock (Gate) { ByUid.Clear(); BySession.Clear(); ByPkey.Clear(); ByName.Clear(); Accounts.Clear(); TokenUser.Clear(); PendingFriends.Clear(); nextUid = 10000; nextMail = 1; nextUpid = 1; }
        }
        static readonly Random rnd = new Random();

        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public static string Today() => DateTime.UtcNow.ToString("yyyyMMdd");

        static string Token(int n)
        {
            const string a = "abcdefghijklmnopqrstuvwxyz0123456789";
            var sb = new StringBuilder();
            lock (rnd) for (int i = 0; i < n; i++) sb.Append(a[rnd.Next(a.Length)]);
            return sb.ToString();
        }

        /// <summary>Creates a new guest (caller holds Gate).</summary>
        public static User NewGuest()
        {
            int uid = ++nextUid;
            var u = new User
            {
                Uid = uid, Username = "guest" + uid, Nickname = "Guest" + uid,
                SessionKey = "sk" + uid + Token(12), Pkey = "pk" + uid + Token(12),
                Golds = GameServerHost.Settings.GuestGolds, WinBase = GameServerHost.Settings.WinBase
            };
            u.StartGolds = u.MaxGolds = u.Golds;
            long now = Now();
            u.Mails.Add(new Mail { Pid = nextMail++, FromId = 0, FromName = "system", FromNick = "System", Title = "Welcome",
                Body = "Welcome to the tables. Here are some chips to start with.", Golds = 1000, SendTime = now });
            ByUid[uid] = u; BySession[u.SessionKey] = u; ByPkey[u.Pkey] = u; ByName[u.Username] = u;
            return u;
        }

        public static int NewMailId() => nextMail++;

        public static User FindByName(string name) => name != null && ByName.TryGetValue(name, out var u) ? u : null;
        public static User FindByUid(int uid) => ByUid.TryGetValue(uid, out var u) ? u : null;

        /// <summary>Levels: level L starts at exps 5*L*(L-1) and needs 10*L more.</summary>
        public static int LevelBase(int l) => 5 * l * (l - 1);
        public const int MaxLevel = 30;
        public static int LevelFor(int exps) { int l = 1; while (l < MaxLevel && exps >= LevelBase(l + 1)) l++; return l; }
    }
}
