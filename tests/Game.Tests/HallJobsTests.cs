/*
 * Shared setup for the hall and login tests, and the tests themselves. HallTestBase resets the
 * world before and after each test and loads every requested scene except the "GameScene" ones
 * until LoadTables widens the loader. LoginAsGuest starts at the first scene, logs in through the
 * guest button and subscribes RecordEnterReply to the game socket; LoadTables, called after it,
 * moves that recording onto the client's log lines. enterReplies, filled either way, is what the
 * room-entering tests wait on. LoginRulesTests uses no base, so it calls World.Reset itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

/// <summary>
/// What the hall and panel tests share: the server stand-in, and the program's scenes (phones load
/// the 960x640 ones) but the table's, which the table tests build.
/// </summary>
public abstract class HallTestBase : IDisposable
{
	/// <summary>
	/// Bodies of the entering replies, in arrival order. Tests poll its Count, so each reply must
	/// be recorded exactly once.
	/// </summary>
	protected readonly List<string> enterReplies = new List<string>();

	/// <summary>
	/// xUnit builds a fresh instance per test, so this reset and the one in Dispose bracket each
	/// test.
	/// </summary>
	protected HallTestBase()
	{
		World.Reset();
		// Both carousel and list selections go back to -1, the value
		// QuitInTheHallClosesTheSocketsAndGoesBackToLogin expects after a quit.
		TableInfoItem.currentIndex = newcoverflow.currentIndex = -1;
		var s = World.Server;
		// A "GameScene..." request is dropped here, yet tests still find it in
		// Engine.levelRequests and Application.loadedLevelName; nothing of the table is built
		// until LoadTables.
		Engine.sceneLoader = name => { if (!name.StartsWith("GameScene")) Scenes.Load(name); };
		// No auto-login: the version check's answer would log in a second time.
		PlayerPrefs.SetInt("autoLogin", 0);
	}

	/// <summary>
	/// Resets again so a test's sockets, scenes and statics do not carry into the next test.
	/// </summary>
	public void Dispose()
	{
		World.Reset();
	}

	/// <summary>
	/// Returns null while no alert clone exists, so tests can poll it with World.RunUntil until a
	/// title appears.
	/// </summary>
	protected static string AlertText()
	{
		GameObject alert = GameObject.Find("FPanel-Alert(Clone)");
		return alert == null ? null : alert.transform.FindChild("Title").GetComponent<UILabel>().text;
	}

	/// <summary>
	/// The platform must be set before the build, since the build loads the first scene for that
	/// platform; one Step then runs its first frame.
	/// </summary>
	protected static void StartAt(string platform)
	{
		Scenes.SetPlatform(platform);
		Engine.Build(() => Scenes.Load(Scenes.FirstScene));
		Engine.Step();
	}

	/// <summary>The hall, without the daily bonus it opens by itself 50 frames in (it adds golds).</summary>
	protected void LoginAsGuest(bool phone = false)
	{
		StartAt(phone ? "phone" : "pc");
		UICamera.Click(GameObject.Find("GuestButton"));
		// Both must hold: the hall scene is loaded and the program counts itself as in the hall.
		World.RunUntil(() => Application.loadedLevelName.StartsWith("HallScene") && Global.isInHall());
		Engine.Step();
		UnityEngine.Object.Destroy(GameObject.Find("FreeGoldsButton"));
		// The game socket's answers to entering a room.
		ByteSocketHanler.onlyone.GetComponent<SocketHandler>().OnReceive += RecordEnterReply;
	}

	/// <summary>
	/// Only replies under this one head are kept; every other message on the socket is ignored.
	/// </summary>
	void RecordEnterReply(int head, string body)
	{
		if (head == 134230529) enterReplies.Add(body);
	}

	/// <summary>
	/// From the hall on, the table scenes too, as the program loads them. The answers to entering
	/// are then read from the line the client logs of each message it handles: a handler on the
	/// socket would take the messages that wait in the hall for the table's own handler.
	/// </summary>
	protected void LoadTables()
	{
		// Unsubscribing first keeps a reply from being counted twice, by the socket and by the
		// log. If LoginAsGuest never subscribed, removing the handler does nothing.
		ByteSocketHanler.onlyone.GetComponent<SocketHandler>().OnReceive -= RecordEnterReply;
		// The head is nine characters long, so a logged line "134230529{...}" yields just the body
		// "{...}" with nothing between them.
		Debug.output = new LogLines(line => { if (line.StartsWith("134230529")) RecordEnterReply(134230529, line.Substring(9)); });
		// From here on, "GameScene..." requests are built too.
		Engine.sceneLoader = Scenes.Load;
	}

	/// <summary>
	/// Only text passed to WriteLine(string) reaches the callback, one call per line. Encoding is
	/// overridden only because TextWriter requires it.
	/// </summary>
	class LogLines : System.IO.TextWriter
	{
		readonly Action<string> each;
		public LogLines(Action<string> each) { this.each = each; }
		public override System.Text.Encoding Encoding { get { return System.Text.Encoding.UTF8; } }
		public override void WriteLine(string line) { each(line); }
	}

	/// <summary>
	/// A test's own call on the stand-in: a player given what the test needs (his user's state, which
	/// only a purchase would set), logged in through the guest button under his account's token.
	/// </summary>
	protected User LoginAs(Action<User> bought, bool phone = false)
	{
		// The guest is created, adjusted by bought and registered under its token in one lock, so
		// the server never sees the guest half set up.
		User u;
		lock (Store.Gate) {
			u = Store.NewGuest();
			bought(u);
			// The token is "at" plus the Uid, e.g. "at42" for Uid 42. The same string is put on
			// the client next, so the guest button logs into this user.
			Store.TokenUser["at" + u.Uid] = u.Uid;
		}
		CyradorRegLoginManager.cyradorAccess_token = "at" + u.Uid;
		LoginAsGuest(phone);
		return u;
	}

	/// <summary>The chat server's list of who is online, with this player in it.</summary>
	protected static void WaitForTheOnlineList()
	{
		// Waits for the player's own uid in the sorted online list; the extra Step lets one frame
		// run after it arrives.
		World.RunUntil(() => HallInfo.instance.onlineListSort.ContainsKey(HallInfo.instance.player.uid));
		Engine.Step();
	}

	/// <summary>
	/// Matches on the row's shown name and returns the first match, or null when no row has that
	/// name.
	/// </summary>
	protected static GameObject Row(string tableName)
	{
		foreach (TableInfoItem item in TableInfoItem.items)
			if (item.nameLabel.text == tableName) return item.gameObject;
		return null;
	}

}

// The login and hall jobs.
public class HallJobsTests : HallTestBase
{
	[Fact]
	public void GuestLoginGoesThroughTheProgressSceneToTheHall()
	{
		// A start after an earlier one: the login scene keeps the game language that one saved.
		IpadlocaleManager.currentCountry = IpadlocaleManager.Country.NONE;
		// The language is saved before StartAt, so the login scene reads it at start and the test
		// checks it survives the login.
		PlayerPrefs.SetString("Lang3", LangPack.Lang_en_US);
		LoginAsGuest();
		Assert.Equal(LangPack.Lang_en_US, LangPack.GameSettingLang);
		Assert.Equal(new[] { "LoginProgress", "HallScene" }, Engine.levelRequests.ToArray());
		Assert.True(HallInfo.instance.player.uid > 0);
		Assert.Equal(7, HallInfo.instance.roomlist.Count);
		// The config's room ids: roomtype, index, rid and the table's two digits.
		Assert.Equal("Pai Gow Middle", RoomData.FindRoomByID("11201").tableName);
		Assert.Equal(new[] { 2, 3, 4, 5, 6 }, RoomData.FindRoomByRoomID("112-02").coinsIndexList.ToArray());
		Assert.Equal(World.Server.TablePort, ((RoomServiceInfo)RoomData.roomServices[0]).port);
		Assert.Same(GameObject.Find("Panel"), LoginSceneManager.rootPanel);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LoginReplyWithAnErrorReturnsToLoginWithTheServersMessage()
	{
		// This token was never put in Store.TokenUser, so the login fails with the server's
		// message.
		CyradorRegLoginManager.cyradorAccess_token = "atNeverIssued";
		StartAt("pc");
		UICamera.Click(GameObject.Find("GuestButton"));
		World.RunUntil(() => AlertText() != null);
		Assert.Equal("Invalid access token", AlertText());
		Assert.Equal(new[] { "LoginProgress", "Login" }, Engine.levelRequests.ToArray());
		// A failed login leaves the session key as an empty string, not null.
		Assert.Equal(string.Empty, UserData.sessionKey);
	}

	[Fact]
	public void ATableChosenInTheListIsEnteredWithItsConn()
	{
		LoginAsGuest();
		GameObject row = Row("Pai Gow Middle");
		// The first click only highlights the row; entering takes a second click on the same row.
		UICamera.Click(row);
		Assert.True(row.GetComponent<TableInfoItem>().highlight.activeSelf);
		Assert.DoesNotContain("GameScene", Engine.levelRequests);
		UICamera.Click(row);
		World.RunUntil(() => enterReplies.Count > 0);
		// The reply body is JSON; MiniJSON decodes it into a Hashtable keyed by field name.
		Hashtable reply = MiniJSON.jsonDecode(enterReplies[0]) as Hashtable;
		Assert.Equal("0", reply["result"].ToString());
		Assert.Equal("112-02", reply["roomid"]);
		Assert.Equal("112-02", HallInfo.instance.currentRoomInfo.roomid);
		Assert.Equal("GameScene", Engine.levelRequests[Engine.levelRequests.Count - 1]);
	}

	[Fact]
	public void TheOnlineListShowsThePlayersOnTheChatServerAndTheFriendsAmongThem()
	{
		LoginAsGuest();
		string nickname = HallInfo.instance.player.nickname;
		GameObject list = GameObject.Find("OnlineList");
		WaitForTheOnlineList();
		Assert.Contains(list.GetComponentsInChildren<FriendInfoitem>(), i => i.nameLabel.text == nickname);
		GameObject friendsTab = GameObject.Find("OnlineFriendsButton");
		UICamera.Click(friendsTab);
		Assert.Empty(list.GetComponentsInChildren<FriendInfoitem>());
		Assert.Equal("hallScene_onlineListActivity", friendsTab.GetComponentInChildren<UISprite>().spriteName);
		UICamera.Click(GameObject.Find("OnlinePlayerButton"));
		Assert.NotEmpty(list.GetComponentsInChildren<FriendInfoitem>());
	}

	[Fact]
	public void HallChatComesBackOnTheBoardUnderTheSendersName()
	{
		LoginAsGuest();
		WaitForTheOnlineList();
		UICamera.Type(GameObject.Find("Input"), "hello all");
		UICamera.Click(GameObject.Find("ChatSendButton"));
		World.RunUntil(() => GameObject.Find("ChatBGameObject").GetComponentsInChildren<GameChatTextLine>().Length > 0);
		GameChatTextLine line = GameObject.Find("ChatBGameObject").GetComponentInChildren<GameChatTextLine>();
		Assert.Equal("[" + HallInfo.instance.player.nickname + "]:hello all", line.textLabel.GetComponent<UISysFontLabel>().Text);
		Assert.Equal(2, line.type);
	}

	[Fact]
	public void QuickStartJoinsATableAgainAfterTheWayBackToTheHall()
	{
		LoginAsGuest();
		UICamera.Click(GameObject.Find("QuickStartButton"));
		World.RunUntil(() => enterReplies.Count == 1);
		Assert.Equal("GameScene", Application.loadedLevelName);
		// The base's loader built no game scene, so an object named GameSceneManager is put in
		// objOnlyInGame before Quit runs.
		InstancesInGame.objOnlyInGame = new GameObject("GameSceneManager");
		QuitButtonScript.Quit();
		World.RunUntil(() => Global.isInHall());
		Engine.Step();
		UICamera.Click(GameObject.Find("QuickStartButton"));
		World.RunUntil(() => enterReplies.Count == 2);
		Assert.Equal("0", (MiniJSON.jsonDecode(enterReplies[1]) as Hashtable)["result"].ToString());
	}

	[Fact]
	public void QuitInTheHallClosesTheSocketsAndGoesBackToLogin()
	{
		LoginAsGuest();
		GameObject sockets = ByteSocketHanler.onlyone;
		UICamera.Click(GameObject.Find("QuitButton"));
		Engine.Step();
		Assert.Equal("Login", Application.loadedLevelName);
		// Unity's == reports a destroyed object as null, so the reference held from before the
		// click compares null once the sockets are gone.
		Assert.True(sockets == null && ByteSocketHanler.onlyone == null);
		Assert.Empty(HallInfo.instance.roomlist);
		Assert.Equal(-1, TableInfoItem.currentIndex);
	}

	[Fact]
	public void ARoomThePlayerCannotAffordIsNotEntered()
	{
		LoginAsGuest();
		RoomInfo before = HallInfo.instance.currentRoomInfo;
		GameObject row = Row("Pai Gow VIP");
		// The lock icon is already shown on the VIP room before any click.
		Assert.True(row.GetComponent<TableInfoItem>().ilock.gameObject.activeSelf);
		UICamera.Click(row);
		UICamera.Click(row);
		Engine.Step();
		Assert.Equal(LangPack.getLang("chip_not_enough_room"), AlertText());
		Assert.Same(before, HallInfo.instance.currentRoomInfo);
		Assert.DoesNotContain("GameScene", Engine.levelRequests);
	}

	[Fact]
	public void ATableTappedInTheCarouselIsTurnedToAndShowsItsTerms()
	{
		LoginAsGuest(true);
		newcoverflow flow = GameObject.Find("CoverFlow").GetComponent<newcoverflow>();
		Engine.Run(0.5f);
		UICamera.Click(flow.desks[2].transform.FindChild("Table").gameObject);
		Assert.Equal(2, newcoverflow.currentIndex);
		Assert.True(Row(HallInfo.instance.roomlist[2].tableName).GetComponent<TableInfoItem>().highlight.activeSelf);
		UILabel info = flow.desks[2].GetComponent<TableShowController>().infoLabel;
		Assert.True(info.gameObject.activeSelf);
		// The carousel's info line is filled from the language pack with "0" and "100,000" for
		// this room.
		Assert.Equal(string.Format(LangPack.getLang("enter_room_info"), "0", "100,000"), info.text);
		Assert.False(flow.desks[1].GetComponent<TableShowController>().infoLabel.gameObject.activeSelf);
		// An alert opened over the hall hides the tapped desk.
		FPAlertDialog.show(null, "", FPAlertDialog.AlertStyle.Message, "covering");
		Assert.False(flow.desks[2].activeSelf);
	}

	[Fact]
	public void ARowFollowsItsRoomsPlayersOnline()
	{
		LoginAsGuest();
		RoomInfo room = HallInfo.instance.roomlist[0];
		TableInfoItem row = Row(room.tableName).GetComponent<TableInfoItem>();
		// No frame runs between the change and the check, so the row reflects the room's count
		// with no update pass.
		room.onlineNum = 3;
		Assert.Equal("3/" + room.onlineMaxNum, row.onlineLabel.text);
		Assert.Equal(LangPack.getLang("busy"), row.stateLabel.text);
		room.onlineNum = room.onlineMaxNum;
		Assert.Equal(LangPack.getLang("full"), row.stateLabel.text);
	}

	[Fact]
	public void AClientOlderThanTheNewestVersionIsOfferedTheUpdate()
	{
		// Both settings are static and shared across tests; the finally block puts them back even
		// if an assert fails.
		GameServerHost.Settings.NewestVersion = "1.10";
		Configs.version = "1.9";
		try {
			StartAt("pc");
			World.RunUntil(() => GameObject.Find("FPanel-Update(Clone)") != null);
			Assert.Equal("Version 1.10 is out. Please update to keep playing.", GameObject.Find("FPanel-Update(Clone)/Content").GetComponent<UILabel>().text);
			UICamera.Click(GameObject.Find("ButtonUpdate"));
			Assert.Contains("http://www.pokerweb.example/download", Application.openedUrls);
		} finally {
			GameServerHost.Settings.NewestVersion = null;
			Configs.version = null;
		}
	}

	[Fact]
	public void AnItemThrownAtATableCostsItsPriceAndOneHeCannotPayForIsRefused()
	{
		User u = TableScene.SignIn();
		TableScene.PaiGow();
		SocketHandler.QuickJoinGame();
		World.RunUntil(() => GamePlayerData.GetInstance().isInitDone);
		Player me = GamePlayerData.GetInstance().selfPlayer;
		// The first empty seat among 1 to 13, so the click always targets a free seat.
		int seat = Enumerable.Range(1, 13).First(i => GamePlayerData.GetInstance().getPlayer(i) == null);
		UICamera.Click(TableScene.EmptySeat(seat));
		World.RunUntil(() => me.pos == seat);
		// A crown costs 10 stones (he has none), a rose 1000 chips and gives a charm.
		SocketHandler.onlyone.sendUseItem(6, u.Username);
		SocketHandler.onlyone.sendUseItem(1, u.Username);
		// Only the rose can change charms, so waiting on charms also confirms the crown was
		// refused. Golds: 200000 - 1000 = 199000.
		World.RunUntil(() => me.charms != 0);
		Assert.Equal(1, me.charms);
		Assert.Equal(200000 - 1000, u.Golds);
	}
}

// The rules under the login.
public class LoginRulesTests
{
	[Fact]
	public void ALoginReplyGivesTheSessionAndAReplyThatIsNoObjectLeavesItEmpty()
	{
		UserData.analyzeLoginInfo("{\"param\":\"/main/config.php?sk=k1\",\"sessionKey\":\"k1\",\"username\":\"guest1\",\"pkey\":\"p1\"}");
		Assert.Equal(new[] { "/main/config.php?sk=k1", "k1", "guest1", "p1" }, new[] { UserData.param, UserData.sessionKey, UserData.username, UserData.pkey });
		// Text that is not a JSON object clears param, sessionKey and username to empty strings.
		UserData.analyzeLoginInfo("{not json");
		Assert.Equal(new[] { "", "", "" }, new[] { UserData.param, UserData.sessionKey, UserData.username });
	}

	[Fact]
	public void ADelayedCallRunsOnItsFrameUnlessItsOwnerIsGone()
	{
		// LoginRulesTests has no base class, so this test resets the world itself, at the start
		// and at the end.
		World.Reset();
		int calls = 0;
		MonoBehaviour owner = new GameObject("Owner").AddComponent<UISprite>();
		// Trace: both calls are due on the third frame; the owner is destroyed first, so only the
		// +1 runs. After two Steps calls is 0, after the third it is 1.
		FrameDelayCall.Add(() => calls++, 3);
		FrameDelayCall.Add(() => calls += 10, 3, owner);
		UnityEngine.Object.Destroy(owner.gameObject);
		Engine.Step();
		Engine.Step();
		Assert.Equal(0, calls);
		Engine.Step();
		Assert.Equal(1, calls);
		// The call is timed, not framed: after 1.9 seconds it has not run; a further 0.2 seconds,
		// 2.1 in all, passes the 2-second mark and calls reaches 2.
		FrameDelayCall.AddTime(() => calls++, 2);
		Engine.Run(1.9f);
		Assert.Equal(1, calls);
		Engine.Run(0.2f);
		Assert.Equal(2, calls);
		World.Reset();
	}
}

// The hall's start, the phone's card and chat, the notice board, the login screen.
public class HallStartAndChatTests : HallTestBase
{
	[Fact]
	public void TheHallOffersANewPlayerTheFreeVipTrial()
	{
		LoginAsGuest();
		Assert.True(HallGetVipControl.showvip);
		UICamera.Click(GameObject.Find("Vip_panel(Clone)/GetVip"));
		World.RunUntil(() => AlertText() == LangPack.getLang("getvip_success", ""));
		World.RunUntil(() => HallInfo.instance.player.vip == 1);
		Assert.Null(GameObject.Find("Vip_panel(Clone)"));
		Assert.False(HallGetVipControl.showvip);
	}

	[Fact]
	public void TheDailyTasksShowTheServersCountsOnTheFirstOpening()
	{
		LoginAsGuest();
		// The count is set on the server's user before the panel opens, so the first opening must
		// fetch it from the server and show "3/10".
		GameServer.Store.FindByUid(HallInfo.instance.player.uid).TaskRounds = 3;
		GameDailyTaskMgr tasks = GameObject.Find("DailyTask").GetComponent<GameDailyTaskMgr>();
		UICamera.Click(GameObject.Find("DailyTaskButton"));
		World.RunUntil(() => tasks.dialogBox.activeSelf);
		Assert.Equal("3/10", tasks.roundBtn.transform.Find("Label").GetComponent<UILabel>().text);
		Assert.Equal("0/5", tasks.winBtn.transform.Find("Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void APhonesPlayerCardFromTheOnlineListFillsAndStartsAPrivateChat()
	{
		LoginAsGuest(true);
		WaitForTheOnlineList();
		Player me = HallInfo.instance.player;
		UICamera.Click(GameObject.Find("OnlineItem(Clone)"));
		Engine.Step();
		CommonIPHONEPlayerInfoPanel card = CommonIPHONEPlayerInfoPanel.insance;
		World.RunUntil(() => card._nickname == me.nickname);
		// "N0" formats with group separators and no decimals in the current culture.
		Assert.Equal(me.golds.ToString("N0"), card.transform.Find("MoneyLabel").GetComponent<UILabel>().text);
		UICamera.Click(card.addChat.gameObject);
		FloatChatManager chat = GameObject.Find("ChatPanel").GetComponent<FloatChatManager>();
		Assert.Equal(new object[] { me.uid, me.nickname }, new object[] { chat.toUid, chat.toNickname });
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ANoticeInTheHallShowsOnTheBoardAndTheChatGoesOn()
	{
		LoginAsGuest();
		ChatDataHandler chat = ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>();
		chat.onReceive(Pack(ChatIds.UPID_CHAT_NOTIFY, new NChatNotify { msg = "Maintenance at noon" }));
		GameObject board = GameObject.Find("GameIPHONEMessageShowBoard(Clone)");
		Assert.Equal("Maintenance at noon", board.GetComponent<GameIPHONEMessageShowBoard>().textLabel.GetComponent<UILabel>().text);
		// The jackpot line a room's broadcast brings, in the language pack's words.
		NChatMsg jackpot = new NChatMsg { type = NChatMsg.TYPE_GAME_BROADCAST, fromid = 7, fromnick = "Lucky", msg = "{\"cmd\":\"broadcastJackpot\",\"roomid\":\"11201\",\"golds\":\"50000\"}" };
		chat.onReceive(Pack(ChatIds.UPID_CHAT, jackpot));
		GameChatTextLine line = GameObject.Find("ChatBGameObject").GetComponentInChildren<GameChatTextLine>();
		// The expected text is built the way the client builds it: the language-pack line
		// formatted with sender, room name and golds, then passed through ToDBC.
		Assert.Equal(BanjiaoQuanjiaoTool.ToDBC(string.Format(LangPack.getLang("show_lotter_to_broadcast", ""), "Lucky", "Pai Gow Middle", "50000")), line.textLabel.GetComponent<UISysFontLabel>().Text);
		Assert.Contains("Lucky", line.textLabel.GetComponent<UISysFontLabel>().Text);
		// A notice that comes while the board slides out, its notice shown, waits for a new board.
		Engine.Run(2.5f);
		chat.onReceive(Pack(ChatIds.UPID_CHAT_NOTIFY, new NChatNotify { msg = "Back at one" }));
		Engine.Run(1f);
		// Unity's == makes the destroyed first board compare null; a new clone must carry the
		// second notice.
		Assert.True(board == null);
		board = GameObject.Find("GameIPHONEMessageShowBoard(Clone)");
		Assert.Equal("Back at one", board.GetComponent<GameIPHONEMessageShowBoard>().textLabel.GetComponent<UILabel>().text);
		Assert.Empty(Debug.errors);
	}

	static NDataPack Pack(short type, NDataObject body)
	{
		NDataPack pack = new NDataPack(type, 0, body);
		// The pack's body stream sits at its end after writing; rewinding to 0 lets onReceive read
		// the body from its start.
		pack.body().Position = 0;
		return pack;
	}

	[Fact]
	public void AQuickLineOfThePhonesChatIsSentToTheHall()
	{
		LoginAsGuest(true);
		WaitForTheOnlineList();
		// Clears the input first so the quick message is the only text sent.
		UICamera.Type(GameObject.Find("FloatChatInput"), "");
		UICamera.Click(GameObject.Find("QuickChat/Grid/QuickMsg1"));
		GameObject list = GameObject.Find("ChatList");
		World.RunUntil(() => list.GetComponentsInChildren<FloatChatLine>().Length > 0);
		Assert.Contains("Good luck!", list.GetComponentInChildren<FloatChatLine>().textLabel.text);
		Assert.False(GameObject.Find("ChatPanel").GetComponent<FloatChatManager>().quickChat.activeSelf);
	}

	[Fact]
	public void ThePaiGowTablesChatWidensAndNarrowsAgain()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		HallGameChatManager chat = GameObject.Find("ChatBGameObject").GetComponent<HallGameChatManager>();
		Engine.Step();
		GameObject button = GameObject.Find("ChatDetailButton");
		UICamera.Click(button);
		Assert.True(chat.chatDetail.activeSelf);
		Assert.Equal("gameScene_chatB_button", button.GetComponent<GameChatDetailButton>().backgroundSprite.GetComponent<UISprite>().spriteName);
		UICamera.Click(button);
		Assert.False(chat.chatDetail.activeSelf);
		TableScene.NoExceptions();
	}

	[Fact]
	public void APhonesLoginScreenShowsItsVersionAndTheBackKeyClosesTheAccountForm()
	{
		StartAt("phone");
		Assert.Equal("Ver 1.0.0", GameObject.Find("VersionLabel").GetComponent<UILabel>().text);
		Assert.Equal("android", Configs.devicetype);
		UICamera.Click(GameObject.Find("LocalButton"));
		Assert.Equal(LangPack.getLang("comingsoon", ""), AlertText());
		UnityEngine.Object.Destroy(GameObject.Find("FPanel-Alert(Clone)"));
		UICamera.Click(GameObject.Find("AccountButton"));
		Engine.Step();
		Assert.NotNull(GameObject.Find("FPanel-RegLogin(Clone)"));
		// Escape on the phone closes the account form only; the program must not request a quit.
		Commands.Run("key Escape", Time.time);
		Engine.Run(1f);
		Assert.Null(GameObject.Find("FPanel-RegLogin(Clone)"));
		Assert.False(Application.quitRequested);
	}
}
