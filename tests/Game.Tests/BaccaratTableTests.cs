using System;
using System.Linq;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

// The Baccarat table (JOBS 2.6) through BaccaratGameSceneManager and its sibling managers, fed by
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

	/// <summary>A Baccarat room info with this road (betinfo).</summary>
	static string Room(string road)
	{
		return "{'nTableId':1,'nRounds':6,'nBosschips':'0','betinfo':" + road + ",'ApplyBossList':'','lotteryid':''}";
	}

	/// <summary>A big-road cell: column, row down from the start (z -5 after the first).</summary>
	static Vector3 P(Vector3 s, int column, int row)
	{
		int step = BaccaratGameConfigs.BigRoadSignRowStep;
		return column == 0 && row == 0 ? s : new Vector3(s.x + column * step, s.y - row * step, -5);
	}

	static GameObject[] Signs<T>(GameObject panel) where T : Component
	{
		return panel.GetComponentsInChildren<T>().Select(c => c.gameObject).ToArray();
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
