using System.Collections.Generic;
using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// The bright-lamp list: the players who have won BaccaratGameConfigs.BrightLampWinNum rounds or
/// more in a row (winInfo). Their chips sparkle as they fly and their seats wear the lamp border.
/// </summary>
public class BaccaratBrightLampManager : MonoBehaviour
{
	/// <summary>The list's UIGrid; one cell per lit player.</summary>
	public GameObject lampGrid;
	/// <summary>A cell with the children "nameLabel" and "winLabel" (UILabel).</summary>
	public GameObject lampCellPrefab;

	private List<Player> lampPlayers = new List<Player>();

	/// <summary>Takes a player's streak; a later one replaces what was known for the same username.</summary>
	public void addPlayer(Player p)
	{
		lampPlayers.RemoveAll(x => x.username == p.username);
		lampPlayers.Add(p);
	}

	public bool checkIsBrightUser(string username)
	{
		Player p = lampPlayers.Find(x => x.username == username);
		return p != null && p.winInfo >= BaccaratGameConfigs.BrightLampWinNum;
	}

	/// <summary>Hands the streaks to the players at the table and redraws the list, longest streak first.</summary>
	public void updateData()
	{
		List<Player> lit = new List<Player>();
		foreach (Player p in lampPlayers) {
			Player atTable = BaccaratPlayerData.GetInstance().getPlayer(p.username);
			if (atTable != null) {
				atTable.winInfo = p.winInfo;
				atTable.lampType = p.lampType;
				if (atTable.pos != -1) {
					atTable.playerGameObject.GetComponent<BaccaratSeatPlayerInfo>().updateGold();
				}
			}
			if (p.winInfo >= BaccaratGameConfigs.BrightLampWinNum) {
				lit.Add(p);
			}
		}
		lit.Sort((a, b) => b.winInfo - a.winInfo);

		List<GameObject> old = new List<GameObject>();
		foreach (Transform cell in lampGrid.transform) {
			old.Add(cell.gameObject);
		}
		foreach (GameObject cell in old) {
			NGUITools.DestroyImmediate(cell);
		}
		foreach (Player p in lit) {
			GameObject cell = NGUITools.AddChild(lampGrid, lampCellPrefab);
			BGTools.FindChild(cell, "nameLabel").GetComponent<UILabel>().text = WWW.UnEscapeURL(p.nickname);
			BGTools.FindChild(cell, "winLabel").GetComponent<UILabel>().text = p.winInfo.ToString();
		}
		lampGrid.GetComponent<UIGrid>().Reposition();
	}
}
