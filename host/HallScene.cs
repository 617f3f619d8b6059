// The hall (HallScene, HallScene960x640): HallSceneManager, the top bar, the room list with its
// lock checkbox, the tables (the carousel on phones) beside the single-room desk, the online list
// with its friends tab, the function buttons (the panels they open are in Panels.cs), quick start,
// quit, the daily tasks, the chat (the board with its input and send button on tablets and PC, the
// floating chat with its quick lines on phones) and the notice board's prefab.
using UnityEngine;
using GardeVio.PelteNo;

public static partial class Scenes
{
	static void Hall()
	{
		GameObject anchor;
		GameObject panel = UIRoot(out anchor);
		// Where a player's card (UserInfoPanel) opens in the hall.
		Obj("TablePanel", panel);
		GameObject manager = Obj("HallSceneManager");
		manager.AddComponent<HallSceneManager>();
		manager.AddComponent<SendAgentMsg>();
		// The persistent object of both sockets (the chat connects as the hall starts); the copy a
		// later hall brings destroys itself.
		GameObject sockets = Obj("SocketObject");
		sockets.AddComponent<ChatDataHandler>();
		sockets.AddComponent<ByteSocketHanler>();
		sockets.AddComponent<SocketHandler>();

		// The player as he is when the hall loads; no script of the hall updates these labels.
		GameObject top = Obj("TopBar", panel);
		Player player = HallInfo.instance.player;
		Label("Nickname", top, player.nickname);
		Label("Golds", top, player.golds.ToString());
		GameObject head = Obj("Playerhead", top);
		head.AddComponent<UISprite>();
		head.AddComponent<BitmapUtils>();
		head.AddComponent<TopBarAvatar>();

		// Made before the tables, it hides or shows them before they start (hiding the started
		// carousel would stop the coroutine that lays out its tables).
		BJLOneRoomManager rooms = Add<BJLOneRoomManager>("BJLOneRoomManager", panel);
		GameObject list = RoomList(panel);
		rooms.moreRoomTable = phone ? CoverFlow(panel) : list;
		rooms.OneRoomPanel = Obj("OneRoomPanel", panel);
		OneRoomDesk(rooms.OneRoomPanel);
		OnlineList(panel);

		GameObject functions = Obj("Functions", panel);
		Button<HallsPersonInfoDr>("PersonInfoButton", functions, "Info").infoType = FPStartPerInfo.FPanelInfoType.BaseInfo;
		Button<HallsPersonInfoDr>("BankButton", functions, "Bank").infoType = FPStartPerInfo.FPanelInfoType.PersonBank;
		Button<HallsEmailDr>("EmailButton", functions, "Mail");
		Button<HallsFriendDr>("FriendsButton", functions, "Friends");
		Button<HallsRechargeDr>("ShopButton", functions, "Shop");
		HallsSettingDr settings = Button<HallsSettingDr>("SettingsButton", functions, "Settings");
		settings.rootTrans = panel.transform;
		settings.settingPrefab = (GameObject)Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-Setting");
		Button<HallsSupportsDr>("SupportButton", functions, "Support");
		HallActivityBtnClick activity = Button<HallActivityBtnClick>("ActiveButton", functions, "Activities");
		activity.actnum = Label("ActNumLabel", activity.gameObject).gameObject;
		Button<HallAgentBtnClick>("AgentButton", functions, "Agents");
		Button<CyradorHallNewAccountBtn>("AccountButton", functions, "Register");
		Button<FPFreeBtDr>("FreeGoldsButton", functions, "Daily bonus");
		LoginHelpBtnClick feedback = Button<LoginHelpBtnClick>("FeedbackButton", functions, "Feedback");
		feedback.rootTrans = panel.transform;
		feedback.helpPrefab = (GameObject)Resources.Load(phone ? PhoneSupportPath : SupportPath);
		GameObject quickStart = Button<QuickStartButtonScript>("QuickStartButton", panel, "Quick start").gameObject;
		// The free chips menu is the quick start's to open.
		Send("FreeChipsButton", functions, quickStart, "startFreeChips", "Free chips");
		Button<QuitButtonScript>("QuitButton", panel, "Quit");
		DailyTasks(panel);

		if (phone) FloatChat(panel); else ChatBoard(panel);
		// The notice board (chat notices, the daily tasks' rewards) shows in the hall too.
		Resources.Register("GameIPHONEMessageShowBoard", () => Board<GameIPHONEMessageShowBoard>("GameIPHONEMessageShowBoard"));
	}

	/// <summary>
	/// The daily tasks (GameDailyTaskMgr): the button that opens and closes the dialog with the
	/// rounds and wins rewards; the manager's collider, spread over the screen while the dialog is
	/// open, closes it too.
	/// </summary>
	static void DailyTasks(GameObject panel)
	{
		GameObject go = Obj("DailyTask", panel);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButtonMessage>().functionName = "OnDailyTaskButtonClick";
		GameDailyTaskMgr tasks = go.AddComponent<GameDailyTaskMgr>();
		tasks.dailyTaskBtn = Send("DailyTaskButton", go, go, "OnDailyTaskButtonClick", "Daily tasks").GetComponent<UIButton>();
		tasks.dialogBox = Obj("DailyTaskDialog", go);
		tasks.roundName = Label("RoundTask", tasks.dialogBox);
		tasks.roundBtn = Send("RoundButton", tasks.dialogBox, go, "OnReceiveRoundChipsButtonClick").GetComponent<UIButton>();
		tasks.winName = Label("WinTask", tasks.dialogBox);
		tasks.winBtn = Send("WinButton", tasks.dialogBox, go, "OnReceiveWinChipsButtonClick").GetComponent<UIButton>();
	}

	/// <summary>The room list ("HallManage" on phones): the column headers, one row per room, the lock checkbox.</summary>
	static GameObject RoomList(GameObject panel)
	{
		TabelInfoScript list = Add<TabelInfoScript>(phone ? "HallManage" : "TableInfoListGameObject", panel);
		list.panel = Obj("Header", list.gameObject);
		list.ListViewPanel = Obj("List", list.gameObject);
		list.ListViewPanel.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		list.TableInfoButton = Engine.BuildAsset(() => {
			GameObject header = Obj("TableInfoButton");
			header.AddComponent<BoxCollider>();
			header.AddComponent<TableInfoButtonsScript>();
			Label("UISysFontLabel", header);
			return header;
		});
		list.TableInfo = Engine.BuildAsset(() => {
			GameObject row = Obj("TableInfo");
			row.AddComponent<BoxCollider>();
			TableInfoItem item = row.AddComponent<TableInfoItem>();
			item.idLabel = Label("Id", row);
			item.nameLabel = Label("Name", row);
			item.betLeastLabel = Label("BetLeast", row);
			item.baseChipLabel = Label("BaseChip", row);
			item.minBossLabel = Label("MinBoss", row);
			item.onlineLabel = Label("Online", row);
			item.stateLabel = Label("State", row);
			item.ilock = Add<UISprite>("Roomlock", row);
			item.highlight = Add<UISprite>("Highlight", row).gameObject;
			item.highlight.SetActive(false);
			return row;
		});
		UICheckbox locked = Button<UICheckbox>("LockedCheckbox", list.panel, "Locked rooms");
		locked.startsChecked = true;
		locked.eventReceiver = list.gameObject;
		return list.gameObject;
	}

	/// <summary>The carousel of tables: a desk per room, tapped to choose it.</summary>
	static GameObject CoverFlow(GameObject panel)
	{
		newcoverflow flow = Add<newcoverflow>("CoverFlow", panel);
		flow.Panel = Obj("Tables", flow.gameObject);
		flow.desk = Engine.BuildAsset(() => {
			GameObject desk = Obj("Desk");
			desk.AddComponent<TableShowController>().infoLabel = Label("Info", desk);
			GameObject table = Obj("Table", desk);
			table.AddComponent<BoxCollider>();
			table.AddComponent<UISprite>();
			table.AddComponent<TableListener>();
			return desk;
		});
		return flow.gameObject;
	}

	/// <summary>The desk shown when there is one room: its lock, five heads of the players in it, the enter button.</summary>
	static void OneRoomDesk(GameObject parent)
	{
		BJLOneRoomDesk desk = Add<BJLOneRoomDesk>("BJLOneRoomDesk", parent);
		GameObject enter = Obj("EnterButton", desk.gameObject);
		enter.AddComponent<BoxCollider>();
		enter.AddComponent<UIButtonColor>();
		enter.AddComponent<UIButtonHelper>();
		desk.enterButton = enter;
		desk.Headers = Obj("Headers", desk.gameObject);
		Add<UISprite>("TableLock", desk.Headers);
		foreach (string name in new[] { "TopleftSmallHead", "ToprightSmallHead", "LeftSmallHead", "RightSmallHead", "DownSmallHead" })
			Add<BitmapUtils>(name, desk.Headers);
	}

	/// <summary>The players online ("OnlinePlayerButton" is the tab of all, its list and row prefab) and the friends tab.</summary>
	static void OnlineList(GameObject panel)
	{
		OnLinePlayerScript online = Button<OnLinePlayerScript>("OnlinePlayerButton", panel, "Online");
		Button<OnLineFriendsScript>("OnlineFriendsButton", panel, "Friends online");
		online.listpanel = Obj("OnlineList", panel);
		online.listpanel.AddComponent<UIPanel>();
		online.listpanel.AddComponent<UIDraggablePanel>();
		online.grid = Add<UIGrid>("FriendSelectPlane", online.listpanel);
		online.grid.gameObject.AddComponent<UWhereToStopOnChild>();
		online.tmpObject = Engine.BuildAsset(() => {
			GameObject item = Obj("OnlineItem");
			item.AddComponent<BoxCollider>();
			FriendInfoitem info = item.AddComponent<FriendInfoitem>();
			info.nameLabel = Label("Name", item);
			info.levelLabel = Label("Level", item);
			return item;
		});
	}

	/// <summary>The chat board of tablets and PC: its lines, the input ("Input") and the send and clear buttons.</summary>
	static void ChatBoard(GameObject panel)
	{
		HallGameChatManager chat = Add<HallGameChatManager>("ChatBGameObject", panel);
		GameObject list = Obj("ChatBPanel", chat.gameObject);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>();
		chat.chatTextGrid = Obj("Grid", list);
		chat.chatTextGrid.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		chat.chatDetail = list;
		chat.chatTextLinePrefab = Engine.BuildAsset(() => {
			GameObject line = Obj("HallGameChatTextLine");
			line.AddComponent<UIDragPanelContents>();
			GameChatTextLine l = line.AddComponent<GameChatTextLine>();
			l.textLabel = Add<UISysFontLabel>("Text", line).gameObject;
			l.nameLabel = Add<UISysFontLabel>("Name", line).gameObject;
			return line;
		});
		GameObject input = Obj("Input", chat.gameObject);
		input.AddComponent<BoxCollider>();
		UILabel text = Label("UISysFontLabel", input);
		Add<UISysFontLabel>("NameFontLabel", input);
		input.AddComponent<UIInput>().label = text;
		input.AddComponent<InputPrivate>();
		Button<SendButtonScript>("ChatSendButton", chat.gameObject, "Send").chatText = text.gameObject;
		Button<CearChatInput>("ClearChatButton", chat.gameObject, "x").chatInputGameObject = input;
	}

	/// <summary>The floating chat of phones ("ChatPanel"): its lines, the input that sends on return, the quick lines.</summary>
	static void FloatChat(GameObject panel)
	{
		FloatChatManager chat = Add<FloatChatManager>("ChatPanel", panel);
		chat.sendLabel = Label("SendLabel", chat.gameObject, "Send").gameObject;
		chat.CommonLabel = Label("CommonLabel", chat.gameObject, "Quick").gameObject;
		GameObject list = Obj("ChatList", chat.gameObject);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>();
		chat.chatTextPanelGridObject = Obj("Grid", list);
		chat.chatTextLinePerfab = Engine.BuildAsset(() => {
			GameObject line = Obj("FloatChatLine");
			line.AddComponent<BoxCollider>();
			FloatChatLine l = line.AddComponent<FloatChatLine>();
			l.textLabel = Label("Text", line);
			l.nameLabel = Label("Name", line);
			return line;
		});
		QuickChat(chat);
		chat.QuickChatBack = Add<UISprite>("QuickChatBack", chat.gameObject);
		chat.cancelPrivateBtn = Obj("CancelPrivateButton", chat.gameObject);
		chat.cancelPrivateBtn.AddComponent<BoxCollider>();
		chat.cancelPrivateBtn.AddComponent<UIButtonMessage>().target = chat.gameObject;
		chat.cancelPrivateBtn.GetComponent<UIButtonMessage>().functionName = "OnCancelPrivate";

		FloatChatInput input = chat.chatInput = Add<FloatChatInput>("FloatChatInput", chat.gameObject);
		input.gameObject.AddComponent<BoxCollider>();
		input.ChatFont = Label("ChatFont", input.gameObject);
		input.NameFont = Add<UISysFontLabel>("NameFont", input.gameObject);
		UIInput field = input.gameObject.AddComponent<UIInput>();
		field.label = input.ChatFont;
		field.eventReceiver = chat.gameObject;
	}

	/// <summary>A phone chat's quick lines ("QuickChat/Grid"), opened by an empty submit of its input: a tap sends one (FloatChatQuickMsg).</summary>
	static void QuickChat(FloatChatManager chat)
	{
		chat.quickChat = Obj("QuickChat", chat.gameObject);
		GameObject grid = Obj("Grid", chat.quickChat);
		string[] lines = { "Hello everyone!", "Good luck!", "Hurry up, please." };
		chat.quickLabels = new UILabel[lines.Length];
		for (int i = 0; i < lines.Length; i++) {
			GameObject item = Obj("QuickMsg" + i, grid);
			item.AddComponent<BoxCollider>();
			chat.quickLabels[i] = Label("Label", item, lines[i]);
			Add<UISprite>("QuickChatSelect", item);
			item.AddComponent<FloatChatQuickMsg>();
		}
	}
}
