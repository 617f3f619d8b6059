using System;
using System.Collections;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using GameServer;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

// What the server stand-in pushes by itself: jackpot, lamp award, coin update, room
// busy, chat results, operator lines; each from the program's start through the hall.
public class ServerPushTests : HallTestBase
{
	static readonly HttpClient http = new HttpClient();

	/// <summary>The hall, then the table scenes too (the table's own scene, as the program loads it).</summary>
	void Hall(bool phone = false)
	{
		LoginAsGuest(phone);
		GameIPHONEMessageShowBoard.messageArray.Clear();
		RoomData.selectRoom(null);   // the scene a quick start builds follows the last room
		LoadTables();
	}

	static string Get(string path)
	{
		return http.GetStringAsync("http://127.0.0.1:" + World.Server.HttpPort + path).Result;
	}

	static GameChatTextLine[] ChatLines()
	{
		return GameObject.Find("ChatBGameObject").GetComponentsInChildren<GameChatTextLine>();
	}

	/// <summary>The Pai Gow table a quick start entered: I sit at a free seat.</summary>
	static GameChipManager Sit()
	{
		World.RunUntil(() => Application.loadedLevelName == "GameScene" && GameObject.Find("GameSceneManager") != null);
		GameChipManager chips = GameObject.Find("GameSceneManager").GetComponent<GameChipManager>();
		World.RunUntil(() => GamePlayerData.GetInstance().isInitDone && chips.chipButtonsList != null && chips.chipButtonsList.Count == 5);
		UICamera.Click(Enumerable.Range(1, 13).Select(TableScene.EmptySeat).First(s => s.activeSelf));
		World.RunUntil(() => GamePlayerData.GetInstance().selfPlayer.pos > 0);
		return chips;
	}

	[Fact]
	public void AJackpotHandPaysItsBettorsWithTheEffectAtTheSeatAndListsThem()
	{
		GameServerSettings cfg = GameServerHost.Settings;
		int point = cfg.PaiGowJackpotPoint;
		double compare = cfg.CompareSeconds;
		cfg.PaiGowJackpotPoint = 0;     // every hand wins it
		cfg.CompareSeconds = 14;        // the result shows after the coins, as it does at the program's pace
		try {
			Hall();
			UICamera.Click(GameObject.Find("QuickStartButton"));
			GameChipManager chips = Sit();
			Vector3 seat = GameConfigs.getSeatPos(GamePlayerData.GetInstance().selfPlayer.pos);
			seat.z = -200;
			// A bet on the east while the clock runs; then the effect at my seat (the lottery names every winner at the table).
			World.RunUntil(() => {
				if (GameClock.isCountingDown && int.Parse(UnityEngine.Object.FindObjectOfType<GameClock>().label.text) >= 2 && chips.myAreaTotalCoins[0] == 0) {
					UICamera.Click(BGTools.FindChild((GameObject)chips.chipButtonsList[0], "Button"));
					UICamera.Click(TableScene.Area(1));
				}
				return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Any(t => t.name == "packtot(Clone)" && t.localPosition == seat);
			}, 60);
			Assert.Equal("17", GameSceneManager.jackpotId);
			// The jackpot's list names me, with the time of the win.
			UICamera.Click(GameObject.Find("JackPot"));
			GameObject row = null;
			World.RunUntil(() => (row = GameObject.Find("StarListItem(Clone)")) != null);
			Assert.Equal(HallInfo.instance.player.nickname, BGTools.FindChild(row, "name").GetComponent<UISysFontLabel>().Text);
			Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), BGTools.FindChild(row, "time").GetComponent<UILabel>().Text);
			Assert.DoesNotContain(Debug.errors, e => e.Contains("Exception"));
		} finally {
			cfg.PaiGowJackpotPoint = point;
			cfg.CompareSeconds = compare;
		}
	}

	[Fact]
	public void ALampsAwardIsBroadcastToTheChat()
	{
		GameServerSettings cfg = GameServerHost.Settings;
		int streak = cfg.LightAwardStreak;
		double result = cfg.BaccaratResultSeconds;
		cfg.LightAwardStreak = 1;           // every win is a streak's award
		cfg.BaccaratResultSeconds = 12;     // the card animation ends before the next round, as it does at the program's pace
		try {
			Hall();
			WaitForTheOnlineList();
			string award = null;
			UICamera.Click(Row("Baccarat Middle"));
			UICamera.Click(Row("Baccarat Middle"));
			World.RunUntil(() => Application.loadedLevelName == "GameScene" && BaccaratPlayerData.GetInstance().selfPlayer.pos > 0, 20);
			// Once the table handles the socket (before, a handler of the test's would take what waits for it).
			ByteSocketHanler.onlyone.GetComponent<SocketHandler>().OnReceive += (head, body) => {
				if (head == 134230119) award = body;
			};
			BaccaratChipManager chips = GameObject.Find("GameSceneManager").GetComponent<BaccaratChipManager>();
			// A bet on the player each round, until a win brings the award and my broadcast of it comes back.
			World.RunUntil(() => {
				if (GameClock.isCountingDown && chips.myAreaTotalCoins[0] == 0 && chips.chipButtonsList.Count == 5) {
					UICamera.Click(chips.chipButtonsList[0]);
					UICamera.Click(GameObject.Find("bjlArea0"));
				}
				return award != null && ChatLines().Length > 0;
			}, 120);
			Assert.Equal(UserData.username, (MiniJSON.jsonDecode(award) as Hashtable)["username"]);
			Assert.Equal(2, ChatLines()[0].type);
		} finally {
			cfg.LightAwardStreak = streak;
			cfg.BaccaratResultSeconds = result;
		}
	}

	[Fact]
	public void GoldsCollectedFromAMailAtTheTableShowAtMySeat()
	{
		Hall();
		UICamera.Click(GameObject.Find("QuickStartButton"));
		Sit();
		int pid;
		lock (Store.Gate) pid = Store.FindByName(UserData.username).Mails[0].Pid;
		Get("/main/mail.php?ac=getgolds&pid=" + pid + "&sk=" + UserData.sessionKey);
		Player me = GamePlayerData.GetInstance().selfPlayer;
		GameObject change = me.playerGameObject.GetComponent<GameSitDownPlayerInfo>().changeCoinLabel;
		World.RunUntil(() => change.activeSelf && change.GetComponent<UILabel>().text == "+1000");
		long golds;
		lock (Store.Gate) golds = Store.FindByName(UserData.username).Golds;
		Assert.Equal(golds.ToString(), me.goldStr);
	}

	[Fact]
	public void AFullRoomIsBusyAndTheRetryEntersOnceItIsFree()
	{
		Hall(true);
		// Pai Gow Open holds one player: another is in it.
		User other;
		lock (Store.Gate) other = Store.NewGuest();
		TcpClient occupant = new TcpClient("127.0.0.1", World.Server.TablePort);
		byte[] conn = Encoding.UTF8.GetBytes("01CONN" + other.Pkey + "|113-03|3|1|8");
		occupant.GetStream().Write(BitConverter.GetBytes(conn.Length));
		occupant.GetStream().Write(conn);
		occupant.GetStream().ReadExactly(new byte[4]);
		UICamera.Click(Row("Pai Gow Open"));
		UICamera.Click(Row("Pai Gow Open"));
		World.RunUntil(() => enterReplies.Count == 1);
		Assert.Equal("2", (MiniJSON.jsonDecode(enterReplies[0]) as Hashtable)["result"].ToString());
		World.RunUntil(() => GameObject.Find("GameIPHONEMessageShowBoard(Clone)") != null);
		// When the board has gone the client tries again: busy still, until the other leaves.
		World.RunUntil(() => enterReplies.Count == 2, 15);
		occupant.Close();
		World.RunUntil(() => enterReplies.Last().Contains("\"result\":0"), 20);
		Assert.Equal("113-03", HallInfo.instance.currentRoomInfo.roomid);
	}

	[Fact]
	public void APrivateMessageToAPlayerWhoIsNotOnlineAnswersOffline()
	{
		Hall();
		WaitForTheOnlineList();
		User away;
		lock (Store.Gate) away = Store.NewGuest();
		ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().PRIVATE_SEND_MESSAGE(away.Uid, away.Username, away.Nickname, "are you there");
		World.RunUntil(() => ChatLines().Length == 1);
		Assert.Equal(LangPack.getLang("chatOffline", "對方当前不在線，請稍後聯繫"), ChatLines()[0].textLabel.GetComponent<UISysFontLabel>().Text);
	}

	[Fact]
	public void APrivateMessageToAPlayerOnlineComesBackToItsSender()
	{
		Hall();
		WaitForTheOnlineList();
		User other;
		lock (Store.Gate) other = Store.NewGuest();
		// The other player's chat connection, logged in and listed.
		using (TcpClient peer = new TcpClient("127.0.0.1", World.Server.ChatPort)) {
			peer.GetStream().Write(new NDataPack(ChatIds.UPID_CLIENT_LOGIN, 0, new ChatLogin { uid = other.Uid, username = other.Username, nickname = other.Nickname, pkey = other.Pkey }).generate(false));
			peer.GetStream().Write(new NDataPack(ChatIds.UPID_CHANGE_INFO, 0, new NChatInfo { uid = other.Uid }).generate(false));
			World.RunUntil(() => HallInfo.instance.onlineListSort.ContainsKey(other.Uid));
			ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().PRIVATE_SEND_MESSAGE(other.Uid, other.Username, other.Nickname, "are you there");
			World.RunUntil(() => ChatLines().Length == 1);
			Assert.Equal("您to[" + other.Nickname + "]:are you there", ChatLines()[0].textLabel.GetComponent<UISysFontLabel>().Text);
		}
	}

	[Fact]
	public void RoomChatAtATableEnteredByQuickStartReachesTheTable()
	{
		Hall();
		WaitForTheOnlineList();
		UICamera.Click(GameObject.Find("QuickStartButton"));
		World.RunUntil(() => Application.loadedLevelName == "GameScene" && GamePlayerData.GetInstance().isInitDone);
		UICamera.Type(GameObject.Find("Input"), "hello table");
		UICamera.Click(GameObject.Find("ChatSendButton"));
		World.RunUntil(() => ChatLines().Length == 1);
		Assert.Equal("[" + HallInfo.instance.player.nickname + "]:hello table", ChatLines()[0].textLabel.GetComponent<UISysFontLabel>().Text);
		Assert.Equal(1, ChatLines()[0].type);
	}

	[Fact]
	public void OperatorLinesShowANoticeASystemMessageAndDropATableSocket()
	{
		Hall();
		WaitForTheOnlineList();
		UICamera.Click(GameObject.Find("QuickStartButton"));
		World.RunUntil(() => Application.loadedLevelName == "GameScene" && GamePlayerData.GetInstance().isInitDone);
		Assert.Equal("sent", GameServerHost.Operator("notify Closing at midnight"));
		World.RunUntil(() => GameObject.Find("GameIPHONEMessageShowBoard(Clone)/textLabel") != null);
		Assert.Equal("Closing at midnight", GameObject.Find("GameIPHONEMessageShowBoard(Clone)/textLabel").GetComponent<UILabel>().text);
		GameServerHost.Operator("system Welcome");
		World.RunUntil(() => ChatLines().Length == 1);
		Assert.Equal("Welcome", ChatLines()[0].textLabel.GetComponent<UISysFontLabel>().Text);
		// A dropped socket: the client reconnects through the empty scene and enters again.
		Assert.Equal("dropped " + UserData.username, GameServerHost.Operator("drop " + UserData.username));
		World.RunUntil(() => enterReplies.Count == 2, 15);
		Assert.Contains("empty", Engine.levelRequests);
	}

	[Fact]
	public void ALockedAccountsNextLoginShowsTheLockTip()
	{
		string token = (((Hashtable)MiniJSON.jsonDecode(Get("/api/user/register?email=locked@example.com&password=pw")))["data"] as Hashtable)["access_token"].ToString();
		string name = ((Hashtable)MiniJSON.jsonDecode(Get("/facebook/mobile.php?access_token=" + token)))["username"].ToString();
		Assert.Equal("locked " + name, GameServerHost.Operator("lock " + name));
		StartAt("pc");
		CyradorRegLoginManager.cyradorAccess_token = token;
		UICamera.Click(GameObject.Find("GuestButton"));
		World.RunUntil(() => LockAccountManager.state == "2");
		Assert.Equal(name.Substring(5), LockAccountManager.uid);
		Engine.Step();
		Assert.EndsWith("locked by the operator.", AlertText());
	}
}
