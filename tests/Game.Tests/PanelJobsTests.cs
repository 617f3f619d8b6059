/*
 * Each test drives the hall through simulated taps and typing, steps the engine, and waits with
 * World.RunUntil until a server reply shows in the UI. It then checks the client's HallInfo player
 * against the server's Store record. Every test logs in first through the base class, often with a
 * lambda that edits the user before login. The usual order is: open a panel with Open, wait for
 * its data, act, then assert. Many tests end by requiring Debug.errors to be empty.
 */
using System.Linq;
using GameServer;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

// The function panels' jobs, opened from the hall's buttons; the panels are the
// program's own (host/Panels.cs).
public class PanelJobsTests : HallTestBase
{
	/// <summary>
	/// The object's name is the assertion message, so a failed tap reports which object it was.
	/// </summary>
	static void Click(string name) { Assert.True(UICamera.Click(GameObject.Find(name)), name); }

	/// <summary>A tap that opens a panel, and the frame that starts it.</summary>
	static void Open(string button)
	{
		// Click and a single Engine.Step, so the caller's next Find or Type runs after the frame
		// that starts the panel.
		Click(button);
		Engine.Step();
	}

	/// <summary>
	/// Same pattern as Click, for typing into an input; the name again serves as the failure
	/// message.
	/// </summary>
	static void Type(string name, string text) { Assert.True(UICamera.Type(GameObject.Find(name), text), name); }

	/// <summary>
	/// GetComponentsInChildren includes the named object itself and, by Unity's default, only
	/// active components. It returns an empty array when there are none, so Length and Any checks
	/// work before a list has filled.
	/// </summary>
	static T[] Rows<T>(string list) where T : Component { return GameObject.Find(list).GetComponentsInChildren<T>(); }

	/// <summary>
	/// Many waits below compare this text, so it is read afresh on every RunUntil poll.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void TheBankSavesAndGivesBackGolds()
	{
		// The bank job is open to this user because IsBanker is set before login.
		LoginAs(u => u.IsBanker = 1);
		long golds = HallInfo.instance.player.golds;
		Open("BankButton");
		// A bank balance of "0" marks the bank's reply as arrived, before anything is typed.
		World.RunUntil(() => Text("BankGolds") == "0");
		Type("InputStore", "1000");
		Click("Save");
		World.RunUntil(() => Text("BankGolds") == "1000");
		Assert.Equal(golds - 1000, HallInfo.instance.player.golds);
		Type("InputGetOut", "400");
		Click("Get");
		World.RunUntil(() => Text("BankGolds") == "600");
		// Saving 1000 and taking back 400 leaves 600 in the bank, so the game label shows the
		// starting golds less 600.
		Assert.Equal((golds - 600).ToString(), Text("GameGolds"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void APanelSlidesInOnAPhoneAndItsCloseButtonTakesItBack()
	{
		// The true argument logs in as on a phone, where the panel slides the hall aside.
		LoginAsGuest(true);
		GameObject hall = LoginSceneManager.rootPanel;
		Open("PersonInfoButton");
		Engine.Run(1f);
		// The hall moves left by one full screen width; the check is to one decimal place.
		Assert.Equal(-FPanelHelper.scrW(), hall.transform.localPosition.x, 1);
		Click("FPanel_close");
		Engine.Run(1f);
		Assert.Null(GameObject.Find("FPanel-PersonInfo(Clone)"));
		// After close, the panel clone is gone and the hall is back at x = 0.
		Assert.Equal(0, hall.transform.localPosition.x, 1);
	}

	[Fact]
	public void ANewNameIsTakenByTheServerAndShownInPersonInfo()
	{
		LoginAsGuest();
		Open("PersonInfoButton");
		Click("ChangNameBt");
		Type("InputName", "Lucky Seven");
		Click("ChangeName/ButtonSure");
		// The nickname is checked in three places, in order: the client player, then the UserName
		// label, then the server store.
		World.RunUntil(() => HallInfo.instance.player.nickname == "Lucky Seven");
		World.RunUntil(() => GameObject.Find("UserName").GetComponent<UISysFontLabel>().Text == "Lucky Seven");
		Assert.Null(GameObject.Find("FPanel-ChangeName(Clone)"));
		Assert.Equal("Lucky Seven", Store.FindByUid(HallInfo.instance.player.uid).Nickname);
	}

	[Fact]
	public void AnOwnedCardIsUsedOnceADayFromMyTools()
	{
		// The one prop gives 1000 chips when used, which the golds checks below expect.
		User me = LoginAs(u => u.Props.Add(new Prop { Upid = 1, Pid = 101, Icon = 1, TimeLen = 6, Name = "Daily chips card", BonusChips = 1000, BonusCharms = 1 }));
		long golds = me.Golds;
		Open("PersonInfoButton");
		Open("MyTools");
		// The rows of this player's cards (the list before the reply is the last player's).
		World.RunUntil(() => Rows<FPMyToolItemDr>("ToolList").Any(r => r.workCardItem.upid == me.Props[0].Upid.ToString()));
		// Index 0 is taken only after the wait has seen this player's upid; the player owns a
		// single prop.
		FPMyToolItemDr card = Rows<FPMyToolItemDr>("ToolList")[0];
		Assert.True(UICamera.Click(card.transform.Find("ButtonBuy").gameObject));
		// An active Card_state marks the card as used, and its Buy button is then hidden.
		World.RunUntil(() => card.Card_state.activeSelf);
		Assert.False(card.transform.Find("ButtonBuy").gameObject.activeSelf);
		// Both the server record and the client player must show the 1000 added.
		Assert.Equal(golds + 1000, me.Golds);
		Assert.Equal(golds + 1000, HallInfo.instance.player.golds);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheWorldRankOpensAPlayersDetail()
	{
		User friend = null;
		// The friend is a mutual friend with a golds value the detail can be matched against.
		LoginAs(u => { friend = Store.NewGuest(); friend.Golds = 123456; u.Friends.Add(friend.Uid); friend.Friends.Add(u.Uid); });
		Open("FriendsButton");
		Click("LevelRank");
		// The first rank row that is not the friend is another player, expected to be a guest.
		FPanelFriendItemValue row = Rows<FPanelFriendItemValue>("RankList").First(r => r.Label.text != friend.Nickname);
		Assert.StartsWith("Guest", row.Label.text);
		Assert.True(UICamera.Click(row.gameObject));
		FPMyFriendInfoDr detail = Object.FindObjectOfType<FPMyFriendInfoDr>();
		// A non-empty Slv text is the sign that the detail reply has filled the panel.
		World.RunUntil(() => detail.Slv.GetComponent<UISysFontLabel>().Text != "");
		Assert.Equal(row.Label.text, detail.NikeName.GetComponent<UISysFontLabel>().Text);

		// A friend's row after it: the detail asks for the friend, not the player shown before.
		Click("MyFriendsTab");
		Assert.True(UICamera.Click(Rows<FPanelFriendItemValue>("MyFriendList").Single().gameObject));
		// Slv is cleared so the next wait passes only on the new reply, not on the previous
		// player's text.
		detail.Slv.GetComponent<UISysFontLabel>().Text = "";
		World.RunUntil(() => detail.Slv.GetComponent<UISysFontLabel>().Text != "");
		// 123456 is the friend's golds, set above, so the detail shows the friend, not the ranked
		// player.
		Assert.Equal("123456", detail.Golds.GetComponent<UISysFontLabel>().Text);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void MyHeadOpensMyCardWithNoRoundsPlayedYet()
	{
		LoginAsGuest();
		Click("Playerhead");
		UserInfoPanel card = Object.FindObjectOfType<UserInfoPanel>();
		World.RunUntil(() => card.winPLabel.Text != "");
		// With no rounds played, the win rate shows as "0.00%".
		Assert.Equal("0.00%", card.winPLabel.Text);
	}

	[Fact]
	public void AMailIsReadAndThenDeleted()
	{
		LoginAsGuest();
		Open("EmailButton");
		// A new guest's inbox holds a single mail, the welcome mail.
		World.RunUntil(() => Rows<FPEmailItemDriver>("InboxList").Length == 1);
		FPEmailItemDriver row = Rows<FPEmailItemDriver>("InboxList")[0];
		Assert.Equal("Welcome", row.title.text);
		Assert.True(UICamera.Click(row.transform.Find("Look").gameObject));
		World.RunUntil(() => Text("Content") != "");
		Assert.StartsWith("Welcome to the tables.", Text("Content"));
		Click("Delete");
		// Deleting asks for confirmation in an alert panel.
		Click("FPanel-Alert(Clone)/ButtonSure");
		// The wait is on the client's mail data; the rows and the open mail view must then be gone
		// too.
		World.RunUntil(() => FPanelData.EmailList.Count == 0);
		Assert.Empty(Rows<FPEmailItemDriver>("InboxList"));
		Assert.False(GameObject.Find("FPanel-Email(Clone)").transform.Find("LookEmail").gameObject.activeSelf);
	}

	[Fact]
	public void AMailWithGoldsWrittenToAPlayerReachesHisInbox()
	{
		LoginAsGuest();
		User me = Store.FindByUid(HallInfo.instance.player.uid);
		long golds = me.Golds;
		Open("EmailButton");
		Click("WriteEmail");
		// The mail goes to the sender's own uid, so it lands in the same inbox.
		Type("InputEmailId", me.Uid.ToString());
		Type("InputEmailTitle", "Hello");
		Type("InputEmailContent", "A note");
		Type("InputEmailGolds", "500");
		Click("Send");
		// The expected text is matched exactly as the client shows it.
		World.RunUntil(() => AlertText() == "send succeess!");
		Assert.Equal(golds - 500, me.Golds);
		// The new mail is listed before the welcome mail.
		Assert.Equal(new[] { "Hello", "Welcome" }, me.Mails.Select(m => m.Title));
		Assert.True(GameObject.Find("Inbox").GetComponent<UICheckbox>().isChecked);
	}

	[Fact]
	public void AShopPurchaseAnsweredUnpaidLeavesTheGoldsAsTheyWere()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		Open("ShopButton");
		// The golds tab holds four offers once the shop data has arrived.
		World.RunUntil(() => Rows<FPBuyItemDr>("BuyGolds").Length == 4);
		FPBuyItemDr first = Rows<FPBuyItemDr>("BuyGolds")[0];
		Assert.Equal("$1", first.Card_pricenew.GetComponent<UISysFontLabel>().Text);
		Assert.True(UICamera.Click(first.transform.Find("Buy").gameObject));
		Engine.Run(1f);
		// Device.commands records what the client sent to the device; one must be the pay command
		// carrying this offer's product.
		Assert.Contains(Device.commands, c => c.StartsWith(ExternalInterface.PAY_FINSH + " ") && c.Contains("com.example.paigow.chips1"));
		// An unpaid answer leaves the golds unchanged and raises no alert.
		Assert.Equal(golds, HallInfo.instance.player.golds);
		Assert.Null(AlertText());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheNoviceOfferPaysThroughTheDeviceWhichAnswersUnpaid()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		Open("ActiveButton");
		World.RunUntil(() => GameObject.Find("Pay2") != null);
		Click("Pay2");
		Click("Recharge");
		Engine.Run(1f);
		Assert.Contains(Device.commands, c => c.StartsWith("7 ") && c.Contains("com.example.paigow.novice2"));
		Assert.Equal(golds, HallInfo.instance.player.golds);
		// The novice panel stays open after the unpaid answer.
		Assert.NotNull(GameObject.Find("NovicevPanel"));
	}

	[Fact]
	public void TheAgentsAreListedAndAnApplicationReachesTheServer()
	{
		User agent;
		// The agent is created and flagged inside one lock on Store.Gate.
		lock (Store.Gate) {
			agent = Store.NewGuest();
			agent.Agent = true;
			agent.AgentRid = "1";
		}
		// The guest test further down finds no AgentButton for a plain guest; this user has Pay
		// set before login.
		LoginAs(u => u.Pay = 1);
		Open("AgentButton");
		World.RunUntil(() => Rows<FPanelAgenttem>("AgentList").Any(r => r.name.GetComponent<UISysFontLabel>().Text == agent.Nickname));
		Open("Apply");
		Type("InputName", "Lucky & Co");
		Type("InputRegion", "North");
		Type("InputState", "Capital");
		Type("InputPhone", "+1 555");
		Click("ButtonApply");
		World.RunUntil(() => AlertText() == Localization.instance.Get("agent_apply_success"));
		Assert.Null(GameObject.Find("FPanelApplyAgent(Clone)"));
		User me = Store.FindByUid(HallInfo.instance.player.uid);
		// Region and state are stored joined by a space: "North" and "Capital" give "North
		// Capital".
		Assert.Equal(new[] { "Lucky & Co", "North Capital", "+1 555" }, new[] { me.AgentName, me.AgentRegion, me.AgentPhone });
	}

	[Fact]
	public void TheDailyTasksOpenWithNothingToClaimAndCloseAgain()
	{
		LoginAsGuest();
		// The dialog is fetched before the first click, so it can be checked while hidden.
		GameObject dialog = GameObject.Find("DailyTask").GetComponent<GameDailyTaskMgr>().dialogBox;
		Click("DailyTaskButton");
		World.RunUntil(() => dialog.activeSelf);
		// With no task done, the claim button cannot be touched.
		Assert.False(UICamera.Touchable(dialog.transform.Find("RoundButton").gameObject));
		Click("DailyTaskButton");
		// The second tap closes the dialog within the same call, so there is no wait.
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void FreeChipsAreClaimedOnceFromTheList()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		Open("FreeChipsButton");
		Click("FreeChipsPanel(Clone)/GetFreeChips");
		// The list panel shows four items once its data has come.
		World.RunUntil(() => Rows<FreeChipsItem>("FreeChipsListPanel(Clone)").Length == 4);
		FreeChipsItem free = Rows<FreeChipsItem>("FreeChipsListPanel(Clone)").Single(i => i.name.text == "Free chips");
		Assert.True(UICamera.Click(free.btn.gameObject));
		World.RunUntil(() => HallInfo.instance.player.golds == golds + 5000);
		// After the 5000 chips are claimed, the item's button is disabled so it cannot be claimed
		// again.
		Assert.False(free.btn.enabled);
		Assert.Equal(Localization.instance.Get("freechips_get_success"), AlertText());
	}

	[Fact]
	public void AQuestionToSupportIsListedUnderTheAnsweredOnes()
	{
		LoginAsGuest(true);
		// One question with its answer, placed in the store before the panel opens.
		Store.FindByUid(HallInfo.instance.player.uid).Feedback.Add(new[] { "Any bonus?", "Every day." });
		Open("FeedbackButton");
		World.RunUntil(() => Rows<FPQuestionItemDr>("Questions").Length == 2);
		// The answer row comes before its question.
		Assert.Equal(new[] { "Every day.", "Any bonus?" }, Rows<FPQuestionItemDr>("Questions").Select(q => q.content));
		Type("QuestionInput", "Where is my bonus?");
		Click("SendQuestion");
		World.RunUntil(() => Rows<FPQuestionItemDr>("Questions").Length == 4);
		// The sent question appears as the fourth and last row.
		Assert.Equal("Where is my bonus?", Rows<FPQuestionItemDr>("Questions")[3].content);
	}

	[Fact]
	public void AnAccountRegisteredInTheHallLogsInUnderItsName()
	{
		LoginAsGuest();
		Open("AccountButton");
		Type("Email/Input", "lucky@example.com");
		Type("Nickname/Input", "Lucky");
		Type("Password/Input", "secret");
		// No button is clicked after typing; the test waits for the alert to appear inside the
		// register panel.
		World.RunUntil(() => GameObject.Find("FPanel-RegLogin(Clone)/FPanel-Alert(Clone)") != null);
		Click("FPanel-RegLogin(Clone)/FPanel-Alert(Clone)/ButtonSure");
		// Confirming the alert returns the client to the Login scene.
		World.RunUntil(() => Application.loadedLevelName == "Login");
		// One frame lets the Login scene start before its guest button is tapped.
		Engine.Step();
		Click("GuestButton");
		World.RunUntil(() => Application.loadedLevelName == "HallScene" && Global.isInHall());
		// The guest login now enters under the registered nickname.
		Assert.Equal("Lucky", HallInfo.instance.player.nickname);
		Assert.True(CyradorRegLoginManager.isCyradorAcccountCreate);
	}

	[Fact]
	public void AMailsGoldsAreCollectedAndTheInboxListsItAgainAfterTheWriteTab()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		Open("EmailButton");
		// This player's mail (the list before the reply is the last player's).
		World.RunUntil(() => Rows<FPEmailItemDriver>("InboxList").Any(r => r.fpEmail.toid == HallInfo.instance.player.uid.ToString()));
		Click("EmailItem(Clone)/Look");
		Click("GetGolds");
		World.RunUntil(() => HallInfo.instance.player.golds == golds + 1000);
		Click("FPanel-Alert(Clone)/ButtonSure");
		Click("WriteEmail");
		// Leaving for the write tab and coming back relists the inbox; the collected mail is still
		// its only row.
		Click("Inbox");
		Engine.Step();
		Assert.Equal("Welcome", Rows<FPEmailItemDriver>("InboxList").Single().title.text);
		Assert.Empty(Debug.errors);
	}

	/// <summary>The shop's cards tab, and the "Buy" of the card with this pid.</summary>
	static GameObject CardsBuyButton(string pid)
	{
		// The cards tab is opened only once the golds tab has filled, so the shop's data is
		// loaded.
		Open("ShopButton");
		World.RunUntil(() => Rows<FPBuyItemDr>("BuyGolds").Length == 4);
		Click("BuyCards");
		// Single throws unless exactly one card row has this pid.
		return Rows<FPBuyItemDr>("BuyCards").Single(r => r.workCardItem.pid == pid).transform.Find("Buy").gameObject;
	}

	[Fact]
	public void ACardIsBoughtWithDiamondsOnlyWhenTheyReach()
	{
		LoginAsGuest();
		User me = Store.FindByUid(HallInfo.instance.player.uid);
		GameObject buy = CardsBuyButton("101");
		Assert.True(UICamera.Click(buy));
		Click("FPanel-Alert(Clone)/ButtonSure");
		// With no stones the purchase is refused with the not-enough alert, and no prop is
		// created.
		World.RunUntil(() => AlertText() == LangPack.getLang("money_noenough"));
		Assert.Empty(me.Props);
		Click("FPanel-Alert(Clone)/ButtonSure");
		Engine.Step();
		// Stones are set in the store directly; the 0 left after buying shows the card cost all
		// 10.
		me.Stones = 10;
		Assert.True(UICamera.Click(buy));
		Click("FPanel-Alert(Clone)/ButtonSure");
		World.RunUntil(() => AlertText() != null && AlertText().StartsWith(LangPack.getLang("buy_success")));
		Assert.Equal(0, me.Stones);
		// The bought card's server upid appears in the client's card list.
		Assert.Contains(FPanelData.MyWorkCardList.Cast<FPWorkCardItem>(), c => c.upid == me.Props[0].Upid.ToString());
		// The same card bought again from its row is a card of its own.
		Click("FPanel-Alert(Clone)/ButtonSure");
		Engine.Step();
		me.Stones = 10;
		Assert.True(UICamera.Click(buy));
		Click("FPanel-Alert(Clone)/ButtonSure");
		World.RunUntil(() => me.Props.Count == 2 && AlertText() != null && AlertText().StartsWith(LangPack.getLang("buy_success")));
		// Both props' upids are the last two cards, in the store's order.
		Assert.Equal(me.Props.Select(p => p.Upid.ToString()), FPanelData.MyWorkCardList.Cast<FPWorkCardItem>().TakeLast(2).Select(c => c.upid));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ACardBoughtWithGoldsTakesThemFromTheGoldsThePersonInfoShows()
	{
		LoginAsGuest();
		long golds = HallInfo.instance.player.golds;
		Assert.True(UICamera.Click(CardsBuyButton("7")));
		Click("FPanel-Alert(Clone)/ButtonSure");
		World.RunUntil(() => AlertText() != null && AlertText().StartsWith(LangPack.getLang("buy_success")));
		// Card 7 costs 5000 golds.
		Assert.Equal(golds - 5000, HallInfo.instance.player.golds);
		Click("FPanel-Alert(Clone)/ButtonSure");
		Click("FPanel_close");
		Open("PersonInfoButton");
		// Person info reads the golds after the purchase, not the amount at login.
		World.RunUntil(() => Text("HasGoldsNow") == (golds - 5000).ToString());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheNoviceOfferCountsItsDaysInTheTWLanguageFile()
	{
		// A first start: the login scene chooses the language.
		IpadlocaleManager.currentCountry = IpadlocaleManager.Country.NONE;
		LoginAsGuest();
		Open("ActiveButton");
		World.RunUntil(() => GameObject.Find("LeftTime") != null);
		// The expected label is the TW file's text for 31 days left.
		Assert.Equal("剩餘31天", Text("LeftTime"));
	}

	[Fact]
	public void AGuestOwnsNothingBoughtTheBankIsRefusedWithTheClientsAlertAndTheRebateIsDisabled()
	{
		LoginAsGuest();
		Assert.Null(GameObject.Find("AgentButton"));
		Assert.Equal(0, HallInfo.instance.player.salayNum);
		// A guest has no salary and an empty smileArr.
		Assert.Equal(0, HallInfo.instance.smileArr.size);
		Open("BankButton");
		Assert.Equal(LangPack.getLang("no_bank_tip"), AlertText());
		// The bank is refused before any panel opens.
		Assert.Null(GameObject.Find("FPanel-PersonInfo(Clone)"));
		Click("FPanel-Alert(Clone)/ButtonSure");
		Open("PersonInfoButton");
		Click("RebateBt");
		// A guest's rebate claim button has its collider disabled, so it takes no tap.
		Assert.False(GameObject.Find("GetRebate").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void AVipCollectsHisRebateOnWhatHeBetAndIsRefusedTheSecondTime()
	{
		User me = LoginAs(u => { u.Vip = 2; u.Wagered = 50000; });
		long golds = me.Golds;
		Open("PersonInfoButton");
		Click("RebateBt");
		// With Vip 2 and 50000 wagered, the dialog offers 1000.
		Assert.Equal("1000", GameObject.Find("RebateDialog(Clone)/Bonus").GetComponent<UILabel>().text);
		Click("GetRebate");
		World.RunUntil(() => AlertText() != null);
		Assert.Equal(string.Format(LangPack.getLang("award_rebate"), "1000"), AlertText());
		Assert.Equal(golds + 1000, me.Golds);
		// Collecting resets Wagered to 0, which is why a second claim is refused.
		Assert.Equal(0, me.Wagered);
		// The alert is destroyed rather than confirmed; the Step lets Unity finish the destroy
		// before the next tap.
		Object.Destroy(GameObject.Find("FPanel-Alert(Clone)"));
		Engine.Step();
		Assert.True(UICamera.Click(GameObject.Find("GetRebate")));
		World.RunUntil(() => AlertText() == LangPack.getLang("award_rebate_error"));
	}

	[Fact]
	public void GiftsAndInvitesPayForEachFriendNamed()
	{
		// Exactly one mutual friend, so the gift list has one row.
		User me = LoginAs(u => { User f = Store.NewGuest(); u.Friends.Add(f.Uid); f.Friends.Add(u.Uid); });
		long golds = me.Golds;
		Open("FreeChipsButton");
		Click("FreeChipsPanel(Clone)/GetFreeChips");
		World.RunUntil(() => Rows<FreeChipsItem>("FreeChipsListPanel(Clone)").Length == 4);
		Assert.True(UICamera.Click(Rows<FreeChipsItem>("FreeChipsListPanel(Clone)").Single(i => i.name.text == "Send gifts").btn.gameObject));
		Engine.Step();
		Click("SendGift");
		Engine.Run(1f);
		// Sending with no friend chosen pays nothing.
		Assert.Equal(golds, me.Golds);
		Assert.True(UICamera.Click(Rows<FreeChipsInviteItem>("FreeChips_SendGift(Clone)")[0].gameObject));
		Click("SendGift");
		// Sending a gift to one chosen friend pays 500.
		World.RunUntil(() => HallInfo.instance.player.golds == golds + 500);
		Assert.Equal(golds + 500, me.Golds);
		// The device reports two friends invited.
		Click("FPanel-Alert(Clone)/ButtonSure");
		Open("FreeChipsButton");
		Click("FreeChipsPanel(Clone)/GetFreeChips");
		World.RunUntil(() => Rows<FreeChipsItem>("FreeChipsListPanel(Clone)").Length == 4);
		Assert.True(UICamera.Click(Rows<FreeChipsItem>("FreeChipsListPanel(Clone)").Single(i => i.name.text == "Invite friends").btn.gameObject));
		Engine.Step();
		Object.FindObjectOfType<FreeChipsInvite>().InviteFinish("{\"status\":\"0\",\"postendIDs\":[\"fb1\",\"fb2\"]}");
		// The device's answer names two invited ids, raising the total to 2500: 2000 more after
		// the 500 gift, 1000 per invite.
		World.RunUntil(() => HallInfo.instance.player.golds == golds + 2500);
		Assert.Equal(golds + 2500, me.Golds);
	}
}
