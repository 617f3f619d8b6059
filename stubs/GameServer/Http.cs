// Stand-in for the game's HTTP servers (login, server config XML, panels). A small HTTP/1.1
// server on a TcpListener that also accepts proxy-form request lines, so it can be the client's
// http_proxy for every *.example host. Routes on the path only. Not a copy of any real server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    class HttpServer
    {
        readonly TcpListener listener;
        volatile bool stopped;
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public HttpServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Stop() { stopped = true; listener.Stop(); }

        async Task AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient c;
                try { c = await listener.AcceptTcpClientAsync(); } catch { if (stopped) return; continue; }
                new System.Threading.Thread(() => Serve(c)) { IsBackground = true }.Start(); // blocking reads: a thread of its own, not the pool's
            }
        }

        static void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    c.ReceiveTimeout = 10000;
                    var ns = c.GetStream();
                    // Head: read byte by byte up to the blank line.
                    var head = new List<byte>();
                    while (true)
                    {
                        int b = ns.ReadByte();
                        if (b < 0) return;
                        head.Add((byte)b);
                        int n = head.Count;
                        if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n') break;
                        if (n > 65536) return;
                    }
                    var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                    var parts = lines[0].Split(' ');
                    if (parts.Length < 2) return;
                    // There is no tunnelling for CONNECT, the method an HTTP proxy client uses for
                    // https. Its "host:port" target goes on to Routes as a path, matches no route
                    // and no session, and gets a 404.
                    string method = parts[0].ToUpperInvariant(), target = parts[1];
                    int contentLength = 0;
                    foreach (var l in lines.Skip(1))
                    {
                        int i = l.IndexOf(':');
                        if (i > 0 && l.Substring(0, i).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                            int.TryParse(l.Substring(i + 1).Trim(), out contentLength);
                    }
                    // Only a Content-Length body is read. A request body sent with chunked
                    // Transfer-Encoding reaches the routes as empty, and its bytes are left unread
                    // when the connection closes, whereas an HTTP/1.1 server must decode chunked
                    // bodies.
                    byte[] body = new byte[Math.Max(0, contentLength)];
                    int got = 0;
                    while (got < body.Length) { int r = ns.Read(body, got, body.Length - got); if (r <= 0) break; got += r; }

                    // Proxy form "http://host/path?q" or origin form "/path?q".
                    if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        int s = target.IndexOf('/', target.IndexOf("//", StringComparison.Ordinal) + 2);
                        target = s < 0 ? "/" : target.Substring(s);
                    }
                    string path = target, query = "";
                    int qi = target.IndexOf('?');
                    if (qi >= 0) { path = target.Substring(0, qi); query = target.Substring(qi + 1); }
                    var q = ParseQuery(query);
                    if (method == "POST" && body.Length > 0)
                        foreach (var kv in ParseQuery(Encoding.UTF8.GetString(body))) if (!q.ContainsKey(kv.Key)) q[kv.Key] = kv.Value;

                    Reply r2;
                    // Golds a request changed reach their owners at a table (coin update).
                    try { lock (Store.Gate) { var golds = Store.ByUid.ToDictionary(k => k.Key, k => k.Value.Golds); r2 = Routes.Handle(method, path, q); TableServer.CoinUpdates(golds); } }
                    catch (Exception e) { Console.Error.WriteLine("HTTP " + path + ": " + e); r2 = new Reply(500, "text/plain", "server fault"); }
                    var hdr = "HTTP/1.1 " + r2.Status + " " + (r2.Status == 200 ? "OK" : r2.Status == 404 ? "Not Found" : "Error") + "\r\n" +
                              "Content-Type: " + r2.Type + "\r\nContent-Length: " + r2.Body.Length + "\r\nConnection: close\r\n\r\n";
                    var hb = Encoding.ASCII.GetBytes(hdr);
                    ns.Write(hb, 0, hb.Length);
                    if (method != "HEAD") ns.Write(r2.Body, 0, r2.Body.Length);
                    ns.Flush();
                }
                catch (Exception) { }
            }
        }

        public static Dictionary<string, string> ParseQuery(string query)
        {
            var d = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var p in query.Split('&'))
            {
                if (p.Length == 0) continue;
                int i = p.IndexOf('=');
                string k = Dec(i < 0 ? p : p.Substring(0, i)), v = i < 0 ? "" : Dec(p.Substring(i + 1));
                if (!d.ContainsKey(k)) d[k] = v;
            }
            return d;
        }

        static string Dec(string s)
        {
            try { return Uri.UnescapeDataString(s.Replace('+', ' ')); } catch { return s; }
        }
    }

    class Reply
    {
        public int Status; public string Type; public byte[] Body;
        public Reply(int status, string type, string body) { Status = status; Type = type; Body = Encoding.UTF8.GetBytes(body); }
        public Reply(int status, string type, byte[] body) { Status = status; Type = type; Body = body; }
        public static Reply J(object o) => new Reply(200, "application/json; charset=utf-8", Json.Write(o));
    }

    static class Routes
    {
        // A 64x64 grey PNG (avatars: the client takes an image under 10 pixels wide for a failed download).
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAIAAAAlC+aJAAAAS0lEQVR42u3PMQ0AAAwDoEqv9ErYvQQckD4XAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAYHLAB8+AWnmfUycAAAAAElFTkSuQmCC");

        static string S(long v) => v.ToString(CultureInfo.InvariantCulture);
        static string G(Dictionary<string, string> q, string k) => q.TryGetValue(k, out var v) ? v : null;
        static long L(Dictionary<string, string> q, string k) => long.TryParse(G(q, k), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : -1;

        public static Reply Handle(string method, string path, Dictionary<string, string> q)
        {
            string p = path.ToLowerInvariant();
            if (p.EndsWith("/avatar.php") || p.EndsWith("/avataragent.php") || p.EndsWith(".png") || p.EndsWith(".jpg") || p.EndsWith(".jpeg") || p.EndsWith(".gif"))
                return new Reply(200, "image/png", Png);
            if (p.Contains("/api/user/")) return Account(p.Substring(p.LastIndexOf('/') + 1), q);
            if (p.EndsWith("/mobile/help") || p.Contains("/mobile/help/"))
                return new Reply(200, "text/html; charset=utf-8", "<html><body><p>Help</p></body></html>");
            switch (p)
            {
                case "/home/version": return Version(G(q, "nowver"));
                // Every guest is a new player, in the first 30 days' offer.
                case "/activity/activity_open.php": return Reply.J(new JO { { "regthirty", "1" }, { "chip_consumption", "1" } });
                case "/facebook/mobile.php": case "/weibo/mobile.php": case "/tqq/mobile.php": return Login(q);
            }
            lock (Store.Gate)
            {
                var u = Session(q);
                switch (p)
                {
                    case "/main/config.php": return u == null ? NotFound() : new Reply(200, "text/xml; charset=utf-8", ConfigXml(u));
                    case "/main/personal.php": return Personal(q);
                }
                if (u == null) return SessionPaths.Contains(p) ? Reply.J(new JO { { "ret", "1" }, { "status", "9" }, { "msg", "session expired" } }) : NotFound();
                switch (p)
                {
                    case "/main/bank.php": return Bank(u, q);
                    case "/main/mail.php": return MailReq(u, q);
                    case "/main/friendlist.php": return Reply.J(new JO { { "list", Friends(u) } });
                    case "/mobile/rest.php":
                        if (G(q, "ac") == "rename") return Rename(u, q);
                        return Reply.J(new JO { { "status", "0" } });
                    case "/mobile/shop.php":
                        switch (G(q, "ac"))
                        {
                            case "myprops": return MyProps(u);
                            case "useprops": return UseProp(u, q, false);
                            case "buyprops": return BuyProp(u, q);
                            default: return Reply.J(new JO { { "chip_consumption", PayItems(3, "discount") }, { "regthirtypay", PayItems(3, "novice") } });
                        }
                    case "/mobile/shop_paigow.php": return ShopList();
                    case "/mobile/domestic_shop.php": return DomesticShop();
                    case "/main/purpose.php":
                        switch (G(q, "ac"))
                        {
                            case "diamond": return UseProp(u, q, true);
                            case "delinfriend":
                                if (int.TryParse(G(q, "fuid"), out int fu)) { u.Friends.Remove(fu); Store.FindByUid(fu)?.Friends.Remove(u.Uid); }
                                return Reply.J(new JO { { "status", "0" } });
                            default: return Reply.J(new JO { { "status", "0" } });
                        }
                    case "/main/daily.php": return Daily(u, q);
                    case "/main/daily_task.php": return DailyTask(u, q);
                    case "/mobile/feedback.php": return Feedback(u, q);
                    case "/main/saler.php": return Saler(u, q);
                    case "/activity/free_golds_check_m.php": return FreeList(u);
                    case "/activity/free_golds_check.php":
                        if (u.FreeGoldsTaken) return Reply.J(new JO { { "got_free_golds", new JO { { "rel", 0 }, { "golds", 0 } } } });
                        u.FreeGoldsTaken = true; u.AddGolds(5000);
                        return Reply.J(new JO { { "got_free_golds", new JO { { "rel", 1 }, { "golds", 5000 } } } });
                    case "/main/invitecall.php":
                        // Each friend the device reports invited (postendIDs) pays, up to the list's most.
                        u.AddGolds(Math.Min(InviteMost, InviteEach * Names(G(q, "postendIDs")).Count()));
                        return Reply.J(new JO { { "golds", u.Golds } });
                    case "/main/becomefan.php":
                        if (u.LikeTaken) return Reply.J(new JO { { "ret", 0 } });
                        u.LikeTaken = true; u.AddGolds(2000);
                        return Reply.J(new JO { { "ret", 1 } });
                    case "/main/sendgift.php":
                        {
                            // Each of his friends named (uids: usernames) pays, up to the list's most; none named, nothing.
                            long gift = Math.Min(GiftMost, GiftEach * Names(G(q, "uids")).Count(n => Store.FindByName(n) is User f && u.Friends.Contains(f.Uid)));
                            if (gift == 0) return Reply.J(new JO { { "ret", "1" }, { "mycoin", 0 } });
                            u.AddGolds(gift);
                            return Reply.J(new JO { { "ret", "0" }, { "mycoin", gift } });
                        }
                    case "/game/freevip.php":
                        if (u.Vip != 0 || u.IsGetVip == 1) return Reply.J(new JO { { "ret", "1" } });
                        u.Vip = 1; u.IsGetVip = 1;
                        return Reply.J(new JO { { "ret", "0" } });
                    case "/main/luckylist.php":
                        {
                            // A jackpot's winners: the lotteryid's room, else the room of the player's table.
                            var room = Rooms.All.FirstOrDefault(r => r.LotteryId == G(q, "lotteryid")) ?? Rooms.All.FirstOrDefault(r => r.Table == TableServer.TableOf(u.Uid));
                            return Reply.J(room?.Winners.ToList() ?? new List<JO>());
                        }
                    case "/main/match.php":
                        if (G(q, "cmd") == "vipbonus")
                        {
                            long bonus = Rebate(u);
                            if (bonus == 0) return Reply.J(new JO { { "result", "1" }, { "bonus", "0" } });
                            u.Wagered = 0; u.AddGolds(bonus);
                            return Reply.J(new JO { { "result", "0" }, { "bonus", S(bonus) } });
                        }
                        return Reply.J(Store.ByUid.Values.OrderByDescending(x => x.Golds).Take(20)
                            .Select(x => (object)new JO { { "username", x.Username }, { "nickname", x.Nickname }, { "scores", S(x.Golds) }, { "vip", x.Vip } }).ToList());
                    case "/main/activity_rank.php":
                        return Reply.J(new JO { { "result", new JO { { "winner_gold_list", Store.ByUid.Values.Where(x => x.Golds > x.StartGolds)
                            .OrderByDescending(x => x.Golds - x.StartGolds).Take(20)
                            .Select(x => (object)new JO { { "username", x.Username }, { "nickname", x.Nickname }, { "changes", S(x.Golds - x.StartGolds) }, { "vip", x.Vip } }).ToList() } } } });
                    case "/mobile/rateapp.php": return Reply.J(new JO { { "sign", (u.Uid % 9000 + 1000).ToString(CultureInfo.InvariantCulture) } });
                    case "/mobile/promote/index.php": return Reply.J(new JO { { "act", "numset" }, { "type", "0" }, { "params", "0" } });
                    case "/mobile/api.php": return Reply.J(new JO { { "type", "0" } });
                }
            }
            return NotFound();
        }

        static readonly HashSet<string> SessionPaths = new HashSet<string> {
            "/main/bank.php", "/main/mail.php", "/main/friendlist.php", "/mobile/rest.php", "/mobile/shop.php", "/mobile/shop_paigow.php",
            "/mobile/domestic_shop.php", "/main/purpose.php", "/main/daily.php", "/main/daily_task.php", "/mobile/feedback.php", "/main/saler.php",
            "/activity/free_golds_check_m.php", "/activity/free_golds_check.php", "/main/invitecall.php", "/main/becomefan.php", "/main/sendgift.php",
            "/game/freevip.php", "/main/luckylist.php", "/main/match.php", "/main/activity_rank.php", "/mobile/rateapp.php", "/mobile/promote/index.php", "/mobile/api.php" };

        static Reply NotFound() => new Reply(404, "text/plain", "not found");

        /// <summary>A client older than the newest version (GameServerSettings.NewestVersion) must update; no version counts as oldest.</summary>
        static Reply Version(string nowver)
        {
            string newest = GameServerHost.Settings.NewestVersion;
            if (string.IsNullOrEmpty(newest) || !Older(nowver, newest)) return Reply.J(new JO { { "status", "0" } });
            return Reply.J(new JO { { "status", "1" }, { "appurl", "http://www.pokerweb.example/download" },
                { "updateinfo", "Version " + newest + " is out. Please update to keep playing." } });
        }

        static bool Older(string v, string newest)
        {
            int[] Parts(string s) => (s ?? "").Split('.').Select(x => int.TryParse(x, out int n) ? n : 0).ToArray();
            int[] a = Parts(v), b = Parts(newest);
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0, y = i < b.Length ? b[i] : 0;
                if (x != y) return x < y;
            }
            return false;
        }

        /// <summary>The distinct names of a JSON list of strings.</summary>
        static IEnumerable<string> Names(string list) => (list ?? "").Trim('[', ']', ' ').Split(',').Select(s => s.Trim().Trim('"')).Where(s => s.Length > 0).Distinct();

        const long InviteEach = 1000, InviteMost = 5000, GiftEach = 500, GiftMost = 2500;

        /// <summary>The VIP rebate: his VIP level in percent of the golds he bet since the last one; none but a VIP gets one.</summary>
        static long Rebate(User u) => u.Vip > 0 ? u.Wagered * u.Vip / 100 : 0;

        static User Session(Dictionary<string, string> q)
        {
            string sk = G(q, "sk") ?? G(q, "sessionKey");
            return sk != null && Store.BySession.TryGetValue(sk, out var u) ? u : null;
        }

        // ---- login and config ----

        static Reply Login(Dictionary<string, string> q)
        {
            lock (Store.Gate)
            {
                User u = null;
                string token = G(q, "access_token");
                // A token in the form the account service issues ("at...") that it never issued.
                if (token != null && token.StartsWith("at", StringComparison.Ordinal) && !Store.TokenUser.ContainsKey(token) && !Store.Accounts.Values.Any(a => a[2] == token))
                    return Reply.J(new JO { { "error", new JO { { "type", "OAuthException" }, { "description", "Invalid access token" } } } });
                if (!string.IsNullOrEmpty(token) && Store.TokenUser.TryGetValue(token, out int uid)) u = Store.FindByUid(uid);
                if (u != null && u.Locked)
                    return Reply.J(new JO { { "error", "locked" }, { "state", "2" }, { "action", "This account is locked by the operator." }, { "nickname", u.Nickname }, { "uid", u.Uid } });
                if (u == null)
                {
                    u = Store.NewGuest();
                    if (!string.IsNullOrEmpty(token) && Store.Accounts.Values.Any(a => a[2] == token))
                    {
                        Store.TokenUser[token] = u.Uid;
                        u.Nickname = Store.Accounts.Values.First(a => a[2] == token)[1];
                    }
                }
                return Reply.J(new JO {
                    { "param", "/main/config.php?sk=" + u.SessionKey }, { "sessionKey", u.SessionKey },
                    { "username", u.Username }, { "uid", u.Uid }, { "pkey", u.Pkey }, { "nickname", u.Nickname } });
            }
        }

        static Reply Account(string ac, Dictionary<string, string> q)
        {
            lock (Store.Gate)
            {
                string email = G(q, "email") ?? "", pw = G(q, "password") ?? "";
                switch (ac)
                {
                    case "register":
                        if (!email.Contains('@')) return Reply.J(new JO { { "status", "2" } });
                        if (Store.Accounts.ContainsKey(email)) return Reply.J(new JO { { "status", "3" } });
                        var tok = "at" + Guid.NewGuid().ToString("N");
                        Store.Accounts[email] = new[] { pw, string.IsNullOrEmpty(G(q, "nickname")) ? email.Split('@')[0] : G(q, "nickname"), tok };
                        return Reply.J(new JO { { "status", "1" }, { "data", new JO { { "access_token", tok } } } });
                    case "login":
                        if (Store.Accounts.TryGetValue(email, out var a) && a[0] == pw)
                            return Reply.J(new JO { { "status", "1" }, { "data", new JO { { "access_token", a[2] } } } });
                        return Reply.J(new JO { { "status", "0" } });
                    case "reset_password":
                        return Reply.J(new JO { { "status", Store.Accounts.ContainsKey(email) ? "1" : "2" } });
                }
            }
            return NotFound();
        }

        /// <summary>The items a player throws at others at a table (the config's props; payway 0: chips, 1: stones; item n is pid n).</summary>
        public static readonly (int Pid, string Name, string Purpose, int Payway, long Price, int Charms)[] TableProps = {
            (1, "Rose", "A rose: 1 charm", 0, 1000, 1), (2, "Beer", "A beer: 2 charms", 0, 2000, 2), (3, "Kiss", "A kiss: 5 charms", 0, 5000, 5),
            (4, "Egg", "An egg: 1 charm less", 0, 1000, -1), (5, "Bomb", "A bomb: 5 charms less", 0, 5000, -5), (6, "Crown", "A crown: 20 charms", 1, 10, 20) };

        /// <summary>Chip values of every room (allChipAmountArr).</summary>
        public static readonly long[] AllChips = { 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000 };

        static string ConfigXml(User u)
        {
            long now = Store.Now();
            var levels = new JO();
            for (int l = 1; l <= Store.MaxLevel; l++) levels.Add(l.ToString(CultureInfo.InvariantCulture), new JO { { "level", l }, { "exps", Store.LevelBase(l) }, { "up_exps", 10 * l } });
            var initdata = new JO {
                { "systime", now },
                { "props", TableProps.Select(t => (object)new JO { { "pid", t.Pid }, { "name", t.Name }, { "purpose", t.Purpose }, { "payway", t.Payway }, { "price", t.Price }, { "bonuscharms", t.Charms } }).ToList() },
                { "worldranks", new JO {
                    { "golds", Store.ByUid.Values.OrderByDescending(x => x.Golds).Take(10).Select(x => (object)RankRecord(x)).ToList() },
                    { "level", Store.ByUid.Values.OrderByDescending(x => x.Exps).Take(10).Select(x => (object)RankRecord(x)).ToList() } } },
                { "smile", u.Smiles.Select(s => (object)new JO { { "pid", s[0] }, { "deadline", s[1] } }).ToList() },
                { "propTotal", u.Props.Count },
            };
            var user = new JO {
                { "uid", u.Uid }, { "username", u.Username }, { "nickname", u.Nickname }, { "sex", u.Sex },
                { "golds", u.Golds }, { "chip", u.Golds }, { "bank", u.Bank }, { "vip", u.Vip }, { "level", u.Level }, { "exps", u.Exps },
                { "charms", u.Charms }, { "stones", u.Stones }, { "wingolds", u.WinGolds }, { "winbase", u.WinBase },
                { "state", u.State }, { "isbanker", u.IsBanker }, { "IsGetVip", u.IsGetVip }, { "pay", u.Pay }, { "jjtimes", 0 }, { "newPlayerFinish", 1 }, { "star", 0 },
            };
            long rebate = Rebate(u);
            var items = new List<KeyValuePair<string, string>>
            {
                new("initdata", Json.Write(initdata)),
                new("user", Json.Write(user)),
                new("allChipAmountArr", Json.Write(AllChips)),
                new("Channels", Json.Write(Rooms.All.Select(r => (object)r.ChannelJson()).ToList())),
                new("RoomServices", Json.Write(new[] { new JO { { "host", "127.0.0.1" }, { "port", Store.TablePort } } })),
                new("ChatServices", Json.Write(new[] { new JO { { "host", "127.0.0.1" }, { "port", Store.ChatPort.ToString(CultureInfo.InvariantCulture) } } })),
                new("pkey", u.Pkey),
                new("shortpkey", Json.Write(new JO { { "nn", u.Nickname }, { "uid", u.Uid }, { "un", u.Username }, { "key", u.Pkey } })),
                new("offline", "false"),
                new("Levels", Json.Write(levels)),
                new("inviteFriendSend", S(InviteEach)),
                new("sendFriendGift", S(GiftEach)),
                new("platformfriends", Json.Write(Friends(u))),   // no platform here: his friends are the game's
                new("gamefriends", Json.Write(Friends(u))),
                new("sysboard", "Welcome to the tables!"),
                new("vipbonus", Json.Write(new JO { { "status", rebate > 0 ? "0" : "1" }, { "canget", rebate > 0 ? "true" : "false" }, { "bonus", S(rebate) } })),
                new("systemBankerChipDouble", "3"),
                new("MobileGuestNotice", "IPAD|IPHONE|ANDROID"),
                new("MobileCardOpen", "IPAD|IPHONE"),
                new("rateurl", "http://www.pokerweb.example/rate"),
                new("stophappi", "0"),
                new("regThirtyActivity", "1"),
                new("remainingTime", S(30 * 86400L)),
                new("regThirtyTitle", "Your first 30 days: more chips for your money"),
            };
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<config><options>\n");
            foreach (var kv in items)
                sb.Append("<item key=\"").Append(kv.Key).Append("\">").Append(kv.Value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")).Append("</item>\n");
            sb.Append("</options></config>\n");
            return sb.ToString();
        }

        static JO FriendRecord(User x) => new JO {
            { "uid", S(x.Uid) }, { "username", x.Username }, { "nickname", x.Nickname }, { "golds", S(x.Golds) },
            { "level", S(x.Level) }, { "exps", S(x.Exps) }, { "sex", x.Sex }, { "gender", x.Sex }, { "vip", x.Vip },
            { "avatar", "http://9d.gameserver.example/main/avataragent.php?id=" + x.Username }, { "logindate", S(Store.Now()) },
            { "friendsbonus", 0 }, { "state", "1" } };

        // A world rank's record also names the player "name" and his golds "chip", the keys the client's map (Configs.FRIEND) reads.
        static JO RankRecord(User x) { var r = FriendRecord(x); r.Add("name", x.Nickname); r.Add("chip", S(x.Golds)); return r; }

        static List<object> Friends(User u) => u.Friends.Select(Store.FindByUid).Where(x => x != null).Select(x => (object)FriendRecord(x)).ToList();

        static Reply Personal(Dictionary<string, string> q)
        {
            User x = G(q, "type") == "uid" && int.TryParse(G(q, "uid"), out int id) ? Store.FindByUid(id) : Store.FindByName(G(q, "username"));
            if (x == null) x = Session(q);
            if (x == null) return Reply.J(new JO { { "status", "2" } });
            return Reply.J(new JO {
                { "uid", S(x.Uid) }, { "username", x.Username }, { "nickname", x.Nickname }, { "golds", x.Golds }, { "level", S(x.Level) },
                { "exps", S(x.Exps) }, { "rounds", S(x.Rounds) }, { "wins", S(x.Wins) }, { "bosses", S(x.Bosses) }, { "upbosses", S(x.UpBosses) },
                { "maxgolds", S(x.MaxGolds) }, { "vip", S(x.Vip) }, { "sex", x.Sex }, { "stones", S(x.Stones) }, { "charms", S(x.Charms) } });
        }

        // ---- bank, mail ----

        static Reply Bank(User u, Dictionary<string, string> q)
        {
            string ac = G(q, "ac");
            long amount = L(q, "amount");
            if (u.IsBanker == 0) return Reply.J(new JO { { "ret", 4 }, { "msg", "No bank opened" } });
            if (ac == "get" || ac == "save")
            {
                if (amount <= 0) return Reply.J(new JO { { "ret", 1 }, { "msg", "Invalid amount" } });
                if (ac == "get")
                {
                    if (amount > u.Bank) return Reply.J(new JO { { "ret", 2 }, { "msg", "The bank holds only " + S(u.Bank) } });
                    u.Bank -= amount; u.AddGolds(amount);
                }
                else
                {
                    if (amount > u.Golds) return Reply.J(new JO { { "ret", 3 }, { "msg", "You hold only " + S(u.Golds) } });
                    u.Golds -= amount; u.Bank += amount;
                }
            }
            return Reply.J(new JO { { "ret", 0 }, { "msg", "" }, { "bank", S(u.Bank) }, { "golds", S(u.Golds) } });
        }

        static JO MailJson(Mail m, User owner) => new JO {
            { "pid", S(m.Pid) }, { "toid", S(owner.Uid) }, { "fromid", S(m.FromId) }, { "username", m.FromName }, { "nickname", m.FromNick },
            { "gender", "m" }, { "golds", S(m.GoldsTaken ? 0 : m.Golds) }, { "sendtime", S(m.SendTime) }, { "readtime", S(m.State > 0 ? m.SendTime : 0) },
            { "dateline", S(m.SendTime) }, { "state", S(m.State) }, { "title", m.Title } };

        static Reply MailReq(User u, Dictionary<string, string> q)
        {
            string ac = G(q, "ac");
            Mail Find() => int.TryParse(G(q, "pid"), out int pid) ? u.Mails.FirstOrDefault(m => m.Pid == pid) : null;
            switch (ac)
            {
                case "read":
                    {
                        var m = Find();
                        if (m == null) return Reply.J(new JO { { "read", new JO { { "ps", "" } } } });
                        if (m.State == 0) m.State = 1;
                        return Reply.J(new JO { { "read", new JO { { "ps", m.Body } } } });
                    }
                case "getgolds":
                    {
                        var m = Find();
                        if (m == null) return Reply.J(new JO { { "status", "1" }, { "golds", "0" }, { "usergolds", S(u.Golds) } });
                        if (m.GoldsTaken || m.Golds <= 0) return Reply.J(new JO { { "status", "2" }, { "golds", "0" }, { "usergolds", S(u.Golds) } });
                        m.GoldsTaken = true; if (m.State == 0) m.State = 1; u.AddGolds(m.Golds);
                        return Reply.J(new JO { { "status", "0" }, { "golds", S(m.Golds) }, { "usergolds", S(u.Golds) } });
                    }
                case "delete":
                    {
                        var ids = (G(q, "pids") ?? "").Trim('[', ']', ' ').Split(',').Select(s => int.TryParse(s.Trim('"', ' '), out int i) ? i : -1).ToHashSet();
                        u.Mails.RemoveAll(m => ids.Contains(m.Pid));
                        return Reply.J(new JO { { "status", "0" } });
                    }
                case "sendout":
                    {
                        var to = int.TryParse(G(q, "toid"), out int tid) ? Store.FindByUid(tid) : null;
                        long golds = Math.Max(0, L(q, "golds"));
                        if (to == null) return Reply.J(new JO { { "status", "2" } });
                        if (golds > u.Golds) return Reply.J(new JO { { "status", "1" } });
                        u.Golds -= golds;
                        to.Mails.Insert(0, new Mail { Pid = Store.NewMailId(), FromId = u.Uid, FromName = u.Username, FromNick = u.Nickname,
                            Title = G(q, "title") ?? "", Body = G(q, "ps") ?? "", Golds = golds, SendTime = Store.Now() });
                        return Reply.J(new JO { { "status", "0" } });
                    }
                default:
                    return Reply.J(new JO { { "maillist", u.Mails.Select(m => (object)MailJson(m, u)).ToList() } });
            }
        }

        static Reply Rename(User u, Dictionary<string, string> q)
        {
            string n = (G(q, "nickname") ?? "").Trim();
            if (n.Length == 0 || n.Length > 20) return Reply.J(new JO { { "status", "0" } });
            u.Nickname = n;
            return Reply.J(new JO { { "status", "1" }, { "nickname", n } });
        }

        // ---- shop and props (purchases with money are the device's job) ----

        static JO PayItem(int i, string tag, string payway) => new JO {
            { "pid", S(200 + i) }, { "payway", payway }, { "omoney", S((i + 1) * 2) }, { "money", S(i + 1) }, { "golds", S((i + 1) * 100000) },
            { "stones", "0" }, { "bank", "0" }, { "currency", "USD" }, { "symbol", "$" }, { "name", S((i + 1) * 100000) + " chips" },
            { "paykey", "com.example.paigow." + tag + (i + 1) }, { "productid", "com.example.paigow." + tag + (i + 1) }, { "icon", S(i + 1) },
            { "purpose", "Buy " + S((i + 1) * 100000) + " chips" } };

        static List<object> PayItems(int n, string tag) => Enumerable.Range(0, n).Select(i => (object)PayItem(i, tag, "1")).ToList();

        static List<object> ShopProps() => new List<object> {
            new JO { { "pid", "101" }, { "name", "Daily chips card" }, { "purpose", "Collect 1000 chips once a day" }, { "pchips", "0" }, { "porichips", "0" },
                { "pstones", "10" }, { "poristones", "10" }, { "bonuschips", "1000" }, { "bonuscharms", "1" }, { "timelen", "7" }, { "pclass", "1" }, { "ptype", "1" },
                { "priceinfo", "10" }, { "state", "1" }, { "paykey", "com.example.paigow.card101" }, { "productid", "com.example.paigow.card101" }, { "symbol", "$" },
                { "money", "1" }, { "omoney", "2" }, { "icon", "1" }, { "payway", "1" }, { "type", "1" } },
            new JO { { "pid", "7" }, { "name", "Emoticon set 7" }, { "purpose", "Animated emoticons for 7 days" }, { "pchips", "5000" }, { "porichips", "5000" },
                { "pstones", "0" }, { "poristones", "0" }, { "bonuschips", "0" }, { "bonuscharms", "0" }, { "timelen", "7" }, { "pclass", "2" }, { "ptype", "7" },
                { "priceinfo", "5000" }, { "state", "1" }, { "paykey", "com.example.paigow.smile7" }, { "productid", "com.example.paigow.smile7" }, { "symbol", "$" },
                { "money", "1" }, { "omoney", "2" }, { "icon", "7" }, { "payway", "1" }, { "type", "2" } },
            new JO { { "pid", "8" }, { "name", "Emoticon set 8" }, { "purpose", "Animated emoticons for 7 days" }, { "pchips", "5000" }, { "porichips", "5000" },
                { "pstones", "0" }, { "poristones", "0" }, { "bonuschips", "0" }, { "bonuscharms", "0" }, { "timelen", "7" }, { "pclass", "2" }, { "ptype", "8" },
                { "priceinfo", "5000" }, { "state", "1" }, { "paykey", "com.example.paigow.smile8" }, { "productid", "com.example.paigow.smile8" }, { "symbol", "$" },
                { "money", "1" }, { "omoney", "2" }, { "icon", "8" }, { "payway", "1" }, { "type", "2" } },
        };

        static Reply ShopList() => Reply.J(new JO {
            { "pay", PayItems(4, "chips") },
            { "props", ShopProps() },
            { "diamond", new List<object> { new JO {
                { "pid", "701" }, { "payway", "1" }, { "omoney", "20" }, { "money", "10" }, { "golds", "1000000" }, { "stones", "100" }, { "plan", "30" },
                { "bonusbank", "1" }, { "bonusprops", "1" }, { "currency", "USD" }, { "paykey", "com.example.paigow.diamond701" }, { "name", "Diamond card" },
                { "purpose", "5000 chips every day for 30 days" }, { "icon", "701" } } } } });

        static Reply DomesticShop() => Reply.J(new JO { { "alipay", new JO {
            { "channel", "alipay" }, { "icon", "alipay" }, { "request_url", "http://9d.gameserver.example/mobile/alipay_order.php" },
            { "callback_url", "http://9d.gameserver.example/mobile/alipay_notify.php" },
            { "items", Enumerable.Range(1, 3).Select(i => (object)new JO {
                { "payid", S(300 + i) }, { "price", S(i * 6) }, { "golds", S(i * 60000) }, { "icon", S(i) }, { "name", S(i * 60000) + " chips" },
                { "description", "Buy " + S(i * 60000) + " chips" }, { "extra", new JO { { "vip", 0 }, { "bank", 0 }, { "props", new JO { { "face_package", 0 } } } } } }).ToList() } } } });

        static JO CardJson(Prop p) => new JO {
            { "upid", S(p.Upid) }, { "pid", S(p.Pid) }, { "name", p.Name }, { "purpose", p.Purpose }, { "icon", S(p.Icon) }, { "timelen", S(p.TimeLen) },
            { "today", p.UsedDay == Store.Today() ? "1" : "0" }, { "bonuschips", S(p.BonusChips) }, { "bonuscharms", S(p.BonusCharms) },
            { "pchips", "0" }, { "pstones", "0" }, { "porichips", "0" }, { "poristones", "0" }, { "pclass", p.Diamond ? "3" : "1" }, { "ptype", S(p.Pid) },
            { "priceinfo", "" }, { "state", "1" }, { "paykey", "" }, { "symbol", "$" }, { "money", "0" }, { "omoney", "0" }, { "payway", "1" },
            { "type", p.Diamond ? "3" : "1" }, { "buydate", S(Store.Now()) }, { "deaddate", S(Store.Now() + (p.TimeLen + 1) * 86400L) }, { "productid", "" } };

        static Reply MyProps(User u)
        {
            long now = Store.Now();
            return Reply.J(new JO {
                { "mycards", u.Props.Where(p => !p.Diamond).Select(p => (object)CardJson(p)).ToList() },
                { "smile", u.Smiles.Where(s => s[1] > now).Select(s => (object)new JO {
                    { "upid", "" }, { "pid", S(s[0]) }, { "name", "Emoticon set " + s[0] }, { "purpose", "Animated emoticons" }, { "icon", S(s[0]) },
                    { "timelen", S(Math.Max(0, (s[1] - now) / 86400)) }, { "today", "1" }, { "state", "1" }, { "type", "2" }, { "ptype", S(s[0]) },
                    { "deaddate", S(s[1]) } }).ToList() },
                { "diamond", u.Props.Where(p => p.Diamond).Select(p => (object)CardJson(p)).ToList() } });
        }

        static Reply UseProp(User u, Dictionary<string, string> q, bool diamond)
        {
            // Card ("useprops") success is state "1"; diamond ("purpose.php?ac=diamond") success is state "0".
            string ok = diamond ? "0" : "1", fail = diamond ? "1" : "0";
            var p = int.TryParse(G(q, "upid"), out int upid) ? u.Props.FirstOrDefault(x => x.Upid == upid && x.Diamond == diamond) : null;
            if (p == null || p.UsedDay == Store.Today()) return Reply.J(new JO { { "state", fail } });
            p.UsedDay = Store.Today(); u.AddGolds(p.BonusChips); u.Charms += p.BonusCharms;
            return Reply.J(new JO { { "state", ok }, { "upid", S(p.Upid) }, { "pid", S(p.Pid) }, { "bonuscharms", S(p.BonusCharms) }, { "bonuschips", S(p.BonusChips) }, { "bonusstones", "0" } });
        }

        /// <summary>A shop card bought with the player's diamonds and chips at its price: state 0 bought, 2 when they don't reach, 1 no such card.</summary>
        static Reply BuyProp(User u, Dictionary<string, string> q)
        {
            var c = ShopProps().Cast<JO>().Select(j => j.ToDictionary(kv => kv.Key, kv => (string)kv.Value)).FirstOrDefault(j => j["pid"] == G(q, "pid"));
            if (c == null) return Reply.J(new JO { { "state", "1" } });
            int stones = int.Parse(c["pstones"]), pid = int.Parse(c["pid"]), days = int.Parse(c["timelen"]);
            long chips = long.Parse(c["pchips"]), deadline = Store.Now() + days * 86400L;
            if (u.Stones < stones || u.Golds < chips) return Reply.J(new JO { { "state", "2" } });
            u.Stones -= stones; u.Golds -= chips;
            int upid = u.Props.Select(p => p.Upid).DefaultIfEmpty(0).Max() + 1;
            if (c["type"] == "2") u.Smiles.Add(new[] { pid, (int)deadline });
            else u.Props.Add(new Prop { Upid = upid, Pid = pid, Icon = int.Parse(c["icon"]), TimeLen = days, Name = c["name"], Purpose = c["purpose"],
                BonusChips = long.Parse(c["bonuschips"]), BonusCharms = int.Parse(c["bonuscharms"]) });
            return Reply.J(new JO { { "state", "0" }, { "upid", S(upid) }, { "needstones", S(stones) }, { "needchips", S(chips) }, { "deadline", S(deadline) } });
        }

        // ---- daily bonus, daily tasks, free chips ----

        static readonly long[] DailyReward = { 1000, 2000, 3000, 5000, 8000, 10000, 20000 };

        static Reply Daily(User u, Dictionary<string, string> q)
        {
            bool claimed = u.DailyClaimed == Store.Today();
            if (G(q, "ac") == "getbonus")
            {
                if (claimed) return Reply.J(new JO { { "ret", "1" }, { "msg", "Today's bonus is already collected" } });
                u.AddGolds(DailyReward[u.DailyDay % 7]);
                u.DailyClaimed = Store.Today(); u.DailyDay++;
                return Reply.J(new JO { { "ret", "0" }, { "msg", "" } });
            }
            // day: index of today's entry (the claimed one after a claim, the next one before it).
            int day = claimed ? (u.DailyDay - 1) % 7 : u.DailyDay % 7;
            return Reply.J(new JO { { "DailyLoginReward", DailyReward.Select(x => (object)x).ToList() },
                { "DailyLogin", new JO { { "islogin", claimed ? "1" : "0" }, { "day", S(day) } } } });
        }

        const int TaskRoundsNeeded = 10, TaskWinsNeeded = 5;

        static Reply DailyTask(User u, Dictionary<string, string> q)
        {
            if (G(q, "ac") == "get")
            {
                bool rounds = G(q, "type") == "rounds";
                bool can = rounds ? (!u.TaskRoundsTaken && u.TaskRounds >= TaskRoundsNeeded) : (!u.TaskWinsTaken && u.TaskWins >= TaskWinsNeeded);
                if (!can) return Reply.J(new JO { { "ret", 1 }, { "golds", 0 } });
                long g = rounds ? 2000 : 5000;
                if (rounds) u.TaskRoundsTaken = true; else u.TaskWinsTaken = true;
                u.AddGolds(g);
                return Reply.J(new JO { { "ret", 0 }, { "golds", g } });
            }
            return Reply.J(new JO {
                { "rounds", new JO { { "ret", !u.TaskRoundsTaken && u.TaskRounds >= TaskRoundsNeeded ? 0 : 1 }, { "countr", TaskRoundsNeeded }, { "remark", 1 }, { "rounds", Math.Min(u.TaskRounds, TaskRoundsNeeded) } } },
                { "wins", new JO { { "ret", !u.TaskWinsTaken && u.TaskWins >= TaskWinsNeeded ? 0 : 1 }, { "countw", TaskWinsNeeded }, { "remark", 2 }, { "wins", Math.Min(u.TaskWins, TaskWinsNeeded) } } } });
        }

        static Reply FreeList(User u) => Reply.J(new JO {
            { "free_golds", new JO { { "title", "Free chips" }, { "chips", "5000" }, { "statu", u.FreeGoldsTaken ? 0 : 1 } } },
            { "page_like", new JO { { "title", "Like our page" }, { "chips", "2000" }, { "statu", u.LikeTaken ? 0 : 1 } } },
            { "invite_friend", new JO { { "title", "Invite friends" }, { "chips", S(InviteMost) }, { "statu", 1 } } },
            { "send_gift", new JO { { "title", "Send gifts" }, { "chips", S(GiftMost) }, { "statu", 1 } } } });

        static Reply Feedback(User u, Dictionary<string, string> q)
        {
            if (G(q, "ac") == "ask")
            {
                string ask = G(q, "ask") ?? "";
                if (ask.Trim().Length == 0) return Reply.J(new JO { { "state", "0" } });
                u.Feedback.Add(new[] { ask, "" });
                return Reply.J(new JO { { "state", "1" }, { "answer", "" } });
            }
            return Reply.J(u.Feedback.Select(f => (object)new JO { { "ask", f[0] }, { "answer", f[1] } }).ToList());
        }

        static Reply Saler(User u, Dictionary<string, string> q)
        {
            switch (G(q, "ac"))
            {
                case "aply":
                    if (u.Agent) return Reply.J(new JO { { "ret", 1 } });
                    u.Agent = true; u.AgentRid = G(q, "agent") ?? "1"; u.AgentName = G(q, "name") ?? u.Nickname;
                    u.AgentRegion = ((G(q, "region") ?? "") + " " + (G(q, "state") ?? "")).Trim(); u.AgentPhone = G(q, "phone") ?? ""; u.AgentQQ = G(q, "msnqq") ?? "";
                    return Reply.J(new JO { { "ret", 0 } });
                case "modi":
                    {
                        // params = [uid, phone, info]
                        var ps = (G(q, "params") ?? "").Trim('[', ']').Split(',').Select(s => s.Trim().Trim('"')).ToArray();
                        if (!u.Agent || ps.Length < 3 || ps[0] != S(u.Uid)) return Reply.J(new JO { { "result", 1 } });
                        u.AgentPhone = ps[1]; u.AgentInfo = ps[2];
                        return Reply.J(new JO { { "result", 0 } });
                    }
                default:
                    return Reply.J(new JO { { "list", Store.ByUid.Values.Where(x => x.Agent).Select(x => (object)new JO {
                        { "uid", S(x.Uid) }, { "agent", x.AgentName }, { "region", x.AgentRegion }, { "phone", x.AgentPhone }, { "msnqq", x.AgentQQ },
                        { "rid", x.AgentRid }, { "info", x.AgentInfo }, { "ads", "" }, { "bank", S(x.Bank) }, { "nickname", x.Nickname }, { "username", x.Username } }).ToList() } });
            }
        }
    }
}
