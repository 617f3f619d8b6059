// The function panels: the content of every panel prefab that a hall or table button or another
// panel loads through Resources (the paths src/ names, the tablet/PC "Profabs/FunctionPanel/" ones
// and the phone's "Profabs/FunctionPanel-IOS/" ones), and of the panels the scenes hand to their
// openers' inspector fields. Each holds the objects its scripts look up (inspector fields, child
// names, Find names), the buttons that send the scripts' handlers, tabs as one radio group, lists
// with their row prefabs, and the close button. No art and no layout.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	const string Tablet = "Profabs/FunctionPanel/", Phone = "Profabs/FunctionPanel-IOS/";

	/// <summary>The help panel of the login scene and the support panels (feedback) of the hall, as the hall's openers take them.</summary>
	public const string HelpPath = Tablet + "FPanel-Help", SupportPath = Tablet + "FPanel-Supports", PhoneSupportPath = Phone + "BJL_Iphone_Support";

	/// <summary>Registers every panel prefab (Engine.sceneLoader calls it before each scene).</summary>
	static void Panels()
	{
		Resources.Register(Tablet + "SettingPanel/FPanel-Alert", Alert);
		Resources.Register(Tablet + "SettingPanel/FPanel-Setting", Setting);
		Resources.Register(Tablet + "SettingPanel/FPanel-Update", UpdateDialog);
		Resources.Register(Tablet + "FPanel-FreeGolds/FPanel-FreeGolds", DailyBonus);
		Resources.Register(Tablet + "FPanel-ChangeName/FPanel-ChangeName", ChangeName);
		Resources.Register(Tablet + "FPanel-Email/FPanelEmailReciever", Recipient);
		Resources.Register(HelpPath, () => Help("FPanel-Help"));
		Resources.Register(SupportPath, () => Support("FPanel-Supports"));
		Resources.Register(PhoneSupportPath, () => Support("BJL_Iphone_Support"));
		foreach (bool ios in new[] { false, true }) {
			string root = ios ? Phone : Tablet;
			Resources.Register(root + "FPanel-PersonInfo/FPanel-PersonInfo", PersonInfo);
			Resources.Register(root + "FPanel-Friends/FPanel-Friends", Friends);
			Resources.Register(root + "FPanel-Email/FPanel-Email", () => Mail(ios));
			Resources.Register(root + "FPanel-Email/EmailRecItem", RecipientList);
			Resources.Register(root + "FPanel-Recharge/FPanel-Recharge", Shop);
			Resources.Register(root + "FPanel-Agent/FPanel-Agent", Agents);
			Resources.Register(root + "FPanel-Agent/FPanelApplyAgent", ApplyAgent);
		}
		Resources.Register(Tablet + "FPanel-RegLogin/FPanel-RegLogin-ipad", () => RegLogin("FPanel-RegLogin"));
		Resources.Register(Phone + "FPanel-RegLogin/FPanel-RegLogin", () => RegLogin("FPanel-RegLogin"));
		Resources.Register(Phone + "FPanel-RegLogin/FPanel-ResetEmail", ResetEmail);
		Resources.Register("NovicevPanel", () => Offer<NovicevPanel>("NovicevPanel"));
		Resources.Register("DiscountPanel", () => Offer<DiscountPanel>("DiscountPanel"));
		Resources.Register("Vip_panel", VipTrial);
		Resources.Register("FreeChipsPanel", FreeChipsMenu);
		Resources.Register("FreeChipsListPanel", FreeChipsList);
		Resources.Register("FreeChips_Like", () => FreeChipsOffer<FreeChipsLike>("FreeChips_Like", "OnClickLike"));
		Resources.Register("FreeChips_InviteFriend", () => FreeChipsOffer<FreeChipsInvite>("FreeChips_InviteFriend", "OnClickSelectAll", "OnClickInvite"));
		Resources.Register("FreeChips_SendGift", () => FreeChipsOffer<FreeChipsSendGift>("FreeChips_SendGift", "OnClickSelectAll", "OnClickSendGift"));
		Resources.Register("FreeChips_InviteItem", FreeChipsFriend);
		Resources.Register("UserInfo", Card<UserInfoPanel>);
		Resources.Register("CommonIPHONEPlayerInfoPanel", Card<CommonIPHONEPlayerInfoPanel>);
		Resources.Register("GameIPHONEPlayerInfo", Card<GameIPHONEPlayerInfoPanel>);
		Resources.Register("GameBeFriendMessageBox", Card<GameBeFriendMessageBox>);
	}

	// ---- building blocks of the panels ----

	/// <summary>A button that sends function to target (UIButtonMessage), with its label.</summary>
	static GameObject Send(string name, GameObject parent, GameObject target, string function, string text = null)
	{
		UIButtonMessage b = Button<UIButtonMessage>(name, parent, text);
		b.target = target;
		b.functionName = function;
		return b.gameObject;
	}

	/// <summary>A text input (UIInput or a subclass) whose label's text is its placeholder.</summary>
	static T Input<T>(string name, GameObject parent, string placeholder = "") where T : UIInput
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		T input = go.AddComponent<T>();
		input.label = Label("Label", go, placeholder);
		return input;
	}

	/// <summary>A tab: a checkbox of the radio group under tabs, with its script T.</summary>
	static T Tab<T>(string name, GameObject tabs, string text = null) where T : Component
	{
		UICheckbox box = Button<UICheckbox>(name, tabs, text);
		box.radioButtonRoot = tabs.transform;
		return box.GetComponent<T>() ?? box.gameObject.AddComponent<T>();
	}

	/// <summary>A list row (a prefab): a touchable checkbox, as the lists make their rows one radio group.</summary>
	static GameObject Row(string name)
	{
		GameObject row = Obj(name);
		row.AddComponent<BoxCollider>();
		row.AddComponent<UICheckbox>();
		return row;
	}

	/// <summary>A scrolled list: a draggable panel holding a grid.</summary>
	static GameObject List(string name, GameObject parent)
	{
		GameObject list = Obj(name, parent);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>();
		GameObject grid = Obj("Grid", list);
		grid.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		return grid;
	}

	/// <summary>A function panel's root: FPanelHelper (hides the tables, slides a phone's panel in) and the close button "FPanel_close".</summary>
	static GameObject Panel(string name)
	{
		GameObject root = Obj(name);
		root.AddComponent<FPanelHelper>();
		Button<FPanelCloseDriver>("FPanel_close", root, "Close");
		return root;
	}

	static GameObject Sprite(string name, GameObject parent) { return Add<UIFilledSprite>(name, parent).gameObject; }

	static UISysFontLabel SysLabel(string name, GameObject parent, string text = "")
	{
		UISysFontLabel l = Add<UISysFontLabel>(name, parent);
		l.Text = text;
		return l;
	}

	// ---- messages, settings, help, update ----

	/// <summary>The message box of every scene (FPAlertDialog): title, head, icon, and the buttons that close it.</summary>
	static GameObject Alert()
	{
		GameObject alert = Obj("FPanel-Alert");
		alert.AddComponent<FPAlertDialog>();
		alert.AddComponent<FPanelHelper>();
		alert.AddComponent<FPanelHelperSingle>();
		// The confirm button sends its message (FPAlertDialog sets it) before it closes the box.
		GameObject sure = Button<UIButtonMessage>("ButtonSure", alert, "OK").gameObject;
		sure.AddComponent<FPAlertClose>();
		Button<FPAlertClose>("ButtonCancel", alert, "Cancel");
		Label("Title", alert);
		Label("Head", alert);
		Add<UISprite>("alertIcon", alert);
		return alert;
	}

	/// <summary>Settings (no script of its own in the code): a title and the button that closes it.</summary>
	static GameObject Setting()
	{
		GameObject root = Obj("FPanel-Setting");
		Label("Title", root, "Settings");
		Button<FPClickDestroy>("Close", root, "Close");
		return root;
	}

	/// <summary>The help panel: its text and the close button.</summary>
	static GameObject Help(string name)
	{
		GameObject root = Panel(name);
		Label("Text", root, "Help");
		return root;
	}

	/// <summary>The forced update (FPUpdateDialog): its text and the button that opens the store.</summary>
	static GameObject UpdateDialog()
	{
		GameObject root = Obj("FPanel-Update");
		root.AddComponent<FPUpdateDialog>().content = Label("Content", root);
		Send("ButtonUpdate", root, root, "OpenAppUrl", "Update");
		return root;
	}

	/// <summary>The daily bonus the hall opens by itself on a new day (FPFreeBtDr): seven days, the claim button.</summary>
	static GameObject DailyBonus()
	{
		GameObject bonus = Obj("FPanel-FreeGolds");
		bonus.AddComponent<BoxCollider>();
		FPFreeGoldsDr panel = bonus.AddComponent<FPFreeGoldsDr>();
		panel.DayTitle = Add<UISysFontLabel>("DayTitle", bonus);
		panel.GoldsTitle = Add<UISysFontLabel>("GoldsTitle", bonus);
		panel.Status = Obj("Status", bonus);
		for (int i = 1; i <= 7; i++) {
			FPDayDr day = Add<FPDayDr>("day" + i, panel.Status);
			day.day = day.gameObject.AddComponent<UISprite>();
			day.now = Add<UISprite>("Now", day.gameObject);
			day.title = Label("Title", day.gameObject, "Day " + i);
		}
		Send("Button", bonus, bonus, "getGoldsOnClick", "Collect");
		return bonus;
	}

	// ---- person info: base info, bank, my tools ----

	/// <summary>
	/// Person info (FPStartPerInfo): the tabs BaseInfoBt, MyBankBt and MyTools; the base info with
	/// its values, the avatar and name buttons and the VIP rebate; the bank with its two inputs; the
	/// list of owned cards.
	/// </summary>
	static GameObject PersonInfo()
	{
		GameObject root = Panel("FPanel-PersonInfo");
		FPStartPerInfo start = root.AddComponent<FPStartPerInfo>();
		GameObject tabs = start.checkTabs = Obj("Tabs", root);

		GameObject info = Obj("BaseInfo", root);
		FPBaseInfoDriver baseInfo = info.AddComponent<FPBaseInfoDriver>();
		Tab<FPBaeInfoTab>("BaseInfoBt", tabs, "Info").baseInfoPanel = info;
		baseInfo.UserValue = Obj("UserValue", info);
		baseInfo.UserValue.AddComponent<FPBaseValueDriver>();
		SysLabel("UserName", baseInfo.UserValue);
		foreach (string n in new[] { "ID", "Level", "Exp", "HasStones", "HasGoldsNow", "HasGoldsMax", "Shu", "Ying", "ShengLv", "ShangZhuang", "Zuidalz" })
			Label(n, baseInfo.UserValue);
		Sprite("DefaultProfile", info).AddComponent<FPBitmap>();
		baseInfo.vipBtn = Add<UISprite>("VipIcon", info);
		baseInfo.vipFlag = Label("VipFlag", info, "VIP").gameObject;
		Send("ChangHeadBt", info, info, "changeHead", "Change avatar");
		Send("ChangNameBt", info, info, "changeName", "Change name");
		Send("RebateBt", info, info, "RebateDialog", "VIP rebate");
		baseInfo.rebatePrefab = Engine.BuildAsset(Rebate);

		GameObject bank = Obj("Bank", root);
		Tab<FPMyBankBtDriver>("MyBankBt", tabs, "Bank").targetReciever = bank;
		FPMyBankPanel panel = bank.AddComponent<FPMyBankPanel>();
		panel.LabelBankGolds = Label("BankGolds", bank).gameObject;
		panel.LabelGameGolds = Label("GameGolds", bank).gameObject;
		panel.InputStore = Input<UIInput>("InputStore", bank, "Golds to save").gameObject;
		panel.InputGetOut = Input<UIInput>("InputGetOut", bank, "Golds to take").gameObject;
		Send("Save", bank, bank, "storeGolds");
		Send("Get", bank, bank, "getOutGolds");

		FPMyToolsRe tools = Tab<FPMyToolsRe>("MyTools", tabs, "My tools");
		tools.FPanelListViewGrid = List("ToolList", root).GetComponent<UIGrid>();
		GameObject item = tools.FPanelToolsItemPrefab = Obj("ToolItem");
		FPMyToolItemDr tool = item.AddComponent<FPMyToolItemDr>();
		tool.Card_Icon = Sprite("Icon", item);
		tool.Card_name = Label("Name", item).gameObject;
		tool.Card_info = Label("Info", item).gameObject;
		tool.Card_timeLen = Label("TimeLen", item).gameObject;
		tool.Card_state = Label("State", item, "Used today").gameObject;
		Send("ButtonBuy", item, item, "buyButtonOnClick", "Use");
		return root;
	}

	/// <summary>The VIP rebate (BaccaratRebateMgr): the bonus, the claim button and the close button.</summary>
	static GameObject Rebate()
	{
		GameObject root = Obj("RebateDialog");
		BaccaratRebateMgr rebate = root.AddComponent<BaccaratRebateMgr>();
		rebate.bonus = Label("Bonus", root);
		rebate.btn = Send("GetRebate", root, root, "SendRebateReq", "Collect").GetComponent<UIButton>();
		rebate.btn.tweenTarget = rebate.btn.transform.Find("Background").gameObject;
		Button<FPClickDestroy>("Close", root, "Close");
		return root;
	}

	/// <summary>The rename panel (FPChangeNameDr): "ChangeName" with the input and its buttons (the close one two levels under the root), "Progress".</summary>
	static GameObject ChangeName()
	{
		GameObject root = Obj("FPanel-ChangeName");
		FPChangeNameDr rename = root.AddComponent<FPChangeNameDr>();
		Label("Progress", root, "...");
		GameObject form = Obj("ChangeName", root);
		UIInputSysfont input = Input<UIInputSysfont>("InputName", form, "New name");
		SysLabel("Text", input.gameObject);
		rename.InputName = input.gameObject;
		Send("ButtonSure", form, root, "changeNameOnClick", "OK");
		Button<FPCHNameClose>("ButtonClose", form, "Close");
		return root;
	}

	// ---- friends and world rank ----

	/// <summary>
	/// Friends (FPWorldRankMgr loads the rich lists): the tabs MyFriendsTab (platform friends),
	/// MyFriendsCardTab (game friends), LevelRank and GoldsRank (the config's world ranks), RichTotal
	/// and RichYesterday (the rich lists); the lists, and the friend's detail three levels under the
	/// root, as its mail button closes the panel.
	/// </summary>
	static GameObject Friends()
	{
		GameObject root = Panel("FPanel-Friends");
		root.AddComponent<FPWorldRankMgr>();
		GameObject tabs = Obj("Tabs", root);
		GameObject detail = FriendDetail(Obj("Info", Obj("Friends", root)));
		GameObject row = FriendRow();

		FPanelFriendRefresh mine = Tab<FPanelFriendRefresh>("MyFriendsTab", tabs, "My friends");
		mine.FPanelFriendPrefab = row;
		mine.FriendInfo = detail;
		mine.FPanelListViewGrid = List("MyFriendList", root).GetComponent<UIGrid>();
		FPCardFriendRefresh game = Tab<FPCardFriendRefresh>("MyFriendsCardTab", tabs, "Game friends");
		game.FPanelFriendPrefab = row;
		game.FriendInfo = detail;
		game.FPanelListViewGrid = List("GameFriendList", root).GetComponent<UIGrid>();

		GameObject rankList = Obj("WorldRank", root);
		FPanelRankMSGReciever rank = rankList.AddComponent<FPanelRankMSGReciever>();
		rank.FPanelFriendPrefab = row;
		rank._friendInfo = detail;
		rank.FPanelListViewGrid = List("RankList", rankList).GetComponent<UIGrid>();
		rank.CheckboxLevel = RankTab("LevelRank", tabs, "Level rank", rankList, "OnMyFRLevelChecked").gameObject;
		rank.CheckboxGolds = RankTab("GoldsRank", tabs, "Golds rank", rankList, "OnMyFRGoldsChecked").gameObject;

		GameObject richList = Obj("RichRank", root);
		FPanelGoldRankCheck rich = richList.AddComponent<FPanelGoldRankCheck>();
		rich.goldRankGrid = List("RichList", richList);
		rich.goldsTotalBtn = RankTab("RichTotal", tabs, "Richest", richList, "OnGoldsTotal");
		rich.goldsYesterdayBtn = RankTab("RichYesterday", tabs, "Yesterday's winners", richList, "OnGoldYesterDay");
		GameObject item = rich.goldRankPrefab = Obj("RichItem");
		FPanelFriendGoldRankItem richItem = item.AddComponent<FPanelFriendGoldRankItem>();
		richItem.nickname = SysLabel("Nickname", item);
		richItem.golds = Label("Golds", item);
		richItem.vipFlag = Add<UISprite>("Vip", item);
		Sprite("Profile", item);
		return root;
	}

	static UICheckbox RankTab(string name, GameObject tabs, string text, GameObject receiver, string function)
	{
		UICheckbox box = Tab<UICheckbox>(name, tabs, text);
		box.eventReceiver = receiver;
		box.functionName = function;
		return box;
	}

	/// <summary>A friend or rank row (FPanelFriendItemValue): name, place, avatar, state and sex icons, VIP flag.</summary>
	static GameObject FriendRow()
	{
		GameObject row = Row("FriendItem");
		FPanelFriendItemValue value = row.AddComponent<FPanelFriendItemValue>();
		value.Label = Label("Name", row);
		value.ChannalName = Label("Place", row);
		Sprite("Profile", row).AddComponent<FPBitmap>();
		Sprite("beasy", row);
		Sprite("Sexy", row);
		value.vipFlag = Label("Vip", row, "VIP").gameObject;
		return row;
	}

	/// <summary>A friend's detail (FPMyFriendInfoDr): values, avatar, place, and the invite, follow, send chips and delete buttons.</summary>
	static GameObject FriendDetail(GameObject parent)
	{
		GameObject go = Obj("FriendInfo", parent);
		FPMyFriendInfoDr detail = go.AddComponent<FPMyFriendInfoDr>();
		detail.NikeName = SysLabel("NikeName", go).gameObject;
		detail.Golds = SysLabel("Golds", go).gameObject;
		detail.Level = SysLabel("Level", go).gameObject;
		detail.Ying = SysLabel("Ying", go).gameObject;
		detail.Shu = SysLabel("Shu", go).gameObject;
		detail.Slv = SysLabel("Slv", go).gameObject;
		detail.ChannalNameLabel = Label("Place", go);
		detail.FriendProfile = Sprite("Profile", go);
		detail.FriendProfile.AddComponent<FPBitmap>();
		detail.vipFlag = Label("Vip", go, "VIP").gameObject;
		Send("ButtonInviteFr", go, go, "inviteFriend", "Invite");
		Send("ButtonInviteToPlay", go, go, "followFriendDo", "Follow");
		detail.sendGoldsBtn = Send("ButtonSendChips", go, go, "SendChipsOnClick", "Send chips");
		detail.delFriendBtn = Send("ButtonDelete", go, go, "delFriendOnClick", "Delete");
		return go;
	}

	// ---- mail ----

	/// <summary>
	/// Mail (FPEmailManager, FPEmailStartDr): the tabs Inbox and WriteEmail, the inbox list, the
	/// reader "LookEmail", and the form; its recipient button "ButtonUserList" shows the name in
	/// "Label" on phones, in "UISysFontLabel" on tablets and PC.
	/// </summary>
	static GameObject Mail(bool ios)
	{
		GameObject root = Panel("FPanel-Email");
		root.AddComponent<FPEmailManager>();
		FPEmailStartDr start = root.AddComponent<FPEmailStartDr>();
		GameObject tabs = start.CheckTabs = Obj("Tabs", root);
		// The inbox's driver before its checkbox: its OnClick shows the list before OnActivate fills it.
		FPInboxDriver inbox = Button<FPInboxDriver>("Inbox", tabs, "Inbox");
		inbox.gameObject.AddComponent<UICheckbox>().radioButtonRoot = tabs.transform;
		FPWriteEmailTabDriver write = Tab<FPWriteEmailTabDriver>("WriteEmail", tabs, "Write");
		inbox.WriteEmailTab = write.gameObject;
		inbox.FPanelListGrid = List("InboxList", root).GetComponent<UIGrid>();
		inbox.InboxList = inbox.FPanelListGrid.transform.parent.gameObject;

		GameObject look = inbox.LookEmailObj = Obj("LookEmail", root);
		FPEmailReadDriver reader = look.AddComponent<FPEmailReadDriver>();
		reader.inboxTab = inbox.gameObject;
		reader.WriteEmailTab = write.gameObject;
		reader.LookEmailObj = look;
		Label("EmailTitle", look);
		Label("EmailUserAndDate", look);
		Label("EmailExtraGolds", look);
		Sprite("DefaultProfile", look);
		reader.emailContentGrid = Obj("ContentGrid", look);
		reader.emailContentGrid.AddComponent<UIGrid>();
		reader.emailContentObj = Label("Content", reader.emailContentGrid).gameObject;
		Send("GetGolds", look, look, "GetEmailGolds", "Collect golds");
		Send("Reply", look, look, "EmailReadReplyOnClick", "Reply");
		Send("Delete", look, look, "delEmailOnClick", "Delete");

		GameObject item = inbox.EmailItemPrefab = Obj("EmailItem");
		FPEmailItemDriver row = item.AddComponent<FPEmailItemDriver>();
		row.title = Label("Title", item);
		row.dateinfo = Label("Date", item);
		Sprite("DefaultProfile", item).AddComponent<FPBitmap>();
		Sprite("FP_Email_noGolds_noread", item);
		Send("Look", item, item, "ButtonLookOnClick", "Read");
		Send("Reply", item, item, "ButtonReplyOnClick", "Reply");

		GameObject form = write.targetReciever = Obj("WritePage", root);
		FPWriteEmailDriver writer = form.AddComponent<FPWriteEmailDriver>();
		writer.InboxTab = inbox.gameObject;
		GameObject to = Obj("ButtonUserList", form);
		to.AddComponent<BoxCollider>();
		to.AddComponent<CLPopupList>();
		writer.EmailReciever = Label(ios ? "Label" : "UISysFontLabel", to, "Choose a friend").gameObject;
		writer.InputEmailId = Input<UIInput>("InputEmailId", form, "");
		writer.InputEmailTitle = Input<UIInputExtend>("InputEmailTitle", form, "Title").gameObject;
		writer.InputEmailContent = Input<UIInputExtend>("InputEmailContent", form, "Text").gameObject;
		writer.InputEmailGolds = Input<UIInput>("InputEmailGolds", form, "Golds").gameObject;
		Send("Send", form, form, "OnSubmitClick", "Send");
		return root;
	}

	/// <summary>The recipient picker (EmailRecItemDriver): its list (FPRecieverListDriver) two levels under the root, as a chosen row closes it, and the close button.</summary>
	static GameObject RecipientList()
	{
		GameObject root = Obj("EmailRecItem");
		GameObject list = Obj("List", Obj("Panel", root));
		list.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		list.AddComponent<FPRecieverListDriver>();
		root.AddComponent<EmailRecItemDriver>().EmailRecItem = list;
		Button<FPEmailSiderDriver>("Close", root, "Close").destroyObj = root;
		return root;
	}

	/// <summary>A recipient row (FPanelEmailRecieverDr).</summary>
	static GameObject Recipient()
	{
		GameObject row = Obj("FPanelEmailReciever");
		row.AddComponent<BoxCollider>();
		row.AddComponent<FPanelEmailRecieverDr>().labelObj = Label("Label", row).gameObject;
		return row;
	}

	// ---- shop ----

	/// <summary>
	/// The shop (FPBuyManager): the tabs BuyGolds, BuyCards and BuyDiamond, each with its grid (a
	/// row's fourth parent is the root, as its paid purchase reloads the owned cards there).
	/// </summary>
	static GameObject Shop()
	{
		GameObject root = Panel("FPanel-Recharge");
		FPBuyManager shop = root.AddComponent<FPBuyManager>();
		GameObject tabs = shop.checkTabs = Obj("Tabs", root);
		GameObject item = ShopItem();
		FPBuyGodsRefresh chips = Tab<FPBuyGodsRefresh>("BuyGolds", tabs, "Chips");
		chips.GetComponent<UICheckbox>().startsChecked = true;
		chips.FPanelBuyItemPrefab = item;
		chips.FPanelListViewGrid = Add<UIGrid>("Grid", chips.gameObject);
		FPBuyWorkCardRe cards = Tab<FPBuyWorkCardRe>("BuyCards", tabs, "Cards");
		cards.FPanelBuyItemPrefab = item;
		cards.FPanelListViewGrid = Add<UIGrid>("Grid", cards.gameObject);
		FPBuyDiamondCardRe diamonds = Tab<FPBuyDiamondCardRe>("BuyDiamond", tabs, "Diamond cards");
		diamonds.FPanelBuyItemPrefab = item;
		diamonds.FPanelListViewGrid = Add<UIGrid>("Grid", diamonds.gameObject);
		return root;
	}

	/// <summary>A shop row (FPBuyItemDr): icon, name, purpose, new and old price with their currency marks, the buy button.</summary>
	static GameObject ShopItem()
	{
		GameObject item = Obj("BuyItem");
		FPBuyItemDr row = item.AddComponent<FPBuyItemDr>();
		row.Card_Icon = Sprite("Icon", item);
		row.Card_name = Label("Name", item).gameObject;
		row.Card_info = Label("Info", item).gameObject;
		row.Card_pricenew = SysLabel("PriceNew", item).gameObject;
		row.Card_priceold = SysLabel("PriceOld", item).gameObject;
		row.NewCurrency = Obj("NewCurrency", item);
		row.OldCurrency = Obj("OldCurrency", item);
		Send("Buy", item, item, "buyButtonOnClick", "Buy");
		return item;
	}

	/// <summary>
	/// An offer of three packs (NovicevPanel, DiscountPanel): "Pay1".."Pay3" (shown when the server
	/// lists a pack), each with its name and prices, the pick mark, the recharge button, the close
	/// button.
	/// </summary>
	static GameObject Offer<T>(string name) where T : Component
	{
		GameObject root = Obj(name);
		T offer = root.AddComponent<T>();
		GameObject[] desc = new GameObject[3], price = new GameObject[3], old = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject pack = Send("Pay" + (i + 1), root, root, "OnClickPay" + (i + 1), "");
			pack.SetActive(false);
			desc[i] = Label("Name", pack).gameObject;
			// The novice offer shows a pack by the price's parent, the discount by its grandparent.
			GameObject prices = offer is DiscountPanel ? Obj("Prices", pack) : pack;
			price[i] = SysLabel("Price", prices).gameObject;
			old[i] = SysLabel("OldPrice", prices).gameObject;
		}
		GameObject recharge = Send("Recharge", root, root, "OnClickRecharge", "Recharge");
		Button<FPClickDestroy>("Close", root, "Close");
		if (offer is NovicevPanel) {
			NovicevPanel novice = offer as NovicevPanel;
			novice.payDesc = desc;
			novice.payPrice = price;
			novice.payOldPrice = old;
			novice.titleWord = Label("Title", root, "Novice offer").gameObject;
			novice.noviceInfo = Label("Info", root).gameObject;
			novice.leftTime = Label("LeftTime", root).gameObject;
			novice.selected = Sprite("Selected", root);
			novice.rechargeBtnBg = recharge.transform.Find("Background").gameObject;
		} else {
			DiscountPanel discount = offer as DiscountPanel;
			discount.payDesc = desc;
			discount.payPrice = price;
			discount.payOldPrice = old;
		}
		return root;
	}

	/// <summary>The free VIP trial: its button (HallGetVipControl closes its parent, the panel).</summary>
	static GameObject VipTrial()
	{
		GameObject root = Obj("Vip_panel");
		Label("Text", root, "Three days of VIP, free");
		Button<HallGetVipControl>("GetVip", root, "Get VIP");
		return root;
	}

	// ---- free chips ----

	/// <summary>The free chips menu (FreeChips): the list of offers, the shop, close.</summary>
	static GameObject FreeChipsMenu()
	{
		GameObject root = Obj("FreeChipsPanel");
		FreeChips menu = root.AddComponent<FreeChips>();
		menu.background = Add<UISprite>("Background", root);
		menu.tohao = Add<UISprite>("Title", root);
		menu.freeChipsPrefab = (GameObject)Resources.Load("FreeChipsListPanel");
		Send("GetFreeChips", root, root, "OnClickFreeChips", "Free chips");
		Send("BuyChips", root, root, "OnClickBuyChips", "Buy chips");
		Send("Close", root, root, "OnClickClose", "Close");
		return root;
	}

	/// <summary>The free chip offers (FreeChipsList): rows two levels under the root (a row's offer panel replaces it), close.</summary>
	static GameObject FreeChipsList()
	{
		GameObject root = Obj("FreeChipsListPanel");
		FreeChipsList list = root.AddComponent<FreeChipsList>();
		list.listParent = Add<UIGrid>("Grid", Obj("List", root)).gameObject;
		Send("Close", root, root, "OnClickClose", "Close");
		GameObject item = list.itemPrefab = Obj("FreeChipsItem");
		FreeChipsItem offer = item.AddComponent<FreeChipsItem>();
		offer.name = Label("Title", item);
		offer.chips = Label("Chips", item);
		offer.btn = Send("GetButton", item, item, "OnClickGet").GetComponent<UIButton>();
		return root;
	}

	/// <summary>An offer's panel (like the page, invite friends, send gifts): the offer, the friends to choose, its buttons, close.</summary>
	static GameObject FreeChipsOffer<T>(string name, params string[] buttons) where T : Component
	{
		GameObject root = Obj(name);
		T offer = root.AddComponent<T>();
		FreeChipsInvite invite = offer as FreeChipsInvite;
		FreeChipsSendGift gift = offer as FreeChipsSendGift;
		if (invite != null || gift != null) {
			UILabel info = Label("Info", root), chips = Label("Chips", root);
			GameObject friends = Add<UIGrid>("Friends", root).gameObject;
			UIButton all = Send("SelectAll", root, root, "OnClickSelectAll").GetComponent<UIButton>();
			if (invite != null) { invite.info = info; invite.chips = chips; invite.itemParent = friends; invite.allSelect = all; }
			else { gift.info = info; gift.chips = chips; gift.itemParent = friends; gift.allSelect = all; }
		}
		foreach (string b in buttons)
			if (b != "OnClickSelectAll") Send(b.Substring(7), root, root, b);
		Send("Close", root, root, "OnClickClose");
		return root;
	}

	/// <summary>A friend to invite or to send a gift to (FreeChipsInviteItem): avatar, name, the chosen mark.</summary>
	static GameObject FreeChipsFriend()
	{
		GameObject item = Obj("FreeChips_InviteItem");
		item.AddComponent<BoxCollider>();
		FreeChipsInviteItem friend = item.AddComponent<FreeChipsInviteItem>();
		friend.avatar = Add<UITexture>("Avatar", item).gameObject;
		friend.name = Label("Name", item).gameObject;
		friend.select = Sprite("Selected", item);
		return item;
	}

	// ---- agents ----

	/// <summary>
	/// The agents (FPanelAgent): regions, the agents of the chosen one, the chosen agent's detail
	/// with its mail, apply, modify and cancel buttons and the two inputs of the modify form.
	/// </summary>
	static GameObject Agents()
	{
		GameObject root = Panel("FPanel-Agent");
		FPanelAgent agents = root.AddComponent<FPanelAgent>();
		agents.prefectureParent = Add<UIGrid>("Regions", root).gameObject;
		agents.agentParent = List("AgentList", root);
		GameObject detail = Obj("Agent", root);
		agents.name = SysLabel("Name", detail).gameObject;
		agents.phone = Label("Phone", detail).gameObject;
		agents.chips = Label("Chips", detail).gameObject;
		agents.info = Label("Info", detail).gameObject;
		agents.avatar = Add<UITexture>("Avatar", detail).gameObject;
		agents.phoneInput = Input<UIInput>("PhoneInput", detail).gameObject;
		agents.infoInput = Input<UIInput>("InfoInput", detail).gameObject;
		agents.sendEmailBtn = Send("SendEmail", root, root, "SendEmail", "Mail");
		agents.applyBtn = Send("Apply", root, root, "ApplyAgent", "Become an agent");
		agents.modifyBtn = Send("Modify", root, root, "ModifyInfo", "Modify");
		agents.cencalBtn = Send("Cancel", root, root, "Cancel", "Cancel");

		GameObject region = agents.prefecturePrefab = Row("Region");
		region.AddComponent<FPanelPrefectureItem>().label = Label("Label", region).gameObject;
		GameObject item = agents.agentPrefab = Row("AgentItem");
		FPanelAgenttem agent = item.AddComponent<FPanelAgenttem>();
		agent.name = SysLabel("Name", item).gameObject;
		agent.prefecture = Label("Region", item).gameObject;
		agent.phone = Label("Phone", item).gameObject;
		agent.chips = Label("Chips", item).gameObject;
		agent.avatar = Add<UITexture>("Avatar", item).gameObject;
		agent.deAvatar = Sprite("DefaultAvatar", item);
		return root;
	}

	/// <summary>The agent application (FPanelApplyAgent): six inputs (their placeholders are the warnings), apply and cancel.</summary>
	static GameObject ApplyAgent()
	{
		GameObject root = Obj("FPanelApplyAgent");
		root.AddComponent<FPanelHelper>();
		FPanelApplyAgent apply = root.AddComponent<FPanelApplyAgent>();
		apply.name = Input<UIInput>("InputName", root, "Your name");
		apply.number = Input<UIInput>("InputNumber", root, "ID number");
		apply.precture1 = Input<UIInput>("InputRegion", root, "Region");
		apply.precture2 = Input<UIInput>("InputState", root, "State");
		apply.phone = Input<UIInput>("InputPhone", root, "Phone");
		apply.qq = Input<UIInput>("InputQQ", root, "Messenger");
		Send("ButtonApply", root, root, "OnClickApply", "Apply");
		Send("ButtonCancel", root, root, "OnClickCencal", "Cancel");
		return root;
	}

	// ---- support ----

	/// <summary>The support panel (FPFeedBackDr): the questions and answers in a table, the input, send.</summary>
	static GameObject Support(string name)
	{
		GameObject root = Panel(name);
		FPFeedBackDr feedback = root.AddComponent<FPFeedBackDr>();
		GameObject list = Obj("Questions", root);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>();
		feedback.listGrid = Add<UITable>("Table", list);
		feedback.InputObj = Input<UIInputExtend>("QuestionInput", root, "Your question").gameObject;
		Send("SendQuestion", root, root, "sendFeedback", "Send");
		GameObject item = feedback.feedBackItem = Obj("Question");
		item.AddComponent<UIDragPanelContents>();
		FPQuestionItemDr q = item.AddComponent<FPQuestionItemDr>();
		q.Icon = Add<UISprite>("Icon", item);
		q.ContentLabel = SysLabel("Content", item);
		q.ContentLabel.gameObject.AddComponent<FPQuestionContentDr>();
		return root;
	}

	// ---- players' cards ----

	/// <summary>
	/// A player's card (UserInfoPanel, the phone's two, the friend request): its values and buttons
	/// as widgets named after its fields, the labels it finds by name, the level bar, the item
	/// buttons (items 1..6) with their backgrounds; a touch on the card closes it.
	/// </summary>
	static GameObject Card<T>() where T : MonoBehaviour
	{
		GameObject card = Obj(typeof(T).Name);
		card.AddComponent<BoxCollider>();
		T panel = card.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(UIButtonHelper)) {
				GameObject b = W(f.Name, card);
				b.AddComponent<BoxCollider>();
				f.SetValue(panel, b.GetComponent<UIButtonHelper>());
			} else if (f.Name.StartsWith("itemButton") || f.Name == "useItemButton") {
				GameObject b = W(f.Name, card);
				b.AddComponent<BoxCollider>();
				W("Background", b);
				if (f.Name != "useItemButton") b.AddComponent<GameIPHONEPayItemButton>().currentIndex = int.Parse(f.Name.Substring("itemButton".Length));
				f.SetValue(panel, b);
			}
		}
		Fill(panel);
		foreach (string n in new[] { "levelProgress", "expProgress" }) {
			FieldInfo bar = typeof(T).GetField(n);
			if (bar != null) ((GameObject)bar.GetValue(panel)).AddComponent<UISlider>();
		}
		foreach (string n in new[] { "MoneyLabel", "PlayerLevelLabel", "PlayerNameLabel", "LevelLabel" }) W(n, card);
		card.transform.Find("PlayerNameLabel").gameObject.AddComponent<SysFontText>();
		return card;
	}

	// ---- account ----

	/// <summary>
	/// Register or log in to an account (CyradorRegLoginManager): title, notice, the email,
	/// nickname and password rows, the register, login and go-to-login buttons, lost password,
	/// close.
	/// </summary>
	static GameObject RegLogin(string name)
	{
		GameObject root = Obj(name);
		root.AddComponent<FPanelHelper>();
		CyradorRegLoginManager form = root.AddComponent<CyradorRegLoginManager>();
		form.title = SysLabel("Title", root);
		form.notice = SysLabel("Notice", root);
		form.email = FormRow("Email", root, "OnEmailSubmit");
		form.nickname = FormRow("Nickname", root, "OnNickSubmit");
		form.pass = FormRow("Password", root, "OnPassSubmit");
		form.pass.input.isPassword = true;
		form.ButtonReg = Send("ButtonReg", root, root, "OnRegClick", "Register").GetComponent<UIButton>();
		form.ButtonLogin = Send("ButtonLogin", root, root, "OnLoginClick", "Log in").GetComponent<UIButton>();
		form.ButtonGoLogin = Send("ButtonGoLogin", root, root, "OnGoLoginClick", "I have an account").GetComponent<UIButton>();
		form.lostPassword = Send("LostPassword", root, root, "OnLostClick", "Lost password");
		Send("ButtonClose", root, root, "OnClose", "Close");
		// What the Android back key presses.
		Button<FPanelCloseDriver>("FPanel_close", root, "Back");
		return root;
	}

	static CyradorRegFormInput FormRow(string name, GameObject parent, string submit)
	{
		CyradorRegFormInput row = Add<CyradorRegFormInput>(name, parent);
		row.text = SysLabel("Text", row.gameObject, name);
		row.input = Input<UIInput>("Input", row.gameObject);
		row.input.eventReceiver = parent;
		row.input.functionName = submit;
		return row;
	}

	/// <summary>The password reset (CyradorResetPass): the email input, its progress mark, OK, close.</summary>
	static GameObject ResetEmail()
	{
		GameObject root = Panel("FPanel-ResetEmail");
		CyradorResetPass reset = root.AddComponent<CyradorResetPass>();
		reset.email = Input<UIInput>("InputEmail", root, "Email");
		reset.progress = Label("Progress", root, "...").gameObject;
		reset.ok = Send("ButtonOK", root, root, "ResetEmailClick", "Send").GetComponent<UIButton>();
		return root;
	}
}
