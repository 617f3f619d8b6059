using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GameServer;
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

// The Pai Gow table through GameSceneManager and its sibling managers, fed by the
// server stand-in or by a scripted table socket.
public class PaiGowTableTests
{
	[Fact]
	public void EnteringSittingAndBettingOnAnAreaAgainstTheStandIn()
	{
		TableScene.SignIn();
		GameSceneManager scene = TableScene.PaiGow();
		GameChipManager chips = scene.GetComponent<GameChipManager>();
		SocketHandler.QuickJoinGame();

		// Enter-room, room info and the player list: the room is bound and I stand among the players.
		World.RunUntil(() => GamePlayerData.GetInstance().isInitDone && chips.chipButtonsList.Count == 5);
		Assert.Equal("111-01", RoomData.currentChannelInfo.roomid);
		Player me = GamePlayerData.GetInstance().selfPlayer;
		Assert.Same(me, GamePlayerData.GetInstance().getPlayer(UserData.username));
		Assert.Equal(-1, me.pos);
		Assert.NotNull(me.playerGameObject.GetComponent<GameNoneSeatPlayerInfo>());

		// An empty seat: 05SITD3, and the reply seats me there.
		UICamera.Click(TableScene.EmptySeat(3));
		World.RunUntil(() => me.pos == 3);
		Assert.Equal(3, scene.GetComponent<GamePlayerSeatManager>().getSeatIndex(UserData.username));
		Assert.Equal("$ 200K", me.playerGameObject.GetComponent<GameSitDownPlayerInfo>().goldLabel.GetComponent<UILabel>().text);

		// While the clock runs: chip 1 (500) on the south (2) sends 05POPC012, the reply confirms it.
		TableScene.BettingOpen();
		UICamera.Click(BGTools.FindChild((GameObject)chips.chipButtonsList[1], "Button"));
		UICamera.Click(TableScene.Area(2));
		World.RunUntil(() => chips.real_myAreaTotalCoins[1] == 500);
		Assert.Equal(500, chips.real_areaTotalCoins[4]);
		Assert.Equal(199500, me.golds);
		Assert.Equal("$ 199K", me.playerGameObject.GetComponent<GameSitDownPlayerInfo>().goldLabel.GetComponent<UILabel>().text);
		TableScene.NoExceptions();
	}

	[Fact]
	public void ARoundDealsComparesAndPaysWithThePointsTheMultipliersAndTheAllKill()
	{
		TableScene.SignIn();
		GameSceneManager scene = TableScene.PaiGow();
		GamePokersManager pokers = scene.GetComponent<GamePokersManager>();
		GameAccountCover cover = scene.coverObj.GetComponent<GameAccountCover>();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 1, 200000), TableScene.Rec("boss", 0, 5000000))) {
			Player me = GamePlayerData.GetInstance().selfPlayer;
			// Banker 5 against east 7 (x2), south 9 (x4), west 5 (a tie goes to the banker), north a pair (x5).
			Round(t, pokers, "[5,7,9,5,12]", "[2,4,1,5,1]");
			World.RunUntil(() => pokers.areaPointsArray.Count == 5, 20);
			Engine.Run(1.6f);
			Assert.Equal(new[] { "gameScene_7_point", "gameScene_9_point", "gameScene_5_point", "gameScene_double_point", "gameScene_5_point" },
				pokers.areaPointsArray.Cast<GameObject>().Select(p => p.GetComponent<UISprite>().spriteName));
			Assert.Equal(new[] { "gameScene_x2_normal", "gameScene_x4_normal", "gameScene_x5_normal" },
				new[] { cover.eastXSprite, cover.sorthXSprite, cover.northXSprite }.Select(x => x.GetComponent<UISprite>().spriteName));
			Assert.Equal("gameScene_lose_border", cover.westBorder.GetComponent<UISprite>().spriteName);
			Assert.False(cover.bankerXSprite.GetComponent<UISprite>().enabled);
			// The result waits for the coins: then my seat shows its best multiplier and what I won.
			t.Send(134230105, "{'mine':[200,400,-100,0],'nPosGolds':" + TableScene.Seats("[200,400,-100,0]") + ",'nPosTimes':" + TableScene.Seats("[2,4,1,1]") + ",'ndeltexp':3}");
			GameSitDownPlayerInfo mySeat = me.playerGameObject.GetComponent<GameSitDownPlayerInfo>();
			World.RunUntil(() => mySeat.doubleXSprite.activeSelf, 20);
			Assert.Equal("gameScene_x4_small", mySeat.doubleXSprite.GetComponent<UISprite>().spriteName);
			Assert.Equal("+500", mySeat.changeCoinLabel.GetComponent<UILabel>().text);
			Assert.Equal(3, me.exps);
			// The player list after the round brings everyone's golds.
			t.Send(134230106, "{'betinfo':[1,1,0,0],'nRounds':1}");
			t.Send(12313, "{'num':2,'list':[" + TableScene.Rec(UserData.username, 1, 1234567) + "," + TableScene.Rec("boss", 0, 4999500) + "]}");
			World.RunUntil(() => me.golds == 1234567);
			Assert.Equal("$ 1,234K", mySeat.goldLabel.GetComponent<UILabel>().text);
			Assert.Equal(4999500, GamePlayerData.GetInstance().bankerPlayer.golds);

			// Next round the banker's 9 beats every area: the all-kill point and the banker's x4.
			t.Send(134230042, "{'roomState':1,'cardnum':52}");
			Round(t, pokers, "[9,3,5,7,2]", "[1,1,1,1,4]");
			World.RunUntil(() => pokers.areaPointsArray.Count == 5, 20);
			Engine.Run(1.6f);
			Assert.Equal("gameScene_allKill_point", ((GameObject)pokers.areaPointsArray[4]).GetComponent<UISprite>().spriteName);
			Assert.Equal("gameScene_x4_normal", cover.bankerXSprite.GetComponent<UISprite>().spriteName);
			Assert.True(cover.bankerXSprite.GetComponent<UISprite>().enabled);
		}
	}

	[Fact]
	public void PlayersComingInAreListedAndThoseLeavingAreRemoved()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 1, 200000))) {
			t.Send(134230043, "{'type':0," + TableScene.Rec("carol", -1, 3000).Substring(1));
			t.Send(134230043, "{'type':0," + TableScene.Rec("dave", 7, 9000).Substring(1));
			World.RunUntil(() => GamePlayerData.GetInstance().getPlayer(7) != null);
			GameObject carolCell = GamePlayerData.GetInstance().getPlayer("carol").playerGameObject;
			Assert.Equal("carol", carolCell.GetComponent<GameNoneSeatPlayerInfo>().nameLabel.GetComponent<UISysFontLabel>().Text);
			Assert.False(TableScene.EmptySeat(7).activeSelf);

			t.Send(134230043, "{'type':2,'username':'carol','nPos':-1}");
			t.Send(134230043, "{'type':2,'username':'dave','nPos':7}");
			World.RunUntil(() => GamePlayerData.GetInstance().getPlayer("dave") == null);
			Assert.Null(GamePlayerData.GetInstance().getPlayer("carol"));
			Assert.True(carolCell == null);
			Assert.True(TableScene.EmptySeat(7).activeSelf);
		}
	}

	[Fact]
	public void ApplyingForBankerQueuesMeAndTheBankerChangeSeatsMeWhereBetsAreRefused()
	{
		TableScene.SignIn();
		GameSceneManager scene = TableScene.PaiGow();
		GameChipManager chips = scene.GetComponent<GameChipManager>();
		GameBankerManager bankers = scene.GetComponent<GameBankerManager>();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, -1, 2000000), TableScene.Rec("bob", 2, 50000))) {
			Player me = GamePlayerData.GetInstance().selfPlayer;
			// A bet before the betting clock runs: nothing is placed and nothing goes out.
			UICamera.Click(TableScene.Area(1));
			Assert.Equal(0, chips.areaTotalCoins[4]);

			// 05APBS, and the queue gets me (then bob); the button turns to cancel.
			UICamera.Click(scene.beBankerButton);
			t.Expect("05APBS");
			t.Send(12369, "{'result':0,'username':'" + UserData.username + "','nCoins':'2000000','nickname':'me','nLevel':2}");
			t.Send(12369, "{'result':0,'username':'bob','nCoins':'50000','nickname':'bob','nLevel':2}");
			World.RunUntil(() => bankers.checkIsInList("bob"));
			Assert.True(bankers.checkIsInList(UserData.username));
			Assert.True(scene.beBankerButton.GetComponent<GameBeBankerButton>().isBanker);

			// My turn: the banker change takes me out of the queue to seat 0.
			t.Send(134230043, "{'type':1,'btype':1,'username':'" + UserData.username + "','nCoins':'2000000','nPos':0,'nVip':0,'nickname':'me','nLevel':2}");
			World.RunUntil(() => me.pos == 0);
			Assert.True(GamePlayerData.GetInstance().isSelfBanker());
			Assert.Same(me, GamePlayerData.GetInstance().getPlayer(0));
			Assert.False(bankers.checkIsInList(UserData.username));
			Assert.True(bankers.checkIsInList("bob"));

			// The banker may not bet: the chip buttons stay off and an area tap places nothing.
			t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[]]}");
			World.RunUntil(() => GameClock.isCountingDown);
			UICamera.Click(BGTools.FindChild((GameObject)chips.chipButtonsList[0], "Button"));
			UICamera.Click(TableScene.Area(3));
			Engine.Run(0.5f);
			Assert.Equal(0, chips.areaTotalCoins[4]);
			Assert.False(t.Sent("05POPC"));
		}
	}

	[Fact]
	public void AnEmoticonGoesOutAndPlaysOverTheSendersSeat()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		GameEmoManager emos = GameObject.Find("GameEmoChoosePanel").GetComponent<GameEmoManager>();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 4, 200000))) {
			UICamera.Click(emos.controlButton);
			Engine.Step();
			UICamera.Click(emos.parentPanel.GetComponentsInChildren<GameEmoButton>().First(b => b.index == 2).gameObject);
			t.Expect("05SMIL020");
			t.Send(134230107, "{'nState':0,'username':'" + UserData.username + "','nSeat':4,'nSmillieType':0,'nSmillieID':2}");
			GameEmoAnimation played = null;
			World.RunUntil(() => (played = UnityEngine.Object.FindObjectOfType<GameEmoAnimation>()) != null);
			Assert.Equal("2_00", played.mPrefix);
			Assert.Equal(GameConfigs.getSeatEmoPos(4), played.transform.localPosition);
		}
	}

	[Fact]
	public void ARefusedEntryIsShownAndLeadsBackToTheHall()
	{
		TableScene.SignIn();
		Base.PC = false;
		Base.IOS_IPHONE = Scenes.phone = true;
		TableScene.PaiGow();
		using (FakeTable t = new FakeTable()) {
			SocketHandler.onlyone.sendPkey("111-01", 1, 1);
			t.Expect("01CONN");
			// 7: the room is full.
			t.Send(134230529, "{'result':7,'roomid':'111-01','rid':1}");
			t.Send(12370, TableScene.PaiGowRoom);
			GameIPHONEMessageShowBoard board = null;
			World.RunUntil(() => (board = UnityEngine.Object.FindObjectOfType<GameIPHONEMessageShowBoard>()) != null);
			Assert.Equal(LangPack.getLang("inRoomResult8", string.Empty), board.textLabel.GetComponent<UILabel>().text);
			Engine.Run(1f);
			Assert.Null(RoomData.currentChannelInfo);
			World.RunUntil(() => Engine.levelRequests.Contains("HallScene960x640"));
		}
	}

	[Fact]
	public void APartnerTakesAShareOfTheBankSeesItInTheListAndLeavesIt()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		SocketHandler.QuickJoinGame();
		World.RunUntil(() => GamePlayerData.GetInstance().isInitDone && HallInfo.instance.currentRoomInfo.totlePartChip > 0);
		GameBePartBtn part = GameBePartBtn.onlyOne;
		// The list, its "take a share" button, the chooser (the least share, raised by 100,000): 05PART.
		UICamera.Click(part.gameObject);
		UICamera.Click(UnityEngine.Object.FindObjectOfType<PartBanderList>().bePartBtn);
		Engine.Step();
		PartBanderSelectChips chooser = UnityEngine.Object.FindObjectOfType<PartBanderSelectChips>();
		UICamera.Click(chooser.addBtn);
		string shown = chooser.chipsLabel.GetComponent<UILabel>().text;
		UICamera.Click(chooser.btnLabel.transform.parent.gameObject);
		World.RunUntil(() => part.Statue == 1);
		long share = part.GetChipsByUid(HallInfo.instance.player.uid);
		// The share sent is the amount the chooser showed.
		Assert.Equal(110000, share);
		Assert.Equal(shown, Localization.instance.Get("part_label_chuci") + NumberUtil.formatAddDou(share.ToString()));

		// The list shows my share; "leave" sends 05UNPT and the stand-in takes me out.
		UICamera.Click(part.gameObject);
		Engine.Step();
		PartBanderList list = UnityEngine.Object.FindObjectOfType<PartBanderList>();
		Assert.Equal(NumberUtil.formatAddDou(share.ToString()) + Localization.instance.Get("chip"), list.grid.GetComponentInChildren<PartBanderItem>().chipsLabel.GetComponent<UILabel>().text);
		UICamera.Click(list.unPartBtn);
		World.RunUntil(() => part.Statue == 0 && part.GetPartBanderList().Count == 0);
		TableScene.NoExceptions();
	}

	[Fact]
	public void TheTaskChestOpensWithTheRoundsResultAndTheRestOfTheResultStillShows()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 1, 200000))) {
			Player me = GamePlayerData.GetInstance().selfPlayer;
			t.Send(134230105, "{'mine':[200,400,-100,0],'nPosGolds':" + TableScene.Seats("[200,400,-100,0]") + ",'nPosTimes':" + TableScene.Seats("[2,4,1,1]") + ",'ndeltexp':3}");
			t.Send(134230132, "{'un':'" + UserData.username + "','bonus':5000}");
			t.Send(12313, "{'num':1,'list':[" + TableScene.Rec(UserData.username, 1, 205500) + "]}");
			showTaskChest chest = null;
			World.RunUntil(() => (chest = UnityEngine.Object.FindObjectOfType<showTaskChest>()) != null);
			Assert.True(chest.ReWardtitle.gameObject.activeSelf);
			Assert.Equal(0, HallInfo.instance.player.wingolds);
			Assert.Equal("+500", me.playerGameObject.GetComponent<GameSitDownPlayerInfo>().changeCoinLabel.GetComponent<UILabel>().text);
			UICamera.Click(chest.FightingUpClose.gameObject);
			Engine.Step();
			Assert.True(chest == null);
			TableScene.NoExceptions();
		}
	}

	[Fact]
	public void TheJackpotListsItsWinnersAndALotteryMarksTheWinnersSeat()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 4, 200000))) {
			// The jackpot opens the winners list (luckylist.php); its rows name each winner.
			UICamera.Click(GameObject.Find("JackPot"));
			Engine.Step();
			StarListPanel list = UnityEngine.Object.FindObjectOfType<StarListPanel>();
			list.analyzeStarList("[{\"uid\":7,\"username\":\"bob\",\"nickname\":\"Bob\",\"changes\":\"25000\",\"ltime\":\"1700000000\"}]");
			Assert.Equal("Bob", BGTools.FindChild(list.StarListp, "name").GetComponent<UISysFontLabel>().Text);
			UICamera.Click(list.checkBoxInfo);
			Assert.True(list.WinnerTitle.activeSelf && !list.StarListp.activeSelf);
			Assert.Equal("winnerDoubleTitle", list.WinnerTitle.name);

			// A lottery for me: with the round's result its effect lands on my seat.
			t.Send(134230131, "[{'un':'" + UserData.username + "','lottery':'5000'}]");
			t.Send(134230105, "{'mine':[0,0,0,0],'nPosGolds':" + TableScene.Seats("[0,0,0,0]") + ",'nPosTimes':" + TableScene.Seats("[1,1,1,1]") + ",'ndeltexp':1}");
			t.Send(12313, "{'num':1,'list':[" + TableScene.Rec(UserData.username, 4, 205000) + "]}");
			JackPotAnimalManager effect = null;
			World.RunUntil(() => (effect = UnityEngine.Object.FindObjectOfType<JackPotAnimalManager>()) != null);
			Vector3 seat = GameConfigs.getSeatPos(4);
			Assert.Equal(new Vector3(seat.x, seat.y, -200), effect.transform.localPosition);
			TableScene.NoExceptions();
		}
	}

	[Fact]
	public void AnItemIsUsedOnAPlayerFromHisSeatOnTabletsAndFromHisCardOnPhones()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 1, 200000), TableScene.Rec("bob", 2, 80000))) {
			// bob's seat: expand, pick item 3, use it: 02PROP3|bob.
			GameSitDownPlayerInfo bob = GamePlayerData.GetInstance().getPlayer("bob").playerGameObject.GetComponent<GameSitDownPlayerInfo>();
			UICamera.Click(bob.expandButton);
			Engine.Step();
			UICamera.Click(bob.interact2);
			GameObject pay = BGTools.FindChild(bob.gameObject, "GamePayItemButton");
			Assert.Equal("gameScene_item3", BGTools.FindChild(pay, "itemSprite").GetComponent<UISprite>().spriteName);
			UICamera.Click(pay);
			t.Expect("02PROP3|bob");
			Assert.False(bob.interact0.activeSelf);
			// With the chat widened, the table stays shrunk while the item flies to bob.
			UICamera.Click(GameObject.Find("ChatDetailButton"));
			Engine.Run(0.6f);
			t.Send(12381, "{'fromname':'" + UserData.username + "','toname':'bob','nPid':3,'nBonusChips':0,'nBonusCharms':1}");
			World.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameItemAnimation>() != null);
			Assert.Equal(new Vector3(0.82f, 0.82f, 0.82f), GameObject.Find("TablePanel").transform.localScale);
		}

		// On a phone the seat's touch area opens the player's card (a user of the stand-in), whose item 3 goes to him.
		TableScene.SignIn();
		Base.PC = false;
		Base.IOS_IPHONE = Scenes.phone = true;
		Engine.Build(() => Scenes.Load("GameScene960x640"));
		string carol;
		lock (Store.Gate) carol = Store.NewGuest().Username;
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 1, 200000), TableScene.Rec(carol, 2, 80000))) {
			UICamera.Click(GamePlayerData.GetInstance().getPlayer(carol).playerGameObject.GetComponent<GameSitDownPlayerInfo>().modeTouchArea);
			GameIPHONEPlayerInfoPanel card = GameIPHONEPlayerInfoPanel.insance;
			World.RunUntil(() => card._nickname != null);
			UICamera.Click(card.itemButton3);
			UICamera.Click(card.useItem.gameObject);
			t.Expect("02PROP3|" + carol);
			TableScene.NoExceptions();
		}
	}

	[Fact]
	public void ASeatedPlayerStandsUpOnATablet()
	{
		TableScene.SignIn();
		TableScene.PaiGow();
		using (FakeTable t = TableScene.Join("111-01", TableScene.PaiGowRoom, TableScene.Rec(UserData.username, 3, 200000))) {
			UICamera.Click(GameObject.Find("standupButton"));
			t.Expect("05SDUP");
		}
	}

	/// <summary>Betting, the deal (banker first) and, once the cards lie, the compare with these points.</summary>
	static void Round(FakeTable t, GamePokersManager pokers, string points, string doubled)
	{
		const string cards = "[['a5','b10'],['c3','d4'],['a9','b1'],['c2','d3'],['a6','b6']]";
		t.Send(134230042, "{'roomState':2,'totalTime':15,'costTime':0,'bottomPourArr':[[],[],[],[]]}");
		World.RunUntil(() => GameClock.isCountingDown && pokers.pokersArray.Count == 0);
		t.Send(134230042, "{'roomState':3}");
		t.Send(134230042, "{'roomState':4,'cardArr':" + cards + "}");
		World.RunUntil(() => pokers.pokersArray.Count == 10);
		t.Send(134230042, "{'roomState':5,'cardArr':" + cards + ",'pointArr':" + points + ",'beDoubledArr':" + doubled + "}");
	}
}

/// <summary>What the table tests start from: a signed-in guest, the socket object and the scene's objects.</summary>
static partial class TableScene
{
	static readonly HttpClient http = new HttpClient();

	/// <summary>Waits for a betting clock with at least 3 seconds left, so a bet made now is in time.</summary>
	public static void BettingOpen()
	{
		World.RunUntil(() => GameClock.isCountingDown && int.Parse(UnityEngine.Object.FindObjectOfType<GameClock>().label.text) >= 3, 30);
	}

	/// <summary>A new guest of the stand-in, signed in through the config the stand-in serves.</summary>
	public static User SignIn()
	{
		World.Reset();
		Base.IOS_IPHONE = Base.IOS_IPAD = Scenes.phone = false;
		Base.PC = true;
		// The boards' queue is static: what a test's board left unshown would open the next one's.
		GameIPHONEMessageShowBoard.messageArray.Clear();
		GamePlayerData.GetInstance().reset();
		RoomData.selectRoom(null);
		Servers s = World.Server;
		User u;
		lock (Store.Gate) u = Store.NewGuest();
		UserData.sessionKey = u.SessionKey;
		string xml = http.GetStringAsync("http://127.0.0.1:" + s.HttpPort + "/main/config.php?sk=" + u.SessionKey).Result;
		WebLoginManager.instance.handleServerXML(xml);
		GameObject socket = new GameObject("socket");
		socket.AddComponent<ByteSocketHanler>();
		socket.AddComponent<ChatDataHandler>();
		socket.AddComponent<SocketHandler>();
		return u;
	}

	/// <summary>The Pai Gow scene as the program builds it.</summary>
	public static GameSceneManager PaiGow()
	{
		Engine.Build(Scenes.PaiGow);
		return GameObject.Find("GameSceneManager").GetComponent<GameSceneManager>();
	}

	/// <summary>A Pai Gow room info: table 1, an empty record, nobody waiting to bank.</summary>
	public static readonly string PaiGowRoom = "{'nTableId':1,'betinfo':" + Seats("{'info':[-1,-1,-1,-1,-1,-1],'win':0,'lose':0}", 4) + ",'nBosschips':'0','nRounds':0,'ApplyBossList':'','lotteryid':''}";

	/// <summary>Enters roomid through a scripted table socket: enter-room, this room info, then this player list.</summary>
	public static FakeTable Join(string roomid, string roomInfo, params string[] players)
	{
		FakeTable t = new FakeTable();
		SocketHandler.onlyone.sendPkey(roomid, 1, 1);
		t.Expect("01CONN");
		t.Send(134230529, "{'result':0,'roomid':'" + roomid + "','rid':1,'wingolds':0,'winbase':10000}");
		t.Send(12370, roomInfo);
		t.Send(12313, "{'num':" + players.Length + ",'list':[" + string.Join(",", players) + "]}");
		World.RunUntil(() => GamePlayerData.GetInstance().isInitDone);
		return t;
	}

	/// <summary>A player-list record as the stand-in writes it.</summary>
	public static string Rec(string name, int pos, long golds, int streak = 0)
	{
		return "{'uid':" + (name.GetHashCode() & 0xffff) + ",'username':'" + name + "','nickname':'" + name + "','nCoins':'" + golds + "','nPos':" + pos
			+ ",'nVip':0,'nLevel':2,'nExps':0,'nCharms':0,'nSex':'m','nWinInfo':" + streak + ",'nLampType':" + (streak > 0 ? 1 : 0) + "}";
	}

	/// <summary>A JSON array of n copies (14: one per seat, the banker's first).</summary>
	public static string Seats(string each, int n = 14)
	{
		return "[" + string.Join(",", Enumerable.Repeat(each, n)) + "]";
	}

	public static void NoExceptions()
	{
		Assert.DoesNotContain(Debug.errors, e => e.Contains("Exception"));
	}

	public static GameObject EmptySeat(int pos)
	{
		return Engine.Roots().SelectMany(r => Tree(r)).First(g => g.GetComponent<GameSitDownButton>() != null && g.GetComponent<GameSitDownButton>().index == pos);
	}

	public static GameObject Area(int a)
	{
		return GameObject.Find("area" + a);
	}

	static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject g)
	{
		yield return g;
		foreach (Transform t in g.transform) {
			foreach (GameObject c in Tree(t.gameObject)) yield return c;
		}
	}
}

/// <summary>
/// A scripted table socket: it takes the client's connection, keeps the commands it sends and
/// writes the server's frames (4-byte little-endian length, 9-digit head, JSON with ' for ").
/// </summary>
sealed class FakeTable : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
	NetworkStream stream;

	public FakeTable()
	{
		listener.Start();
		RoomData.roomServices.Clear();
		RoomData.roomServices.Add(new RoomServiceInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
		Task.Run(() => {
			NetworkStream s = listener.AcceptTcpClient().GetStream();
			stream = s;
			byte[] len = new byte[4];
			while (Read(s, len)) {
				byte[] body = new byte[BitConverter.ToInt32(len, 0)];
				if (!Read(s, body)) break;
				commands.Enqueue(Encoding.UTF8.GetString(body).TrimEnd('\0'));
			}
		});
	}

	static bool Read(NetworkStream s, byte[] b)
	{
		try {
			for (int got = 0, n; got < b.Length; got += n) if ((n = s.Read(b, got, b.Length - got)) <= 0) return false;
			return true;
		} catch (Exception) {
			return false;
		}
	}

	public void Send(int head, string json)
	{
		byte[] body = Encoding.UTF8.GetBytes(head.ToString("D9") + json.Replace('\'', '"'));
		stream.Write(BitConverter.GetBytes(body.Length), 0, 4);
		stream.Write(body, 0, body.Length);
	}

	/// <summary>Runs frames until the client sends a command starting with prefix; returns it.</summary>
	public string Expect(string prefix)
	{
		string found = null;
		World.RunUntil(() => {
			string c;
			while (found == null && commands.TryDequeue(out c)) if (c.StartsWith(prefix)) found = c;
			return found != null;
		});
		return found;
	}

	/// <summary>Whether the client sent a command starting with prefix since the last Expect.</summary>
	public bool Sent(string prefix)
	{
		return commands.Any(c => c.StartsWith(prefix));
	}

	public void Dispose()
	{
		listener.Stop();
		if (stream != null) stream.Dispose();
	}
}
