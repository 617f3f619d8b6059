using System;
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// The players at the table, by username, as the table socket's player list gives them. One table
/// is open at a time, so the Pai Gow and the Baccarat views (BaccaratPlayerData) read the same
/// players. The signed-in player is HallInfo.instance.player itself, filled from the list.
/// </summary>
public class GamePlayerData
{
	static GamePlayerData instance;

	static readonly Hashtable players = new Hashtable();
	static Player banker;
	static bool initDone;

	public static GamePlayerData GetInstance()
	{
		if (instance == null) {
			instance = new GamePlayerData();
		}
		return instance;
	}

	/// <summary>Every player at the table (seated, standing and the banker), keyed by username.</summary>
	public Hashtable playerTable {
		get { return players; }
	}

	/// <summary>The player in seat 0, or null while the house banks.</summary>
	public Player bankerPlayer {
		get { return banker; }
		set { banker = value; }
	}

	/// <summary>True once the first player list of the table has been read.</summary>
	public bool isInitDone {
		get { return initDone; }
	}

	public Player selfPlayer {
		get { return HallInfo.instance.player; }
	}

	public Player getPlayer(string username)
	{
		return (Player)players[username];
	}

	/// <summary>The player in seat pos (0 is the banker), or null when the seat is empty.</summary>
	public Player getPlayer(int pos)
	{
		foreach (DictionaryEntry de in players) {
			Player p = (Player)de.Value;
			if (p.pos == pos) {
				return p;
			}
		}
		return null;
	}

	public bool isSelfBanker()
	{
		return banker != null && banker.username.Equals(UserData.username);
	}

	/// <summary>The first player list: every player is added and placed by the seat manager.</summary>
	public void handlePlayerList(string playerListStr, GamePlayerSeatManager seatManager)
	{
		foreach (Player p in readList(playerListStr)) {
			seatManager.createPlayer(p, false);
		}
	}

	/// <summary>A player came in (game message type 0, the message holds his record).</summary>
	public void handlePlayerIn(string msgStr, GamePlayerSeatManager seatManager)
	{
		Player p = readPlayerIn(msgStr);
		if (p != null) {
			seatManager.createPlayer(p, true);
		}
	}

	/// <summary>A player left (game message type 2: username, nPos).</summary>
	public void handlePlayerOut(string msgStr, GamePlayerSeatManager seatManager)
	{
		Player p = readPlayerOut(msgStr);
		if (p != null) {
			seatManager.removePlayer(p);
		}
	}

	/// <summary>The player list after a round: each player's golds are refreshed.</summary>
	public void updatePlayerCoins(string playerListStr, GamePlayerSeatManager seatManager)
	{
		foreach (Player p in updateList(playerListStr)) {
			seatManager.createPlayer(p, false);
		}
	}

	/// <summary>An accepted bet: the chip's value (chipType indexes RoomData.coinsList) leaves the player's golds.</summary>
	public void updatePlayerCoins(string username, int pos, int chipType)
	{
		Player p = getPlayer(username);
		if (p == null) {
			return;
		}
		p.golds -= RoomData.coinsList[chipType];
		p.goldStr = p.golds.ToString();
		if (pos != -1) {
			showGold(p);
		}
	}

	/// <summary>Leaving the table: no players, no banker, the signed-in player without a seat.</summary>
	public void reset()
	{
		players.Clear();
		banker = null;
		initDone = false;
		HallInfo.instance.player.pos = -1;
		HallInfo.instance.player.playerGameObject = null;
	}

	/// <summary>Shows a player's golds on his seat or on his cell among the standing players.</summary>
	protected virtual void showGold(Player p)
	{
		if (p.pos != -1) {
			p.playerGameObject.GetComponent<GameSitDownPlayerInfo>().setGold();
		} else {
			p.playerGameObject.GetComponent<GameNoneSeatPlayerInfo>().updateDataShow();
		}
	}

	/// <summary>Reads a player list {"num","list":[record...]} into the table; returns the players in list order.</summary>
	protected ArrayList readList(string playerListStr)
	{
		players.Clear();
		banker = null;
		ArrayList added = new ArrayList();
		foreach (Hashtable record in records(playerListStr)) {
			Player p = fromRecord(record);
			players[p.username] = p;
			if (p.pos == 0) {
				banker = p;
			}
			added.Add(p);
		}
		initDone = true;
		return added;
	}

	/// <summary>
	/// Refreshes the known players from a later list and adds the ones the table does not know
	/// yet; returns those new players.
	/// </summary>
	protected ArrayList updateList(string playerListStr)
	{
		ArrayList added = new ArrayList();
		foreach (Hashtable record in records(playerListStr)) {
			Player p = getPlayer((string)record["username"]);
			if (p == null) {
				p = fromRecord(record);
				players[p.username] = p;
				added.Add(p);
				continue;
			}
			readCounts(p, record);
			showGold(p);
		}
		return added;
	}

	protected Player readPlayerIn(string msgStr)
	{
		Hashtable record = (Hashtable)MiniJSON.jsonDecode(msgStr);
		// A player coming back while still listed keeps his place.
		if (players.ContainsKey(record["username"])) {
			return null;
		}
		Player p = fromRecord(record);
		players[p.username] = p;
		return p;
	}

	protected Player readPlayerOut(string msgStr)
	{
		Hashtable data = (Hashtable)MiniJSON.jsonDecode(msgStr);
		Player p = getPlayer((string)data["username"]);
		if (p == null) {
			return null;
		}
		players.Remove(p.username);
		if (p == banker) {
			banker = null;
		}
		return p;
	}

	static ArrayList records(string playerListStr)
	{
		Hashtable data = (Hashtable)MiniJSON.jsonDecode(playerListStr);
		return (ArrayList)data["list"];
	}

	/// <summary>
	/// A record: uid, username, nickname, nCoins (golds as a string), nPos (-1 standing, 0 banker,
	/// 1-13 seats), nVip, nLevel, nExps, nCharms, nWinInfo (rounds won in a row), nLampType.
	/// </summary>
	static Player fromRecord(Hashtable record)
	{
		string username = (string)record["username"];
		Player p = username.Equals(UserData.username) ? HallInfo.instance.player : new Player();
		p.uid = Convert.ToInt32(record["uid"]);
		p.username = username;
		p.nickname = (string)record["nickname"];
		p.pos = Convert.ToInt32(record["nPos"]);
		p.vip = Convert.ToInt32(record["nVip"]);
		readCounts(p, record);
		return p;
	}

	/// <summary>What a later list refreshes: golds, exps, level, charms and the winning streak.</summary>
	static void readCounts(Player p, Hashtable record)
	{
		p.goldStr = record["nCoins"].ToString();
		p.golds = long.Parse(p.goldStr);
		p.exps = Convert.ToInt32(record["nExps"]);
		p.level = Convert.ToInt32(record["nLevel"]);
		p.charms = Convert.ToInt32(record["nCharms"]);
		p.winInfo = Convert.ToInt32(record["nWinInfo"]);
		p.lampType = Convert.ToInt32(record["nLampType"]);
	}
}
