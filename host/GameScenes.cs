// The game scenes (GameScene, GameScene960x640): the Pai Gow table or the Baccarat table. Each is a
// "GameSceneManager" object with its sibling managers and the table's socket data handler, the
// table panel ("TablePanel") with the areas, the seats and the buttons the user touches, and what
// both tables share: the message boards, the emoticon panel, the chat and the way back to the hall
// (on phones through the pop-up menu). Inspector references the code only shows or hides are
// filled with plain widgets named after the field (Fill).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// ---- building blocks of the game scenes ----

	/// <summary>A widget: what most inspector references are (sprite, labels, a resting fade, a click helper).</summary>
	public static GameObject W(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<UILabel>();
		go.AddComponent<UISysFontLabel>();
		go.AddComponent<UIButtonHelper>();
		go.AddComponent<TweenAlpha>().enabled = false;
		return go;
	}

	/// <summary>A touchable widget (a collider) with its script T.</summary>
	public static T Touch<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = W(name, parent);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	/// <summary>Every empty GameObject or NGUI field of c gets a widget child named after the field.</summary>
	public static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(c) as UnityEngine.Object != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, W(f.Name, c.gameObject));
			else if (f.FieldType.Assembly == typeof(UILabel).Assembly && typeof(Component).IsAssignableFrom(f.FieldType)) {
				GameObject w = W(f.Name, c.gameObject);
				f.SetValue(c, w.GetComponent(f.FieldType) ?? w.AddComponent(f.FieldType));
			}
		}
		return c;
	}

	/// <summary>A prefab (an asset) with these components, its references filled.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		return Engine.BuildAsset(() => {
			GameObject go = W(name);
			foreach (Type t in components) {
				Component c = go.GetComponent(t) ?? go.AddComponent(t);
				if (c is MonoBehaviour) Fill(c);
			}
			return go;
		});
	}

	/// <summary>A chip button prefab: a background, the select mark (named as the table's code finds it) and the credit.</summary>
	static GameObject ChipButton(string selectMark, params Type[] components)
	{
		GameObject chip = Prefab("chipButton", components);
		W("Background", chip);
		W(selectMark, chip).AddComponent<GameChipSelectStatus>();
		W("creditLabel", chip);
		return chip;
	}

	// ---- Pai Gow ----

	/// <summary>The Pai Gow table: GameSceneManager with its siblings, the four areas (area1..area4), seats, chips and cards.</summary>
	public static void PaiGow()
	{
		GameObject seat = Engine.BuildAsset(Seat);
		GameObject chipButton = ChipButton("SelectStatu\u001Cs");
		GameObject button = W("Button", chipButton);
		button.AddComponent<BoxCollider>();
		button.AddComponent<GameChipButton>();
		button.AddComponent<UIButtonColor>();
		W("Background", button);
		GameObject emptySeat = Prefab("emptySeat", typeof(BoxCollider), typeof(GameSitDownButton));
		W("Background", emptySeat);

		GameObject table = Table();
		for (int a = 1; a <= 4; a++) Touch<GameTableTouchArea>("area" + a, table).areaID = a;
		// The siblings first: their Start (chips, labels) runs before the scene manager's.
		GameObject go = Obj("GameSceneManager");
		GameObject cover = W("cover", table);
		Fill(cover.AddComponent<GameAccountCover>());
		GameChipManager chips = go.AddComponent<GameChipManager>();
		chips.chipButtonPrefab = chipButton;
		chips.chipIconPrefab = Prefab("chip", typeof(UISprite), typeof(GameChipIcon), typeof(TweenPosition));
		chips.panel = table;
		chips.betAgainButton = Touch<GameBetAgainButton>("betAgainButton", table).gameObject;
		chips.betAgainDoubleButton = Touch<GameBetAgainDoubleButton>("betDoubleAgainButton", table).gameObject;
		Fill(chips);
		go.AddComponent<GameAccountCoverManager>().gameAccountCover = cover;
		Fill(go.GetComponent<GameAccountCoverManager>());
		GamePlayerSeatManager seats = go.AddComponent<GamePlayerSeatManager>();
		seats.emptySeatPerfab = emptySeat;
		seats.playerSitDownSeatPerfab = seat;
		seats.gameNoSeatPlayerPerfab = Prefab("standing", typeof(GameNoneSeatPlayerInfo), typeof(UIPanel));
		seats.tablePanel = table;
		seats.GameItemAnimationPerfab = Prefab("item", typeof(UISprite), typeof(GameItemAnimation));
		seats.noSeatPlayerPanelGridObject = NoSeatGrid(table);
		seats.partBanker = PartBanker(table);
		Fill(seats);
		GamePokersManager pokers = go.AddComponent<GamePokersManager>();
		pokers.pokerPerfab = Prefab("poker", typeof(UISprite), typeof(GamePoker), typeof(TweenScale), typeof(TweenPosition));
		pokers.areaPointPerfab = Prefab("point", typeof(UISprite));
		pokers.panel = table;
		Fill(pokers);
		GameRoundRecorder recorder = go.AddComponent<GameRoundRecorder>();
		recorder.panel = table;
		Fill(recorder);
		GameBankerManager bankers = go.AddComponent<GameBankerManager>();
		bankers.gameBankerListCellPerfab = Prefab("bankerCell", typeof(GameBankerListCell), typeof(UIPanel));
		Fill(bankers).bankerListGridObject.AddComponent<UIGrid>();
		GameSceneManager scene = go.AddComponent<GameSceneManager>();
		scene.beBankerButton = BankerButton(table);
		scene.clock = Clock(table);
		scene.shuffleSprite = W("shuffle", table);
		scene.shuffleSprite.AddComponent<UISpriteAnimation>();
		scene.coverObj = cover;
		scene.chestSlider = W("chest", table).AddComponent<UIScrollBar>();
		scene.gameEmoManager = Emoticons(table);
		scene.betAgainButton = chips.betAgainButton;
		scene.betDoubleAgainButton = chips.betAgainDoubleButton;
		Fill(scene);
		go.AddComponent<GameSocketDataHandler>();
	}

	/// <summary>
	/// The seat prefab (GameSitDownPlayerInfo). Items on a player: expandButton shows the six item
	/// buttons (items 1..6), the one picked goes to "GamePayItemButton", whose tap uses it on the
	/// seat's player; on phones modeTouchArea opens the player's card, elsewhere it folds the buttons away.
	/// </summary>
	static GameObject Seat()
	{
		GameObject seat = Prefab("seat", typeof(GameSitDownPlayerInfo));
		W("backgroundSprite", seat).AddComponent<GameSitDownSpriteClick>();
		GameSitDownPlayerInfo info = seat.GetComponent<GameSitDownPlayerInfo>();
		info.effect.AddComponent<GameSitDownEffect>();
		On(info.expandButton, seat, "expandButtonClicked");
		On(info.modeTouchArea, seat, phone ? "showInfo" : "toNoramlaStatus");
		GameObject[] items = { info.interact0, info.interact1, info.interact2, info.interact3, info.interact4, info.interact5 };
		for (int i = 0; i < items.Length; i++) {
			items[i].AddComponent<BoxCollider>();
			items[i].AddComponent<GameSitDownItemButton>().index = i + 1;
			items[i].SetActive(false);
		}
		GameObject pay = W("GamePayItemButton", seat);
		pay.AddComponent<BoxCollider>();
		pay.AddComponent<GamePayItemButton>();
		W("itemSprite", pay);
		pay.SetActive(false);
		return seat;
	}

	// ---- Baccarat ----

	/// <summary>The Baccarat table: BaccaratGameSceneManager with its siblings, the five areas (bjlArea0..4), the roads, and the prefabs its seats load.</summary>
	public static void Baccarat()
	{
		string phoneName = phone ? "IPHONE" : "";
		Resources.Register("Baccarat" + phoneName + "SitDownButton", () => {
			GameObject b = W("BaccaratSitDownButton");
			b.AddComponent<BoxCollider>();
			b.AddComponent<GameSitDownButton>();
			W("Background", b);
			return b;
		});
		Resources.Register("Baccarat" + phoneName + "SeatPlayer", () => {
			GameObject s = W("BaccaratSeatPlayer");
			s.tag = "seat_player";
			foreach (string n in new[] { "border", "nameLabel", "chipLabel", "levelLabel", "levelIcon", "background", "headAreaTouch", "expandButton", "anotherAreaTouch", "brightLampborder" }) W(n, s);
			W("effect", s).AddComponent<GameSitDownEffect>();
			for (int i = 1; i <= 6; i++) W("interactButton" + i, s).AddComponent<BaccaratInteractButton>();
			GameObject pay = W("payItemButton", s);
			pay.AddComponent<BaccaratPayItemButton>();
			W("itemSprite", pay);
			Fill(s.AddComponent<BaccaratSeatPlayerInfo>());
			return s;
		});
		Resources.Register(phone ? "BaccaratIPHONENoSeatCell" : "BaccaratNoSeatPlayer", () => {
			GameObject c = W("BaccaratNoSeatPlayer");
			Fill(c.AddComponent<BaccaratNoSeatPlayerInfo>());
			return c;
		});
		Resources.Register("GameItemAnimation", () => Prefab("GameItemAnimation", typeof(UISprite), typeof(GameItemAnimation)));
		Resources.Register("BaccaratBankerCell", () => {
			GameObject c = W("BaccaratBankerCell");
			c.AddComponent<UIPanel>();
			foreach (string n in new[] { "nameLabel", "coinLabel", "levelLabel" }) W(n, c);
			c.AddComponent<BaccaratBankerCell>();
			return c;
		});
		GameObject chipButton = ChipButton("SelectStatus", typeof(BoxCollider), typeof(BaccaratGameChipButton), typeof(UIButtonColor));
		GameObject lampCell = Prefab("lampCell");
		W("nameLabel", lampCell);
		W("winLabel", lampCell);

		GameObject table = Table();
		W("roomBaseLabel", table);
		W("roomNameLabel", table);
		for (int a = 0; a < 5; a++) Touch<BaccaratTableTouchArea>("bjlArea" + a, table).areaID = a;
		GameObject go = Obj("GameSceneManager");
		BaccaratChipManager chips = go.AddComponent<BaccaratChipManager>();
		chips.deskPanel = chips.chipPanel = table;
		chips.betPrevButton = W("betPrevButton", table);
		chips.betButton = Touch<BaccaratBetAgainButton>("betAgainButton", chips.betPrevButton).gameObject;
		chips.doubleBetButton = Touch<BaccaratDoubleBetAgainButton>("betDoubleAgainButton", chips.betPrevButton).gameObject;
		if (phone) chips.goldLabel = table.transform.Find("selfGoldLabel").GetComponent<UILabel>();
		chips.chipObjBtnPrefab = chipButton;
		chips.chipObjPrefab = Prefab("chip", typeof(BaccaratChip));
		chips.allChipLabel = Prefab("allLabel");
		chips.selfChipLabel = Prefab("selfLabel");
		Fill(chips);
		BaccaratPokerManager pokers = go.AddComponent<BaccaratPokerManager>();
		pokers.pokerPrefab = Prefab("card", typeof(BaccaratPoker));
		pokers.pointPrefab = Prefab("point", typeof(BaccaratPoint));
		pokers.deskPanel = table;
		Fill(pokers);
		BaccaratBankerManager bankers = go.AddComponent<BaccaratBankerManager>();
		bankers.deskPanel = table;
		bankers.beBankerButton = BankerButton(table);
		Fill(bankers).bankerListGridObject.AddComponent<UIGrid>();
		go.AddComponent<BaccaratBeadPlateRoadManager>().beadPlateRoadSignPrefab = Prefab("bead", typeof(BaccaratBeadPlateRoadSign));
		Fill(go.GetComponent<BaccaratBeadPlateRoadManager>());
		BaccaratBigRoadManager big = go.AddComponent<BaccaratBigRoadManager>();
		big.BigRoadSignPrefab = big.BigRoadIphoneSignPrefab = Prefab("bigRoad", typeof(BaccaratBigRoadSign));
		Fill(go.AddComponent<BaccaratRecordManager>());
		BaccaratSeatManager seats = go.AddComponent<BaccaratSeatManager>();
		seats.deskPanel = seats.chipPanel = table;
		seats.noSeatGrid = NoSeatGrid(table);
		seats.partObject = PartBanker(table);
		Fill(seats);
		BaccaratBrightLampManager lamps = go.AddComponent<BaccaratBrightLampManager>();
		lamps.lampGrid = W("lampGrid", LampsAndJackpots(table));
		lamps.lampGrid.AddComponent<UIGrid>();
		lamps.lampCellPrefab = lampCell;
		Fill(lamps);
		BaccaratGameSceneManager scene = go.AddComponent<BaccaratGameSceneManager>();
		Roads(table, scene);
		scene.clockObject = Clock(table);
		scene.corverObj = W("cover", table);
		BaccaratAccountCover cover = scene.corverObj.AddComponent<BaccaratAccountCover>();
		cover.deskCover = W("BaccaratDeskCover", scene.corverObj);
		cover.bankerCoverBorderObj = W("bankerCoverBorder", scene.corverObj);
		cover.playerCoverBorderObj = W("playerCoverBorder", scene.corverObj);
		cover.bankerPairCoverBorderObj = W("bankerPairCoverBorder", scene.corverObj);
		cover.playerPairCoverBorderObj = W("playerPairCoverBorder", scene.corverObj);
		cover.tieCoverBorderObj = W("tieCoverBorder", scene.corverObj);
		Fill(cover).baccaratGameSceneManager = scene;
		scene.deskPanel = table;
		scene.chestSlider = W("chest", table).AddComponent<UIScrollBar>();
		scene.emoPanel = Emoticons(table);
		Fill(scene);
		go.AddComponent<BaccaratGameDataSocketHandler>();
	}

	/// <summary>
	/// The roads on the record panel: the bead plate, and the big road in a holder of its own (the
	/// switches show or hide the holder's children). Tablets and PCs: the panel slides out on a
	/// touch, the tabs "beadPlateRoadTab" and "bigRoadTab" switch. Phones: "switchRoadButton".
	/// </summary>
	static void Roads(GameObject table, BaccaratGameSceneManager scene)
	{
		GameObject record = W("recordPanel", table);
		scene.beadPlateRoadPanel = W("beadPlateRoadPanel", record);
		scene.bigRoadPanel = W("bigRoadPanel", W("bigRoad", record));
		if (phone) {
			SwitchRoad4Iphone road = Touch<SwitchRoad4Iphone>("switchRoadButton", record);
			road.beadPlateRoadPanel = scene.beadPlateRoadPanel;
			road.bigRoadPanel = scene.bigRoadPanel;
			road.parentPanel = table;
			return;
		}
		record.AddComponent<BoxCollider>();
		BaccaratIPADRecordPanel slide = record.AddComponent<BaccaratIPADRecordPanel>();
		slide.extendPos = new Vector3(0, -200, 0);
		slide.moveTime = 0.3f;
		GameBetInfoTabBtn tabs = W("roadTabs", record).AddComponent<GameBetInfoTabBtn>();
		tabs.beadPlateRoadPanel = scene.beadPlateRoadPanel;
		tabs.bigRoadPanel = scene.bigRoadPanel;
		tabs.parentPanel = table;
		tabs.beadPlateRoadCheckBox = Tab("beadPlateRoadTab", tabs.gameObject, true);
		Tab("bigRoadTab", tabs.gameObject, false);
		foreach (UICheckbox tab in tabs.GetComponentsInChildren<UICheckbox>()) {
			UIButtonMessage message = tab.gameObject.AddComponent<UIButtonMessage>();
			message.target = tabs.gameObject;
			message.functionName = tab.name == "bigRoadTab" ? "ShowBigRoadPanel" : "ShowBeadPlateRoadPanel";
		}
	}

	/// <summary>
	/// The lamp list (returned) and the jackpot list (BaccaratJackpotManager): on tablets and PCs
	/// two panels switched by "recordAndLightButton"; on phones the window "lampWindows", opened by
	/// "lampButton" in the pop-up menu, closed by its "closeButton", with the tabs "lampTab" and
	/// "jackpotTab".
	/// </summary>
	static GameObject LampsAndJackpots(GameObject table)
	{
		GameObject lights, jackpots;
		if (phone) {
			GameObject panel = table.transform.parent.gameObject;
			GameObject window = W("lampWindows", panel);
			window.transform.localPosition = new Vector3(10000, 10000, -10);
			BaccaratIPHONETabBtn tabs = window.AddComponent<BaccaratIPHONETabBtn>();
			tabs.lampList = lights = W("lampList", window);
			tabs.jackpotList = jackpots = W("jackpotList", window);
			tabs.lampCheckbox = Tab("lampTab", window, false);
			tabs.lampCheckbox.functionName = "ShowLampList";
			tabs.jackpotCheckbox = Tab("jackpotTab", window, true);
			tabs.jackpotCheckbox.functionName = "ShowJackpotList";
			Touch<BaccaratIPHONEAwayWindows>("closeButton", window);
			BaccaratIPHONEWindows open = Touch<BaccaratIPHONEWindows>("lampButton", panel.transform.Find("PopWindows").gameObject);
			open.windowsPanel = window;
			open.isJustForBaccaratIphone = true;
		} else {
			BaccaratRecordAndLightButton button = Touch<BaccaratRecordAndLightButton>("recordAndLightButton", table);
			button.lightPanelTrans = (lights = W("lightPanel", table)).transform;
			button.jackpotPanelTrans = (jackpots = W("jackpotPanel", table)).transform;
		}
		BaccaratJackpotManager jackpot = jackpots.AddComponent<BaccaratJackpotManager>();
		jackpot.jackpotGrid = W("jackpotGrid", jackpots);
		jackpot.jackpotGrid.AddComponent<UIGrid>();
		jackpot.jackpotCellPrefab = Prefab("BaccaratJackpotCellIphone", typeof(BaccaratJackpotCellIphone));
		return lights;
	}

	/// <summary>A tab: a checkbox of the parent's radio group that tells the parent.</summary>
	static UICheckbox Tab(string name, GameObject parent, bool on)
	{
		UICheckbox tab = Touch<UICheckbox>(name, parent);
		tab.radioButtonRoot = parent.transform;
		tab.eventReceiver = parent;
		tab.startsChecked = on;
		return tab;
	}

	// ---- what both tables share ----

	/// <summary>The UI root with the table panel, the message boards, the task chest and the lottery effect, the chat, the jackpot, standing up and the way back to the hall; returns "TablePanel".</summary>
	static GameObject Table()
	{
		Resources.Register("GameMessageBox", () => Board<GameMessageBox>("GameMessageBox"));
		Resources.Register("GameIPHONEMessageShowBoard", () => Board<GameIPHONEMessageShowBoard>("GameIPHONEMessageShowBoard"));
		Resources.Register("showChestInfo", TaskChest);
		Resources.Register("packtot", () => Prefab("packtot", typeof(JackPotAnimalManager)));
		GameObject anchor;
		GameObject panel = UIRoot(out anchor);
		GameObject table = W("TablePanel", panel);
		if (phone) {
			PhoneMenu(panel);
			Label("selfGoldLabel", table);
		} else {
			Touch<GameBackButton>("backButton", panel);
			Touch<GameStandUpButton>("standupButton", panel);
		}
		Chat(panel);
		JackPot(table);
		return table;
	}

	/// <summary>Makes go a button that sends function to target.</summary>
	static void On(GameObject go, GameObject target, string function)
	{
		go.AddComponent<BoxCollider>();
		UIButtonMessage b = go.AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = function;
	}

	/// <summary>The task chest (showTaskChest): its two titles, the text, the reward background and "FightingUpClose".</summary>
	static GameObject TaskChest()
	{
		GameObject chest = Prefab("showChestInfo", typeof(showTaskChest));
		On(chest.GetComponent<showTaskChest>().FightingUpClose.gameObject, chest, "close");
		return chest;
	}

	/// <summary>
	/// The jackpot "JackPot": a tap opens (or closes) the winners list "StarListPanel", its titles
	/// per jackpot (winnerNineTitle, winnerGaoji, winnerDoubleTitle: the inspector's, for the
	/// default id), the tabs checkBoxInfo and checkBoxWinner, and the list StarListp (StarList)
	/// whose rows show name, num and time.
	/// </summary>
	static void JackPot(GameObject table)
	{
		GameObject jackpot = W("JackPot", table);
		On(jackpot, jackpot, "ShowStarListPanel");
		jackpot.AddComponent<JackPot>().StarListPrefab = Engine.BuildAsset(WinnersList);
	}

	/// <summary>The winners list (StarListPanel).</summary>
	static GameObject WinnersList()
	{
		GameObject list = Prefab("StarListPanel");
		StarListPanel panel = list.AddComponent<StarListPanel>();
		string[][] titles = {
			new[] { "winnerNineTitle", "icon", "icon_bg", "nine_1", "nine_2", "nine_3", "nine_4" },
			new[] { "winnerGaoji" },
			new[] { "winnerDoubleTitle", "icon", "icon_bg", "double_17", "double_18", "double_19", "double_24" } };
		foreach (string[] t in titles) {
			panel.WinnerTitle = W(t[0], list);
			for (int i = 1; i < t.Length; i++) W(t[i], panel.WinnerTitle);
			panel.WinnerTitle.SetActive(false);
		}
		Fill(panel);
		W("Grid", panel.StarListp).AddComponent<UIGrid>();
		StarList rows = panel.StarListp.AddComponent<StarList>();
		rows.listItem = Prefab("StarListItem", typeof(UIPanel));
		foreach (string n in new[] { "name", "num", "time" }) W(n, rows.listItem);
		foreach (GameObject tab in new[] { panel.checkBoxInfo, panel.checkBoxWinner }) {
			tab.AddComponent<BoxCollider>();
			UICheckbox box = tab.AddComponent<UICheckbox>();
			box.radioButtonRoot = list.transform;
			box.eventReceiver = list;
			box.startsChecked = tab == panel.checkBoxWinner;
			box.functionName = box.startsChecked ? "onWinner" : "onInfo";
		}
		return list;
	}

	/// <summary>A message board prefab with its "textLabel".</summary>
	static GameObject Board<T>(string name) where T : GameIPHONEMessageShowBoard
	{
		GameObject board = W(name);
		Fill(board.AddComponent<T>());
		return board;
	}

	/// <summary>The banker's "beBanker" button with its background.</summary>
	static GameObject BankerButton(GameObject table)
	{
		GameObject b = Touch<GameBeBankerButton>("beBanker", table).gameObject;
		Fill(b.GetComponent<GameBeBankerButton>());
		W("Background", b);
		return b;
	}

	/// <summary>
	/// The shared bank's panel (shown on tables with partners) and the "partButton" beside it, which
	/// the handlers reach from the start; the prefabs it opens: the partners' list, its rows, the
	/// share chooser and the partners' message.
	/// </summary>
	static GameObject PartBanker(GameObject table)
	{
		Resources.Register("PartBanderList", PartnerList);
		Resources.Register("PartBanderItem", () => Prefab("PartBanderItem", typeof(UIPanel), typeof(PartBanderItem)));
		Resources.Register("PartBander-SelectChips", ShareChooser);
		Resources.Register("PartBander-Message", PartnerMessage);
		Fill(Touch<GameBePartBtn>("partButton", table));
		return W("partBanker", table);
	}

	/// <summary>The partners' list (PartBanderList): the rows' grid in "list", "bePartBtn" (take a share), "unPartBtn" (leave), "noItemInfo", "leftChipsLabel" and "Close".</summary>
	static GameObject PartnerList()
	{
		GameObject root = Prefab("PartBanderList");
		PartBanderList list = root.AddComponent<PartBanderList>();
		list.grid = W("grid", W("list", root));
		list.grid.AddComponent<UIGrid>();
		Fill(list);
		On(list.bePartBtn, root, "OnClickBePart");
		On(list.unPartBtn, root, "onClickUnPart");
		Button<FPClickDestroy>("Close", root);
		return root;
	}

	/// <summary>The share chooser (PartBanderSelectChips): the amount, its "slider", "addBtn", "subBtn", "applyBtn" (its label "btnLabel"), "info" and "Close".</summary>
	static GameObject ShareChooser()
	{
		GameObject root = Prefab("PartBander-SelectChips");
		PartBanderSelectChips chooser = root.AddComponent<PartBanderSelectChips>();
		GameObject apply = W("applyBtn", root);
		On(apply, root, "OnClickApply");
		chooser.btnLabel = W("btnLabel", apply);
		Fill(chooser).slider.AddComponent<UISlider>().eventReceiver = root;
		On(chooser.addBtn, root, "OnClickAdd");
		On(chooser.subBtn, root, "OnClickSub");
		Button<FPClickDestroy>("Close", root);
		return root;
	}

	/// <summary>The partners' message (PartBanderMessage): its text, "share" (with its tick "select"), "bePart", "win" and "cancel".</summary>
	static GameObject PartnerMessage()
	{
		GameObject root = Prefab("PartBander-Message", typeof(PartBanderMessage));
		PartBanderMessage message = root.GetComponent<PartBanderMessage>();
		On(message.share, root, "OnClickShare");
		message.select.transform.parent = message.share.transform;
		On(message.bePart, root, "OnClickBePart");
		On(W("cancel", root), root, "OnClickCencal");
		return root;
	}

	/// <summary>The betting clock and its "ProgressBar".</summary>
	static GameObject Clock(GameObject table)
	{
		GameObject clock = W("clock", table);
		Fill(clock.AddComponent<GameClock>());
		W("ProgressBar", clock).AddComponent<UISlider>();
		return clock;
	}

	/// <summary>The list of players without a seat: a draggable grid in a draggable list.</summary>
	static GameObject NoSeatGrid(GameObject table)
	{
		GameObject list = W("noSeatPlayerList", table);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>();
		GameObject grid = W("noSeatPlayerGrid", list);
		grid.AddComponent<UIGrid>();
		grid.AddComponent<UIPanel>();
		grid.AddComponent<UIDraggablePanel>();
		return grid;
	}

	/// <summary>
	/// The emoticon panel: "GameEmoChoosePanel" opened by its control button on tablets and PCs,
	/// "EMOPanel" opened by "emoButton" and closed by "hideButton" on phones; the set tabs
	/// normalTypeSprite (0), godPokerTypeSprite (7) and specialTypeSprite (8).
	/// </summary>
	static GameObject Emoticons(GameObject table)
	{
		GameObject panel = W(phone ? "EMOPanel" : "GameEmoChoosePanel", table);
		GameEmoManager emos = panel.AddComponent<GameEmoManager>();
		emos.parentPanel = panel;
		emos.oneEmoButtonPerfab = Prefab("emoButton", typeof(BoxCollider), typeof(GameEmoButton));
		W("Background", emos.oneEmoButtonPerfab);
		emos.emoAnimationPerfab = Prefab("emoAnimation", typeof(GameEmoAnimation));
		Fill(emos);
		int[] sets = { 0, 7, 8 };
		GameObject[] tabs = { emos.normalTypeSprite, emos.godPokerTypeSprite, emos.specialTypeSprite };
		for (int i = 0; i < 3; i++) {
			tabs[i].AddComponent<BoxCollider>();
			if (phone) Fill(tabs[i].AddComponent<GameIPHONEEMOTypeButton>()).index = sets[i];
			else tabs[i].AddComponent<GameEmoTypeButton>().index = sets[i];
		}
		if (phone) {
			emos.grid.AddComponent<UIGrid>();
			Touch<GameIPHONEEMOHideButton>("hideButton", panel);
			Touch<GameIPHONEEMOShowButton>("emoButton", table).EMOPanel = panel;
			panel.SetActive(false);
		} else {
			emos.controlButton.AddComponent<BoxCollider>();
			Fill(emos.controlButton.AddComponent<GameEmoPanelControlButton>()).parentPanel = panel;
		}
		return panel;
	}

	/// <summary>
	/// The table chat. Phones: "ChatPanel" (FloatChatManager) whose input "ChatInput" sends on
	/// submit, with the quick lines. Tablets and PCs: the board "ChatBGameObject" (its list
	/// "ChatBPanel"), the input "Input", the send button "ChatSendButton" and, at Pai Gow tables,
	/// "ChatDetailButton".
	/// </summary>
	static void Chat(GameObject panel)
	{
		UIInput input;
		if (phone) {
			FloatChatManager chat = Add<FloatChatManager>("ChatPanel", panel);
			chat.chatTextLinePerfab = chat.outChatLine = Prefab("chatLine", typeof(FloatChatLine));
			input = Touch<UIInput>("ChatInput", chat.gameObject);
			chat.chatInput = input.gameObject.AddComponent<FloatChatInput>();
			chat.chatInput.ChatFont = input.label = Label("ChatFont", input.gameObject);
			chat.chatInput.NameFont = Add<UISysFontLabel>("NameFont", input.gameObject);
			input.eventReceiver = chat.gameObject;
			QuickChat(chat);
			Fill(chat);
			return;
		}
		HallGameChatManager board = Add<HallGameChatManager>("ChatBGameObject", panel);
		GameObject list = Obj("ChatBPanel", board.gameObject);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>();
		board.chatTextGrid = Obj("Grid", list);
		board.chatTextGrid.AddComponent<UIGrid>();
		board.chatTextLinePrefab = Prefab("chatLine", typeof(UIDragPanelContents), typeof(GameChatTextLine));
		Fill(board);
		input = Touch<UIInput>("Input", board.gameObject);
		input.label = Label("Label", input.gameObject);
		Fill(input.gameObject.AddComponent<ChangeSend>());
		Touch<SendButtonScript>("ChatSendButton", board.gameObject).chatText = input.label.gameObject;
		// Pai Gow's button that widens the chat (it moves the players without a seat too).
		GardeVio.PelteNo.RoomInfo room = GardeVio.PelteNo.HallInfo.instance.currentRoomInfo;
		if (room == null || room.type != BaccaratRoomType) {
			GameChatDetailButton detail = Touch<GameChatDetailButton>("ChatDetailButton", board.gameObject);
			detail.tablePanel = panel.transform.Find("TablePanel").gameObject;
			Fill(detail);
		}
	}

	/// <summary>
	/// The phone's pop-up menu "PopWindows", opened by "showPopWindowButton" and closed by
	/// "closePopListButton" (or a touch beside it): "toHallButton" asks, in "outRoomPanel", to
	/// leave ("okButton") or stay ("cancelButton"); "standupButton" and "noSeatPlayerButton".
	/// </summary>
	static void PhoneMenu(GameObject panel)
	{
		GameObject pop = W("PopWindows", panel);
		pop.transform.localPosition = new Vector3(0, Screen.height + 50, -170);
		BaccaratIPHONEShowBoardButton show = Touch<BaccaratIPHONEShowBoardButton>("showPopWindowButton", panel);
		show.isShow = true;
		W("Background", show.gameObject);
		Touch<BaccaratIPHONEShowBoardButton>("closePopListTouchArea", panel).GetComponent<BoxCollider>().enabled = false;
		Touch<BaccaratIPHONEShowBoardButton>("closePopListButton", pop);
		foreach (BaccaratIPHONEShowBoardButton b in panel.GetComponentsInChildren<BaccaratIPHONEShowBoardButton>(true)) b.floatPanel = pop;
		GameObject outRoom = W("outRoomPanel", panel);
		Touch<GameIPHONEBackToHallButton>("toHallButton", pop).outPanel = outRoom;
		Touch<GameIPHONEOutRoomOK>("okButton", outRoom);
		Touch<GameIPHONEOutRoomCancel>("cancelButton", outRoom).panel = outRoom;
		outRoom.SetActive(false);
		Touch<GameStandUpButton>("standupButton", pop);
		GameObject noSeat = W("noSeatPlayerPanel", panel);
		noSeat.transform.localPosition = new Vector3(9000, 0, 0);
		Touch<GameIPHONENoSeatPlayerPanelBlock>("closeBlock", noSeat);
		Touch<GameNoSeatPlayerShowButton>("noSeatPlayerButton", pop).noSeatPlayerPanel = noSeat;
	}
}
