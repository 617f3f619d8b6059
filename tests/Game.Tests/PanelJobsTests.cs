using GardeVio.PelteNo;
using UnityEngine;
using Xunit;
using static Scenes;

// The function panels' jobs (JOBS.md 2.4), opened from the hall; each prefab's objects are built
// here as the prefab holds them.
public class PanelJobsTests : HallTestBase
{
	static GameObject Button(string name, GameObject parent, GameObject target, string function)
	{
		UIButtonMessage b = Obj(name, parent).AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = function;
		return b.gameObject;
	}

	static GameObject Input(string name, GameObject parent)
	{
		GameObject input = Obj(name, parent);
		Label("Label", input);
		input.AddComponent<UIInput>();
		return input;
	}

	static GameObject PersonInfoPrefab()
	{
		GameObject root = Obj("FPanel-PersonInfo");
		root.AddComponent<FPanelHelper>();
		FPStartPerInfo start = root.AddComponent<FPStartPerInfo>();
		start.checkTabs = Obj("Tabs", root);
		GameObject bank = Obj("Bank", root);
		FPMyBankPanel panel = bank.AddComponent<FPMyBankPanel>();
		panel.LabelBankGolds = Label("BankGolds", bank).gameObject;
		panel.LabelGameGolds = Label("GameGolds", bank).gameObject;
		panel.InputGetOut = Input("InputGetOut", bank);
		panel.InputStore = Input("InputStore", bank);
		Button("Save", bank, bank, "storeGolds");
		Button("Get", bank, bank, "getOutGolds");
		GameObject bankTab = Obj("MyBankBt", start.checkTabs);
		bankTab.AddComponent<UICheckbox>();
		bankTab.AddComponent<FPMyBankBtDriver>().targetReciever = bank;
		GameObject tools = Obj("MyTools", start.checkTabs);
		tools.AddComponent<UICheckbox>();
		FPMyToolsRe toolList = tools.AddComponent<FPMyToolsRe>();
		toolList.FPanelListViewGrid = Obj("Grid", tools).AddComponent<UIGrid>();
		toolList.FPanelToolsItemPrefab = Obj("ToolItem");
		FPMyToolItemDr tool = toolList.FPanelToolsItemPrefab.AddComponent<FPMyToolItemDr>();
		tool.Card_Icon = Obj("Icon", toolList.FPanelToolsItemPrefab);
		tool.Card_Icon.AddComponent<UIFilledSprite>();
		tool.Card_info = Label("Info", toolList.FPanelToolsItemPrefab).gameObject;
		tool.Card_name = Label("Name", toolList.FPanelToolsItemPrefab).gameObject;
		tool.Card_state = Label("State", toolList.FPanelToolsItemPrefab).gameObject;
		tool.Card_timeLen = Label("TimeLen", toolList.FPanelToolsItemPrefab).gameObject;
		Obj("ButtonBuy", toolList.FPanelToolsItemPrefab);
		Obj("FPanel_close", root).AddComponent<FPanelCloseDriver>();
		return root;
	}

	void OpenPersonInfo(string path)
	{
		Resources.Register(path, PersonInfoPrefab);
		UICamera.Click(GameObject.Find("BankButton"));
	}

	[Fact]
	public void TheBankSavesAndGivesBackGolds()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		OpenPersonInfo("Profabs/FunctionPanel/FPanel-PersonInfo/FPanel-PersonInfo");
		UILabel bankGolds = GameObject.Find("BankGolds").GetComponent<UILabel>();
		World.RunUntil(() => bankGolds.text == "0");
		UICamera.Type(GameObject.Find("InputStore"), "1000");
		UICamera.Click(GameObject.Find("Save"));
		World.RunUntil(() => bankGolds.text == "1000");
		Assert.Equal(golds - 1000, HallInfo.instance.player.golds);
		UICamera.Type(GameObject.Find("InputGetOut"), "400");
		UICamera.Click(GameObject.Find("Get"));
		World.RunUntil(() => bankGolds.text == "600");
		Assert.Equal((golds - 600).ToString(), GameObject.Find("GameGolds").GetComponent<UILabel>().text);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APanelSlidesInOnAPhoneAndItsCloseButtonTakesItBack()
	{
		LoginAsGuest(true);
		GameObject hall = LoginSceneManager.rootPanel;
		OpenPersonInfo("Profabs/FunctionPanel-IOS/FPanel-PersonInfo/FPanel-PersonInfo");
		Engine.Run(1f);
		Assert.Equal(-FPanelHelper.scrW(), hall.transform.localPosition.x, 1);
		UICamera.Click(GameObject.Find("FPanel_close"));
		Engine.Run(1f);
		Assert.Null(GameObject.Find("FPanel-PersonInfo(Clone)"));
		Assert.Equal(0, hall.transform.localPosition.x, 1);
	}

	static GameObject MailPrefab()
	{
		GameObject root = Obj("FPanel-Email");
		root.AddComponent<FPanelHelper>();
		root.AddComponent<FPEmailManager>();
		FPEmailStartDr start = root.AddComponent<FPEmailStartDr>();
		start.CheckTabs = Obj("Tabs", root);
		GameObject inbox = Obj("Inbox", start.CheckTabs);
		inbox.AddComponent<UICheckbox>();
		FPInboxDriver driver = inbox.AddComponent<FPInboxDriver>();
		driver.InboxList = Obj("InboxList", root);
		driver.InboxList.AddComponent<UIDraggablePanel>();
		driver.FPanelListGrid = Obj("MailGrid", driver.InboxList).AddComponent<UIGrid>();
		GameObject look = driver.LookEmailObj = Obj("LookEmail", root);
		FPEmailReadDriver reader = look.AddComponent<FPEmailReadDriver>();
		reader.inboxTab = inbox;
		reader.LookEmailObj = look;
		reader.emailContentObj = Label("Content", look).gameObject;
		reader.emailContentGrid = Obj("ContentGrid", look);
		reader.emailContentGrid.AddComponent<UIGrid>();
		Label("EmailTitle", look);
		Label("EmailUserAndDate", look);
		Label("EmailExtraGolds", look);
		Obj("DefaultProfile", look).AddComponent<UIFilledSprite>();
		Button("Delete", look, look, "delEmailOnClick");
		GameObject item = driver.EmailItemPrefab = Obj("EmailItem");
		FPEmailItemDriver row = item.AddComponent<FPEmailItemDriver>();
		row.title = Label("Title", item);
		row.dateinfo = Label("Date", item);
		Obj("DefaultProfile", item).AddComponent<UIFilledSprite>().gameObject.AddComponent<FPBitmap>();
		Obj("FP_Email_noGolds_noread", item).AddComponent<UIFilledSprite>();
		Button("Look", item, item, "ButtonLookOnClick");
		return root;
	}

	[Fact]
	public void AMailIsReadAndThenDeleted()
	{
		LoginAsGuest();
		Resources.Register("Profabs/FunctionPanel/FPanel-Email/FPanel-Email", MailPrefab);
		UICamera.Click(GameObject.Find("EmailButton"));
		GameObject grid = GameObject.Find("MailGrid");
		World.RunUntil(() => grid.GetComponentsInChildren<FPEmailItemDriver>().Length == 1);
		Assert.Equal("Welcome", grid.GetComponentInChildren<FPEmailItemDriver>().title.text);
		UICamera.Click(grid.GetComponentInChildren<FPEmailItemDriver>().transform.FindChild("Look").gameObject);
		UILabel content = GameObject.Find("Content").GetComponent<UILabel>();
		World.RunUntil(() => content.text != "");
		Assert.StartsWith("Welcome to the tables.", content.text);
		UICamera.Click(GameObject.Find("Delete"));
		UICamera.Click(GameObject.Find("FPanel-Alert(Clone)").transform.FindChild("ButtonSure").gameObject);
		World.RunUntil(() => FPanelData.EmailList.Count == 0);
		Assert.True(grid.activeInHierarchy);
		Assert.Empty(grid.GetComponentsInChildren<FPEmailItemDriver>());
		Assert.False(GameObject.Find("FPanel-Email(Clone)").transform.FindChild("LookEmail").gameObject.activeSelf);
	}

	static GameObject ShopPrefab()
	{
		GameObject root = Obj("FPanel-Recharge");
		root.AddComponent<FPanelHelper>();
		FPBuyManager shop = root.AddComponent<FPBuyManager>();
		shop.checkTabs = Obj("Tabs", root);
		GameObject chips = Obj("BuyGolds", shop.checkTabs);
		chips.AddComponent<UICheckbox>();
		FPBuyGodsRefresh list = chips.AddComponent<FPBuyGodsRefresh>();
		list.FPanelListViewGrid = Obj("ShopGrid", chips).AddComponent<UIGrid>();
		GameObject item = list.FPanelBuyItemPrefab = Obj("BuyItem");
		FPBuyItemDr row = item.AddComponent<FPBuyItemDr>();
		row.Card_Icon = Obj("Icon", item);
		row.Card_Icon.AddComponent<UIFilledSprite>();
		row.Card_info = Label("Info", item).gameObject;
		row.Card_name = Label("Name", item).gameObject;
		row.Card_pricenew = Obj("PriceNew", item);
		row.Card_pricenew.AddComponent<UISysFontLabel>();
		row.Card_priceold = Obj("PriceOld", item);
		row.Card_priceold.AddComponent<UISysFontLabel>();
		row.NewCurrency = Obj("NewCurrency", item);
		row.OldCurrency = Obj("OldCurrency", item);
		Button("Buy", item, item, "buyButtonOnClick");
		return root;
	}

	[Fact]
	public void AShopPurchaseAnsweredUnpaidLeavesTheGoldsAsTheyWere()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		Resources.Register("Profabs/FunctionPanel/FPanel-Recharge/FPanel-Recharge", ShopPrefab);
		UICamera.Click(GameObject.Find("ShopButton"));
		GameObject grid = GameObject.Find("ShopGrid");
		World.RunUntil(() => grid.GetComponentsInChildren<FPBuyItemDr>().Length == 4);
		FPBuyItemDr first = grid.GetComponentsInChildren<FPBuyItemDr>()[0];
		Assert.Equal("$1", first.Card_pricenew.GetComponent<UISysFontLabel>().Text);
		UICamera.Click(first.transform.FindChild("Buy").gameObject);
		Engine.Run(1f);
		Assert.Contains(Device.commands, c => c.StartsWith(ExternalInterface.PAY_FINSH + " ") && c.Contains("com.example.paigow.chips1"));
		Assert.Equal(golds, HallInfo.instance.player.golds);
		Assert.Null(AlertText());
		Assert.Empty(Debug.errors);
	}
}
