using UnityEngine;

/// <summary>A standing player's cell in the list of players without a seat: his nickname and golds.</summary>
public class GameNoneSeatPlayerInfo : MonoBehaviour
{
	/// <summary>Nickname (UISysFontLabel).</summary>
	public GameObject nameLabel;
	/// <summary>Golds (UILabel).</summary>
	public GameObject goldLabel;

	private GardeVio.PelteNo.Player PlayerInfo;

	public GardeVio.PelteNo.Player playerInfo {
		get { return PlayerInfo; }
		set { PlayerInfo = value; }
	}

	public void updateDataShow()
	{
		nameLabel.GetComponent<UISysFontLabel>().Text = WWW.UnEscapeURL(PlayerInfo.nickname);
		goldLabel.GetComponent<UILabel>().text = "$ " + NumberUtil.formatLongNumber(PlayerInfo.goldStr, 6);
	}
}
