using System.Collections;
using GardeVio.PelteNo;

/// <summary>
/// The Baccarat table's view of the table's players (GamePlayerData): the same players, placed by
/// the Baccarat seat manager, with their winning streaks handed to the bright-lamp list.
/// </summary>
public class BaccaratPlayerData : GamePlayerData
{
	static BaccaratPlayerData instance;

	public static new BaccaratPlayerData GetInstance()
	{
		if (instance == null) {
			instance = new BaccaratPlayerData();
		}
		return instance;
	}

	public void handlePlayerList(string playerListStr, BaccaratSeatManager seatManager, BaccaratBrightLampManager lampManager)
	{
		foreach (Player p in readList(playerListStr)) {
			seatManager.createPlayer(p, false);
		}
		showLamps(lampManager);
	}

	public void handlePlayerIn(string msgStr, BaccaratSeatManager seatManager)
	{
		Player p = readPlayerIn(msgStr);
		if (p != null) {
			seatManager.createPlayer(p, true);
		}
	}

	public void handlePlayerOut(string msgStr, BaccaratSeatManager seatManager)
	{
		Player p = readPlayerOut(msgStr);
		if (p != null) {
			seatManager.removePlayer(p);
		}
	}

	/// <summary>The player list after a round: golds and streaks are refreshed.</summary>
	public void updatePlayerCoins(string playerListStr, BaccaratSeatManager seatManager, BaccaratBrightLampManager lampManager)
	{
		foreach (Player p in updateList(playerListStr)) {
			seatManager.createPlayer(p, false);
		}
		showLamps(lampManager);
	}

	protected override void showGold(Player p)
	{
		if (p.pos != -1) {
			p.playerGameObject.GetComponent<BaccaratSeatPlayerInfo>().updateGold();
		} else {
			p.playerGameObject.GetComponent<BaccaratNoSeatPlayerInfo>().updateDataShow();
		}
	}

	void showLamps(BaccaratBrightLampManager lampManager)
	{
		foreach (DictionaryEntry de in playerTable) {
			lampManager.addPlayer((Player)de.Value);
		}
		lampManager.updateData();
	}
}
