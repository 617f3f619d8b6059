using System;
using System.Collections;
using System.Collections.Generic;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

/// <summary>
/// What the hall and panel tests share: the server stand-in, and the login, progress and hall
/// scenes' objects built as the game's scene files hold them (phones load the 960x640 scenes).
/// </summary>
public abstract class HallTestBase : IDisposable
{
	protected GameObject guestButton, tableList, sockets, onlineButton, friendsTab, chatInput, quickStart;
	protected readonly List<string> enterReplies = new List<string>();

	protected HallTestBase()
	{
		World.Reset();
		TableInfoItem.currentIndex = -1;
		var s = World.Server;
		Engine.sceneLoader = Scene;
		Resources.Register("Profabs/FunctionPanel/SettingPanel/FPanel-Alert", AlertPrefab);
		// No auto-login: the version check's answer would log in a second time.
		PlayerPrefs.SetInt("autoLogin", 0);
	}

	public void Dispose()
	{
		World.Reset();
	}

	protected static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	protected static GameObject AlertPrefab()
	{
		GameObject alert = Obj("FPanel-Alert");
		alert.AddComponent<FPAlertDialog>();
		alert.AddComponent<FPanelHelper>();
		alert.AddComponent<FPanelHelperSingle>();
		Obj("ButtonSure", alert).AddComponent<UIButtonMessage>();
		Obj("ButtonCancel", alert);
		Label("Title", alert);
		Label("Head", alert);
		Obj("alertIcon", alert);
		return alert;
	}

	protected static string AlertText()
	{
		GameObject alert = GameObject.Find("FPanel-Alert(Clone)");
		return alert == null ? null : alert.transform.FindChild("Title").GetComponent<UILabel>().text;
	}

	/// <summary>The scenes' root objects, as the scene files hold them.</summary>
	protected virtual void Scene(string name)
	{
		switch (name.Replace("960x640", "")) {
		case "Login":
			Obj("Panel");
			Obj("Anchor", Obj("Camera"));
			Obj("Login").AddComponent<LoginSceneManager>();
			guestButton = Obj("GuestButton");
			guestButton.AddComponent<GuestButtonScript>();
			break;
		case "LoginProgress":
			Obj("ProgressBar").AddComponent<UISlider>();
			break;
		case "HallScene":
			Obj("Panel");
			Obj("Anchor", Obj("Camera"));
			Obj("HallSceneManager").AddComponent<HallSceneManager>();
			if (ByteSocketHanler.onlyone == null) {
				sockets = Obj("Sockets");
				sockets.AddComponent<ByteSocketHanler>();
				sockets.AddComponent<ChatDataHandler>();
				sockets.AddComponent<SocketHandler>().OnReceive += (head, body) => {
					if (head == 134230529) enterReplies.Add(body);
				};
			}
			Obj("LockedCheckbox").AddComponent<UICheckbox>().startsChecked = true;
			tableList = Obj(Base.IOS_IPHONE ? "HallManage" : "TableInfoListGameObject");
			TabelInfoScript list = tableList.AddComponent<TabelInfoScript>();
			list.panel = Obj("Header", tableList);
			list.ListViewPanel = Obj("List", tableList);
			list.ListViewPanel.AddComponent<UIGrid>();
			list.TableInfoButton = Engine.BuildAsset(() => {
				GameObject header = Obj("TableInfoButton");
				header.AddComponent<TableInfoButtonsScript>();
				Label("UISysFontLabel", header);
				return header;
			});
			list.TableInfo = Engine.BuildAsset(RowPrefab);

			onlineButton = Obj("OnlinePlayerButton");
			Obj("Sprite", onlineButton).AddComponent<UISprite>();
			OnLinePlayerScript online = onlineButton.AddComponent<OnLinePlayerScript>();
			online.listpanel = Obj("OnlineList");
			online.grid = Obj("FriendSelectPlane", online.listpanel).AddComponent<UIGrid>();
			online.grid.gameObject.AddComponent<UWhereToStopOnChild>();
			online.tmpObject = Engine.BuildAsset(() => {
				GameObject item = Obj("OnlineItem");
				FriendInfoitem info = item.AddComponent<FriendInfoitem>();
				info.nameLabel = Label("Name", item);
				info.levelLabel = Label("Level", item);
				return item;
			});
			friendsTab = Obj("FriendsButton");
			Obj("Sprite", friendsTab).AddComponent<UISprite>();
			friendsTab.AddComponent<OnLineFriendsScript>();

			GameObject board = Obj("ChatBGameObject");
			HallGameChatManager chat = board.AddComponent<HallGameChatManager>();
			Obj("ChatBPanel", board).AddComponent<UIDraggablePanel>();
			chat.chatTextGrid = Obj("Grid", GameObject.Find("ChatBPanel"));
			chat.chatTextGrid.AddComponent<UIGrid>();
			chat.chatTextLinePrefab = Engine.BuildAsset(() => {
				GameObject line = Obj("HallGameChatTextLine");
				line.AddComponent<UIDragPanelContents>();
				GameChatTextLine l = line.AddComponent<GameChatTextLine>();
				l.textLabel = Obj("Text", line);
				l.textLabel.AddComponent<UISysFontLabel>();
				l.nameLabel = Obj("Name", line);
				l.nameLabel.AddComponent<UISysFontLabel>();
				return line;
			});
			chatInput = Obj("Input");
			Label("UISysFontLabel", chatInput);
			SendButtonScript send = Obj("ChatSendButton").AddComponent<SendButtonScript>();
			send.chatText = GameObject.Find("Input/UISysFontLabel") ?? chatInput.transform.FindChild("UISysFontLabel").gameObject;

			quickStart = Obj("QuickStart");
			quickStart.AddComponent<QuickStartButtonScript>();
			Obj("Quit").AddComponent<QuitButtonScript>();
			break;
		}
	}

	static GameObject RowPrefab()
	{
		GameObject row = Obj("TableInfo");
		TableInfoItem item = row.AddComponent<TableInfoItem>();
		item.idLabel = Label("Id", row);
		item.nameLabel = Label("Name", row);
		item.betLeastLabel = Label("BetLeast", row);
		item.baseChipLabel = Label("BaseChip", row);
		item.minBossLabel = Label("MinBoss", row);
		item.onlineLabel = Label("Online", row);
		item.stateLabel = Label("State", row);
		item.ilock = Obj("Roomlock", row).AddComponent<UISprite>();
		item.highlight = Obj("Highlight", row);
		return row;
	}

	protected void LoginAsGuest(bool phone = false)
	{
		if (phone) {
			Application.platform = RuntimePlatform.Android;
			Screen.width = 960;
			Screen.height = 640;
		}
		Engine.Build(() => Scene("Login"));
		Engine.Step();
		UICamera.Click(guestButton);
		World.RunUntil(() => Application.loadedLevelName.StartsWith("HallScene") && Global.isInHall());
		Engine.Step();
	}

	/// <summary>The chat server's list of who is online, with this player in it.</summary>
	protected static void WaitForTheOnlineList()
	{
		World.RunUntil(() => HallInfo.instance.onlineListSort.ContainsKey(HallInfo.instance.player.uid));
		Engine.Step();
	}

	protected static GameObject Row(string tableName)
	{
		foreach (TableInfoItem item in TableInfoItem.items)
			if (item.nameLabel.text == tableName) return item.gameObject;
		return null;
	}

}

// The login and hall jobs (JOBS.md 2.1-2.3).
public class HallJobsTests : HallTestBase
{
	[Fact]
	public void GuestLoginGoesThroughTheProgressSceneToTheHall()
	{
		LoginAsGuest();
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
		CyradorRegLoginManager.cyradorAccess_token = "atNeverIssued";
		Engine.Build(() => Scene("Login"));
		Engine.Step();
		UICamera.Click(guestButton);
		World.RunUntil(() => AlertText() != null);
		Assert.Equal("Invalid access token", AlertText());
		Assert.Equal(new[] { "LoginProgress", "Login" }, Engine.levelRequests.ToArray());
		Assert.Equal(string.Empty, UserData.sessionKey);
	}

	[Fact]
	public void ATableChosenInTheListIsEnteredWithItsConn()
	{
		LoginAsGuest();
		GameObject row = Row("Pai Gow Middle");
		UICamera.Click(row);
		Assert.True(row.GetComponent<TableInfoItem>().highlight.activeSelf);
		Assert.DoesNotContain("GameScene", Engine.levelRequests);
		UICamera.Click(row);
		World.RunUntil(() => enterReplies.Count > 0);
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
		UICamera.Click(friendsTab);
		Assert.Empty(list.GetComponentsInChildren<FriendInfoitem>());
		Assert.Equal("hallScene_onlineListActivity", friendsTab.GetComponentInChildren<UISprite>().spriteName);
		UICamera.Click(onlineButton);
		Assert.NotEmpty(list.GetComponentsInChildren<FriendInfoitem>());
	}

	[Fact]
	public void HallChatComesBackOnTheBoardUnderTheSendersName()
	{
		LoginAsGuest();
		WaitForTheOnlineList();
		chatInput.GetComponentInChildren<UILabel>().text = "hello all";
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
		UICamera.Click(quickStart);
		World.RunUntil(() => enterReplies.Count == 1);
		Assert.Equal("GameScene", Application.loadedLevelName);
		InstancesInGame.objOnlyInGame = Obj("GameSceneManager");
		QuitButtonScript.Quit();
		World.RunUntil(() => Global.isInHall());
		Engine.Step();
		UICamera.Click(quickStart);
		World.RunUntil(() => enterReplies.Count == 2);
		Assert.Equal("0", (MiniJSON.jsonDecode(enterReplies[1]) as Hashtable)["result"].ToString());
	}

	[Fact]
	public void QuitInTheHallClosesTheSocketsAndGoesBackToLogin()
	{
		LoginAsGuest();
		UICamera.Click(GameObject.Find("Quit"));
		Engine.Step();
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.Null(ByteSocketHanler.onlyone);
		Assert.Empty(HallInfo.instance.roomlist);
		Assert.Equal(-1, TableInfoItem.currentIndex);
	}

	[Fact]
	public void ARoomThePlayerCannotAffordIsNotEntered()
	{
		LoginAsGuest();
		GameObject row = Row("Pai Gow VIP");
		Assert.True(row.GetComponent<TableInfoItem>().ilock.gameObject.activeSelf);
		UICamera.Click(row);
		UICamera.Click(row);
		Engine.Step();
		Assert.Equal(LangPack.getLang("chip_not_enough_room"), AlertText());
		Assert.Null(HallInfo.instance.currentRoomInfo);
		Assert.DoesNotContain("GameScene", Engine.levelRequests);
	}

	[Fact]
	public void ATableTappedInTheCarouselIsTurnedToAndShowsItsTerms()
	{
		LoginAsGuest();
		newcoverflow.currentIndex = -1;
		GameObject cover = Obj("CoverFlow");
		newcoverflow flow = cover.AddComponent<newcoverflow>();
		flow.Panel = Obj("Tables", cover);
		flow.desk = Engine.BuildAsset(() => {
			GameObject desk = Obj("Desk");
			desk.AddComponent<TableShowController>().infoLabel = Label("Info", desk);
			Obj("Table", desk).AddComponent<UISprite>().gameObject.AddComponent<TableListener>();
			return desk;
		});
		Engine.Run(0.5f);
		UICamera.Click(flow.desks[2].transform.FindChild("Table").gameObject);
		Assert.Equal(2, newcoverflow.currentIndex);
		Assert.True(Row(HallInfo.instance.roomlist[2].tableName).GetComponent<TableInfoItem>().highlight.activeSelf);
		UILabel info = flow.desks[2].GetComponent<TableShowController>().infoLabel;
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal(string.Format(LangPack.getLang("enter_room_info"), "0", "100,000"), info.text);
		Assert.False(flow.desks[1].GetComponent<TableShowController>().infoLabel.gameObject.activeSelf);
		FPAlertDialog.show(null, "", FPAlertDialog.AlertStyle.Message, "covering");
		Assert.False(flow.desks[2].activeSelf);
	}

	[Fact]
	public void ARowFollowsItsRoomsPlayersOnline()
	{
		LoginAsGuest();
		RoomInfo room = HallInfo.instance.roomlist[0];
		TableInfoItem row = Row(room.tableName).GetComponent<TableInfoItem>();
		room.onlineNum = 3;
		Assert.Equal("3/" + room.onlineMaxNum, row.onlineLabel.text);
		Assert.Equal(LangPack.getLang("busy"), row.stateLabel.text);
		room.onlineNum = room.onlineMaxNum;
		Assert.Equal(LangPack.getLang("full"), row.stateLabel.text);
	}
}

// The rules under the login (issue 4 classes).
public class LoginRulesTests
{
	[Fact]
	public void ALoginReplyGivesTheSessionAndAReplyThatIsNoObjectLeavesItEmpty()
	{
		UserData.analyzeLoginInfo("{\"param\":\"/main/config.php?sk=k1\",\"sessionKey\":\"k1\",\"username\":\"guest1\",\"pkey\":\"p1\"}");
		Assert.Equal(new[] { "/main/config.php?sk=k1", "k1", "guest1", "p1" }, new[] { UserData.param, UserData.sessionKey, UserData.username, UserData.pkey });
		UserData.analyzeLoginInfo("[]");
		Assert.Equal(new[] { "", "", "" }, new[] { UserData.param, UserData.sessionKey, UserData.username });
	}

	[Fact]
	public void AConfigWithoutInitdataIsRefusedBeforeTheRoomsAreTouched()
	{
		HallInfo.instance.roomlist.Clear();
		string xml = "<config><options><item key=\"Channels\">[]</item><item key=\"sysboard\">x</item></options></config>";
		Assert.ThrowsAny<Exception>(() => WebLoginManager.instance.handleServerXML(xml));
		Assert.Empty(HallInfo.instance.roomlist);
	}

	[Fact]
	public void ADelayedCallRunsOnItsFrameUnlessItsOwnerIsGone()
	{
		World.Reset();
		int calls = 0;
		MonoBehaviour owner = new GameObject("Owner").AddComponent<UISprite>();
		FrameDelayCall.Add(() => calls++, 3);
		FrameDelayCall.Add(() => calls += 10, 3, owner);
		UnityEngine.Object.Destroy(owner.gameObject);
		Engine.Step();
		Engine.Step();
		Assert.Equal(0, calls);
		Engine.Step();
		Assert.Equal(1, calls);
		FrameDelayCall.AddTime(() => calls++, 2);
		Engine.Run(1.9f);
		Assert.Equal(1, calls);
		Engine.Run(0.2f);
		Assert.Equal(2, calls);
		World.Reset();
	}
}
