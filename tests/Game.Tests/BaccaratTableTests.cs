using System;
using System.Linq;
using GameServer;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

// The Baccarat table through BaccaratGameSceneManager and its sibling managers, fed by
// the server stand-in or by a scripted table socket.
public class BaccaratTableTests
{
	[Fact]
	public void EnteringTakesAFreeSeatAndABetOnThePlayerIsConfirmedButNotOneOnTheBankerToo()
	{
		TableScene.SignIn();
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		BaccaratChipManager chips = scene.GetComponent<BaccaratChipManager>();
		SocketHandler.onlyone.sendPkey("211-01", 1, 1);

		// The first player list seats me at a free seat of my own choosing (05SITD).
		Player me = BaccaratPlayerData.GetInstance().selfPlayer;
		World.RunUntil(() => me.pos > 0, 20);
		Assert.Same(me, BaccaratPlayerData.GetInstance().getPlayer(me.pos));
		Assert.Same(me, GamePlayerData.GetInstance().getPlayer(UserData.username));
		Assert.Equal("$ 200K", BGTools.FindChild(me.playerGameObject, "chipLabel").GetComponent<UILabel>().text);

		// Chip 0 (100) on the player (0): 05POPC000, and the reply confirms it.
		World.RunUntil(() => chips.chipButtonsList.Count == 5, 20);
		TableScene.BettingOpen();
		UICamera.Click(chips.chipButtonsList[0]);
		UICamera.Click(GameObject.Find("bjlArea0"));
		World.RunUntil(() => chips.real_myAreaTotalCoins[0] == 100);
		Assert.Equal(199900, me.golds);
		Assert.Equal("$100", chips.myChipsLabelsArray[0].GetComponent<UILabel>().text);
		// The banker in the same round is refused on the spot.
		UICamera.Click(GameObject.Find("bjlArea3"));
		Assert.Equal(0, chips.myAreaTotalCoins[3]);

		// Another free seat: 05SITD to it, and my seat moves there.
		int to = Enumerable.Range(1, 13).First(i => BaccaratPlayerData.GetInstance().getPlayer(i) == null);
		UICamera.Click(TableScene.EmptySeat(to));
		World.RunUntil(() => me.pos == to);
		Assert.Equal(BaccaratGameConfigs.getSeatPos(to), me.playerGameObject.transform.localPosition);
		TableScene.NoExceptions();
	}

	[Fact]
	public void ARoundShowsTheWinnerAndThePairsPaysTheSeatsAndLightsTheLamps()
	{
		TableScene.SignIn();
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		BaccaratChipManager chips = scene.GetComponent<BaccaratChipManager>();
		BaccaratBrightLampManager lamps = scene.GetComponent<BaccaratBrightLampManager>();
		using (FakeTable t = TableScene.Join("211-01", Room("[]"), TableScene.Rec(UserData.username, 5, 200000), TableScene.Rec("bob", 6, 80000, 3))) {
			// bob has won 3 in a row: his lamp is lit and his chips sparkle.
			Assert.Equal(new[] { "bob" }, Lamps(lamps));
			t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'cardnum':300,'bottomPourArr':[[],[],[],[],[]]}");
			t.Send(12374, "{'nresult':0,'nBet':1,'nGate':4,'username':'bob'}");
			World.RunUntil(() => chips.chipsIconList[4].Count == 1);
			Assert.True(((GameObject)chips.chipsIconList[4][0]).GetComponent<BaccaratChip>().sparks.activeSelf);
			Assert.Equal(79500, BaccaratPlayerData.GetInstance().getPlayer("bob").golds);

			// Player 3-3 (a pair) makes 6, banker 8-1 makes 9: the banker wins, with the player's pair.
			t.Send(134230042, "{'roomState':3}");
			t.Send(134230042, "{'roomState':4,'cardArr':[['a3','b3'],['c8','d1']],'pointArr':[6,6,9,9]}");
			t.Send(134230105, "{'mine':[0,0,0,0,0],'nPosGolds':[['0','0','0','0','500']" + string.Concat(Enumerable.Range(1, 13).Select(i => i == 6 ? ",[0,0,0,0,-500]" : ",[0,0,0,0,0]")) + "]}");
			t.Send(134230124, "{'wInfo':[{'username':'" + UserData.username + "','ltimes':3,'ltype':1}]}");
			World.RunUntil(() => scene.accountData != null);
			Assert.True(scene.accountData.bankerWin && scene.accountData.playerPairWin);
			Assert.False(scene.accountData.playerWin || scene.accountData.tieWin || scene.accountData.bankerPairWin);

			// When the cards are shown: the points, the cover's borders, bob's lost seat, my lamp.
			GameObject cover = scene.corverObj;
			World.RunUntil(() => BGTools.FindChild(cover, "bankerCoverBorder").activeSelf, 20);
			Assert.Equal(new[] { "BJL_point6", "BJL_point9" }, UnityEngine.Object.FindObjectsOfType(typeof(BaccaratPoint)).Select(p => ((BaccaratPoint)p).GetComponent<UISprite>().spriteName).OrderBy(n => n));
			Assert.Equal(BaccaratAccountCover.winBPicName, BGTools.FindChild(cover, "bankerCoverBorder").GetComponent<UISprite>().spriteName);
			Assert.Equal(BaccaratAccountCover.winBPPicName, BGTools.FindChild(cover, "playerPairCoverBorder").GetComponent<UISprite>().spriteName);
			Assert.Equal(BaccaratAccountCover.loseBPPicName, BGTools.FindChild(cover, "bankerPairCoverBorder").GetComponent<UISprite>().spriteName);
			Assert.Equal("gameScene_losePlayer_border", BGTools.FindChild(BaccaratPlayerData.GetInstance().getPlayer("bob").playerGameObject, "border").GetComponent<UISprite>().spriteName);
			Assert.Equal(new[] { "bob", UserData.username }, Lamps(lamps).OrderBy(n => n == "bob" ? 0 : 1));
			Assert.True(lamps.checkIsBrightUser(UserData.username));
			Assert.True(BGTools.FindChild(BaccaratPlayerData.GetInstance().selfPlayer.playerGameObject, "brightLampborder").activeSelf);

			// The list after the round: bob lost, his lamp goes out.
			t.Send(12313, "{'num':2,'list':[" + TableScene.Rec(UserData.username, 5, 200000, 3) + "," + TableScene.Rec("bob", 6, 79500) + "]}");
			World.RunUntil(() => Lamps(lamps).Length == 1);
			Assert.Equal(UserData.username, Lamps(lamps)[0]);
			Assert.False(lamps.checkIsBrightUser("bob"));
		}
	}

	[Fact]
	public void TheRoadsPlaceEveryResultWithTiesStackedAndANewColumnOnAChange()
	{
		TableScene.SignIn();
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		BaccaratBeadPlateRoadManager bead = scene.GetComponent<BaccaratBeadPlateRoadManager>();
		// Banker, banker with the player's pair, two ties, player, player with the banker's pair.
		using (FakeTable t = TableScene.Join("211-01", Room("[1,11,2,2,0,13]"), TableScene.Rec(UserData.username, 5, 200000))) {
			World.RunUntil(() => Signs<BaccaratBeadPlateRoadSign>(scene.beadPlateRoadPanel).Length == 6);
			Vector3 s = BaccaratGameConfigs.BeadPlateRoadSignStartPos;
			int step = BaccaratGameConfigs.BeadPlateRoadSignRowStep;
			// The bead plate fills a column of six, in order.
			Assert.Equal(Enumerable.Range(0, 6).Select(i => new Vector3(s.x, s.y - i * step, 0)), Signs<BaccaratBeadPlateRoadSign>(scene.beadPlateRoadPanel).Select(g => g.transform.localPosition));
			Assert.Equal(BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_P_PAIR, Signs<BaccaratBeadPlateRoadSign>(scene.beadPlateRoadPanel)[1].GetComponent<BaccaratBeadPlateRoadSign>().sign);
			Assert.Equal(new[] { "2", "2", "2" }, new[] { bead.bankerWinSumLabel, bead.tieWinSumLabel, bead.playerWinSumLabel }.Select(l => l.text));
			// The big road: a column of bankers, the ties on its last cell, then a new column of players.
			GameObject[] big = Signs<BaccaratBigRoadSign>(scene.bigRoadPanel);
			Assert.Equal(new[] { P(s, 0, 0), P(s, 0, 1), P(s, 0, 1), P(s, 0, 1), P(s, 1, 0), P(s, 1, 1) }, big.Select(g => g.transform.localPosition));
			Assert.Equal(new[] { "BJL_BigRoad00", "BJL_BigRoad02", "BJL_BigRoadTie0", "BJL_BigRoadTie0", "BJL_BigRoad10", "BJL_BigRoad11" }, big.Select(g => g.GetComponent<UISprite>().spriteName));
			Assert.Equal("2", big[3].GetComponent<BaccaratBigRoadSign>().tieTimesLabel.text);

			// A banker win dealt, then the shuffle posts it: a new column on both roads.
			t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[],[]]}");
			t.Send(134230042, "{'roomState':4,'cardArr':[['a2','b3'],['c8','d1']],'pointArr':[5,5,9,9]}");
			t.Send(134230042, "{'roomState':1,'totalTime':0}");
			World.RunUntil(() => Signs<BaccaratBigRoadSign>(scene.bigRoadPanel).Length == 7);
			Assert.Equal(new Vector3(s.x + step, s.y, 0), Signs<BaccaratBeadPlateRoadSign>(scene.beadPlateRoadPanel)[6].transform.localPosition);
			Assert.Equal(P(s, 2, 0), Signs<BaccaratBigRoadSign>(scene.bigRoadPanel)[6].transform.localPosition);
			Assert.Equal("3", bead.bankerWinSumLabel.text);

			// A tie, a banker win after it, then a tie: that tie is counted afresh, a single one.
			foreach (string points in new[] { "5,5,5,5", "5,5,9,9", "5,5,5,5" }) {
				int n = Signs<BaccaratBigRoadSign>(scene.bigRoadPanel).Length;
				t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[],[]]}");
				t.Send(134230042, "{'roomState':4,'cardArr':[['a2','b3'],['c8','d1']],'pointArr':[" + points + "]}");
				t.Send(134230042, "{'roomState':1,'totalTime':0}");
				World.RunUntil(() => Signs<BaccaratBigRoadSign>(scene.bigRoadPanel).Length == n + 1);
			}
			Assert.Equal(string.Empty, Signs<BaccaratBigRoadSign>(scene.bigRoadPanel)[9].GetComponent<BaccaratBigRoadSign>().tieTimesLabel.text);
		}
	}

	[Fact]
	public void ALongRunTurnsIntoANewColumnAfterTheSixthRow()
	{
		TableScene.SignIn();
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		// Twelve bankers in a row fill two columns of six.
		using (FakeTable t = TableScene.Join("211-01", Room("[" + string.Join(",", Enumerable.Repeat(1, 12)) + "]"), TableScene.Rec(UserData.username, 5, 200000))) {
			World.RunUntil(() => Signs<BaccaratBigRoadSign>(scene.bigRoadPanel).Length == 12);
			Vector3 s = BaccaratGameConfigs.BigRoadSignStartPos;
			Assert.Equal(Enumerable.Range(0, 12).Select(i => P(s, i / 6, i % 6)), Signs<BaccaratBigRoadSign>(scene.bigRoadPanel).Select(g => g.transform.localPosition));
			// The thirteenth, dealt, opens a third.
			t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[],[]]}");
			t.Send(134230042, "{'roomState':4,'cardArr':[['a2','b3'],['c8','d1']],'pointArr':[5,5,9,9]}");
			t.Send(134230042, "{'roomState':1,'totalTime':0}");
			World.RunUntil(() => Signs<BaccaratBigRoadSign>(scene.bigRoadPanel).Length == 13);
			Assert.Equal(P(s, 2, 0), Signs<BaccaratBigRoadSign>(scene.bigRoadPanel)[12].transform.localPosition);
		}
	}

	[Fact]
	public void TheBigRoadTabIsForAVipAndTheRecordPanelSlidesOut()
	{
		User u = TableScene.SignIn();
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		using (FakeTable t = TableScene.Join("211-01", Room("[1,0]"), TableScene.Rec(UserData.username, 5, 200000))) {
			World.RunUntil(() => Signs<BaccaratBeadPlateRoadSign>(scene.beadPlateRoadPanel).Length == 2);
			// A guest is no VIP: the tab tells so and the bead plate stays.
			UICamera.Check(GameObject.Find("bigRoadTab"), true);
			World.RunUntil(() => Boards<GameMessageBox>().Contains(LangPack.getLang("see_big_road_need_vip", "")));
			Assert.True(GameObject.Find("beadPlateRoadTab").GetComponent<UICheckbox>().isChecked);
			Assert.False(scene.bigRoadPanel.activeInHierarchy);
			// Tapped again while the box slides out, its message shown, the tab's message waits for a new box.
			Engine.Run(2.5f);
			UICamera.Check(GameObject.Find("bigRoadTab"), true);
			Engine.Run(1f);
			Assert.Contains(LangPack.getLang("see_big_road_need_vip", ""), Boards<GameMessageBox>());
			// Made a VIP on the server, the player sees the big road instead.
			lock (Store.Gate) u.Vip = 1;
			UserData.param = "/main/config.php?sk=" + u.SessionKey;
			WebLoginManager.instance.getServerXML();
			World.RunUntil(() => HallInfo.instance.player.vip == 1);
			UICamera.Check(GameObject.Find("bigRoadTab"), true);
			Engine.Step();
			Assert.True(scene.bigRoadPanel.activeInHierarchy);
			Assert.False(Signs<BaccaratBeadPlateRoadSign>(scene.beadPlateRoadPanel)[0].activeSelf);
			// A touch on the record panel slides it out, another back.
			BaccaratIPADRecordPanel record = UnityEngine.Object.FindObjectOfType<BaccaratIPADRecordPanel>();
			UICamera.Click(record.gameObject);
			World.RunUntil(() => record.transform.localPosition == record.extendPos);
			UICamera.Click(record.gameObject);
			World.RunUntil(() => record.transform.localPosition == record.withdrawPos);
		}
	}

	[Fact]
	public void ARoomsJackpotAsksForItsWinnersAndTheButtonSwitchesToTheLamps()
	{
		UserData.sessionKey = TableScene.SignIn().SessionKey;
		Base.PC = false;
		Base.IOS_IPAD = true;
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		BaccaratJackpotManager jackpot = BaccaratJackpotManager.onlyone;
		GameObject old = NGUITools.AddChild(jackpot.jackpotGrid, jackpot.jackpotCellPrefab);
		using (FakeTable t = TableScene.Join("211-01", Room("[]", "7"), TableScene.Rec(UserData.username, 5, 200000))) {
			// The server's list replaces the old one.
			World.RunUntil(() => old == null);
			((BGIRequestResult)jackpot).requestSuccessed("[{\"nickname\":\"bob\",\"changes\":\"250000\",\"ltime\":\"2026-12-14 01:05:28\"}]", 1);
			BaccaratJackpotCellIphone cell = jackpot.jackpotGrid.GetComponentInChildren<BaccaratJackpotCellIphone>();
			Assert.Equal(new[] { "bob", NumberUtil.formatLongNumber("250000", 5), " 01:05" }, new[] { cell.nicknameLabel.text, cell.jackpotNumLabel.text, cell.jackpotTimeLabel.text });
			// The jackpot shows first; the button puts the lamps in its place, and back.
			Transform lamps = scene.GetComponent<BaccaratBrightLampManager>().lampGrid.transform.parent, jackpots = jackpot.transform;
			Assert.Equal(10000, lamps.localPosition.x);
			UICamera.Click(GameObject.Find("recordAndLightButton"));
			World.RunUntil(() => lamps.localPosition.x == 370 && jackpots.localPosition.x == 10000);
			UICamera.Click(GameObject.Find("recordAndLightButton"));
			World.RunUntil(() => lamps.localPosition.x == 10000 && jackpots.localPosition.x == 347);
			TableScene.NoExceptions();
		}
	}

	[Fact]
	public void OnAPhoneTheMenuOpensTheLampAndJackpotWindowAndTheRoadButtonIsForAVip()
	{
		TableScene.SignIn();
		Base.PC = false;
		Base.IOS_IPHONE = Scenes.phone = true;
		TableScene.Baccarat();
		GameObject window = GameObject.Find("lampWindows");
		UICamera.Click(GameObject.Find("showPopWindowButton"));
		UICamera.Click(GameObject.Find("lampButton"));
		Engine.Step();
		Assert.Equal(new Vector3(0, 0, -200), window.transform.localPosition);
		Assert.Equal(new[] { "jackpotList" }, new[] { "lampList", "jackpotList" }.Where(n => BGTools.FindChild(window, n).activeSelf));
		UICamera.Check(GameObject.Find("lampTab"), true);
		Engine.Step();
		Assert.Equal(new[] { "lampList" }, new[] { "lampList", "jackpotList" }.Where(n => BGTools.FindChild(window, n).activeSelf));
		UICamera.Click(GameObject.Find("closeButton"));
		Assert.Equal(10000, window.transform.localPosition.x);
		// The road button: a guest is no VIP.
		UICamera.Click(GameObject.Find("switchRoadButton"));
		World.RunUntil(() => Boards<GameIPHONEMessageShowBoard>().Contains(LangPack.getLang("see_big_road_need_vip", "")));
		TableScene.NoExceptions();
	}

	[Fact]
	public void EachItemButtonOfASeatSendsItsItemAndAQueuedBankerIsListed()
	{
		TableScene.SignIn();
		TableScene.Baccarat();
		using (FakeTable t = TableScene.Join("211-01", Room("[]"), TableScene.Rec(UserData.username, 5, 200000), TableScene.Rec("bob", 6, 80000))) {
			// Items 1-6 at bob's seat: the third goes to him as item 3.
			GameObject bob = BaccaratPlayerData.GetInstance().getPlayer("bob").playerGameObject;
			UICamera.Click(BGTools.FindChild(bob, "expandButton"));
			UICamera.Click(BGTools.FindChild(bob, "interactButton3"));
			Assert.False(BGTools.FindChild(bob, "interactButton3").activeSelf);
			UICamera.Click(BGTools.FindChild(bob, "payItemButton"));
			Assert.Equal("02PROP3|bob", t.Expect("02PROP"));
			t.Send(12381, "{'fromname':'" + UserData.username + "','toname':'bob','nPid':3,'nBonusChips':0,'nBonusCharms':1}");
			World.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameItemAnimation>() != null);
			// bob queues to bank: his row in the banker list.
			t.Send(12369, "{'result':0,'username':'bob','nickname':'bob','nCoins':'80000','nLevel':2}");
			World.RunUntil(() => GameObject.Find("BankerCellbob") != null);
			Assert.Equal(NumberUtil.formatLongNumber("80000", 0), BGTools.FindChild(GameObject.Find("BankerCellbob"), "coinLabel").GetComponent<UILabel>().text);
			// A banker who has not played here, with more golds than an int holds, takes the bank.
			t.Send(134230043, "{'type':1,'btype':1,'username':'rich','nCoins':'3000000000','nPos':0,'nVip':0,'nickname':'rich','nLevel':2}");
			World.RunUntil(() => BaccaratPlayerData.GetInstance().bankerPlayer != null);
			Assert.Equal(3000000000L, BaccaratPlayerData.GetInstance().bankerPlayer.golds);
			TableScene.NoExceptions();
		}
	}

	[Fact]
	public void JoiningDuringTheDealShowsTheCardsWithTheirFinalPoints()
	{
		TableScene.SignIn();
		TableScene.Baccarat();
		using (FakeTable t = TableScene.Join("211-01", Room("[]"), TableScene.Rec(UserData.username, 5, 200000))) {
			// The player's 3 and 2 make 5 and his third card, an ace, 6; the banker stands on 9.
			t.Send(134230042, "{'roomState':4,'totalTime':15,'costTime':3,'cardArr':[['a3','b2','c1'],['c8','d1']],'pointArr':[5,6,9,9],'bottomPourArr':[[],[],[],[],[]]}");
			World.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(BaccaratPoint)).Length == 2);
			Assert.Equal(new[] { "BJL_point6", "BJL_point9" }, UnityEngine.Object.FindObjectsOfType(typeof(BaccaratPoint)).Select(p => ((BaccaratPoint)p).GetComponent<UISprite>().spriteName).OrderBy(n => n));
			TableScene.NoExceptions();
		}
	}

	[Fact]
	public void ADoubledLastBetTakesItsGoldsFromTheSeat()
	{
		TableScene.SignIn();
		TableScene.Baccarat();
		using (FakeTable t = TableScene.Join("211-01", Room("[]"), TableScene.Rec(UserData.username, 5, 200000))) {
			t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[],[]]}");
			TableScene.BettingOpen();
			UICamera.Click(GameObject.Find("betDoubleAgainButton"));
			t.Expect("05LPOP2");
			t.Send(12376, "{'nresult':0,'nSign':2,'username':'" + UserData.username + "','nTotal':'40000','list':[{'ChipSets':4,'bChip':4,'bGate':0}]}");
			World.RunUntil(() => BaccaratPlayerData.GetInstance().selfPlayer.golds == 160000);
			Assert.Equal("$ 160K", BGTools.FindChild(BaccaratPlayerData.GetInstance().selfPlayer.playerGameObject, "chipLabel").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void APartnerTakesAShareOfTheBankAtTheBaccaratTableAndLeavesIt()
	{
		TableScene.SignIn();
		TableScene.Baccarat();
		SocketHandler.onlyone.sendPkey("211-01", 1, 1);
		World.RunUntil(() => BaccaratPlayerData.GetInstance().selfPlayer.pos > 0 && HallInfo.instance.currentRoomInfo.totlePartChip > 0, 20);
		GameBePartBtn part = GameBePartBtn.onlyOne;
		// The chooser's apply weighs my golds against what I have bet at this table: 05PART.
		UICamera.Click(part.gameObject);
		UICamera.Click(UnityEngine.Object.FindObjectOfType<PartBanderList>().bePartBtn);
		Engine.Step();
		PartBanderSelectChips chooser = UnityEngine.Object.FindObjectOfType<PartBanderSelectChips>();
		UICamera.Click(chooser.btnLabel.transform.parent.gameObject);
		World.RunUntil(() => part.Statue == 1);
		Assert.InRange(part.GetChipsByUid(HallInfo.instance.player.uid), HallInfo.instance.currentRoomInfo.minPartChip, 200000);
		UICamera.Click(part.gameObject);
		UICamera.Click(UnityEngine.Object.FindObjectOfType<PartBanderList>().unPartBtn);
		World.RunUntil(() => part.Statue == 0 && part.GetPartBanderList().Count == 0);
		TableScene.NoExceptions();
	}

	[Fact]
	public void OnAPhoneAJackpotWinShowersTheWinnersSeatAndTheCoverShowsTheResult()
	{
		TableScene.SignIn();
		Base.PC = false;
		Base.IOS_IPHONE = Scenes.phone = true;
		BaccaratGameSceneManager scene = TableScene.Baccarat();
		using (FakeTable t = TableScene.Join("211-01", Room("[]"), TableScene.Rec(UserData.username, 5, 200000))) {
			// My seat, as I asked for it.
			UICamera.Click(TableScene.EmptySeat(6));
			t.Expect("05SITD6");
			t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[],[]]}");
			t.Send(134230119, "{'awardgolds':'5000','username':'" + UserData.username + "'}");
			t.Send(134230042, "{'roomState':3}");
			t.Send(134230042, "{'roomState':4,'cardArr':[['a3','b2'],['c8','d1']],'pointArr':[5,5,9,9]}");
			GameObject seat = BaccaratPlayerData.GetInstance().selfPlayer.playerGameObject;
			World.RunUntil(() => BGTools.FindChild(seat, "jackpot_effect") != null, 20);
			Assert.Contains(string.Format(LangPack.getLang("award_lottery", string.Empty), "5000"), Boards<GameIPHONEMessageShowBoard>());
			Assert.Contains(Boards<GameIPHONEMessageShowBoard>(), b => b.Contains("5000"));
			// The cover: one set of borders, the banker's won.
			GameObject cover = scene.corverObj;
			World.RunUntil(() => BGTools.FindChild(cover, "bankerCoverBorder").activeSelf);
			Assert.Equal(BaccaratAccountCover.winBPicName, BGTools.FindChild(cover, "bankerCoverBorder").GetComponent<UISprite>().spriteName);
			Assert.Null(BGTools.FindChild(cover, "bankerCoverBorderObj"));
			TableScene.NoExceptions();
		}
	}

	/// <summary>A Baccarat room info with this road (betinfo) and jackpot.</summary>
	static string Room(string road, string lottery = "")
	{
		return "{'nTableId':1,'nRounds':6,'nBosschips':'0','betinfo':" + road + ",'ApplyBossList':'','lotteryid':'" + lottery + "'}";
	}

	/// <summary>The texts of the message boards of this kind.</summary>
	static string[] Boards<T>() where T : GameIPHONEMessageShowBoard
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Select(b => ((T)b).textLabel.GetComponent<UILabel>().text).ToArray();
	}

	/// <summary>A big-road cell: column, row down from the start (z -5 after the first).</summary>
	static Vector3 P(Vector3 s, int column, int row)
	{
		int step = BaccaratGameConfigs.BigRoadSignRowStep;
		return column == 0 && row == 0 ? s : new Vector3(s.x + column * step, s.y - row * step, -5);
	}

	static GameObject[] Signs<T>(GameObject panel) where T : Component
	{
		return panel.GetComponentsInChildren<T>(true).Select(c => c.gameObject).ToArray();
	}

	/// <summary>The names in the lamp list, top first.</summary>
	static string[] Lamps(BaccaratBrightLampManager lamps)
	{
		return Enumerable.Range(0, lamps.lampGrid.transform.childCount).Select(i => BGTools.FindChild(lamps.lampGrid.transform.GetChild(i).gameObject, "nameLabel").GetComponent<UILabel>().text).ToArray();
	}
}

static partial class TableScene
{
	/// <summary>The Baccarat scene as the program builds it.</summary>
	public static BaccaratGameSceneManager Baccarat()
	{
		Engine.Build(Scenes.Baccarat);
		return GameObject.Find("GameSceneManager").GetComponent<BaccaratGameSceneManager>();
	}
}

// The phone's way from the Baccarat table back to the hall, from the program's start.
public class BaccaratPhoneHallTests : HallTestBase
{
	[Fact]
	public void ThePhoneGoesFromTheBaccaratTableBackToTheHallsCarousel()
	{
		LoginAsGuest(phone: true);
		WaitForTheOnlineList();
		LoadTables();
		// The fifth table of the carousel, tapped twice: the Baccarat room.
		World.RunUntil(() => GameObject.Find("table4") != null);
		UICamera.Click(GameObject.Find("table4/Table"));
		UICamera.Click(GameObject.Find("table4/Table"));
		World.RunUntil(() => GameObject.Find("showPopWindowButton") != null && BaccaratGameSceneManager.fast_roomid != null, 20);
		UICamera.Click(GameObject.Find("showPopWindowButton"));
		UICamera.Click(GameObject.Find("toHallButton"));
		UICamera.Click(GameObject.Find("okButton"));
		World.RunUntil(() => GameObject.Find("table6") != null);
		Assert.Empty(Debug.errors);
	}
}
