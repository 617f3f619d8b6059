using UnityEngine;

/// <summary>
/// One cell of the big road. A win is a ring (red for the banker, blue for the player) with dots
/// for the pairs; a tie is drawn over the cell of the result before it, with the number of ties in
/// a row on its label. The enum values are the road codes of the room info's betinfo, the same as
/// BaccaratBeadPlateRoadSign.SIGN.
/// </summary>
public class BaccaratBigRoadSign : MonoBehaviour
{
	public enum BigRoadSign
	{
		None = -1,
		PlayWin_NeitherPair = 0,
		BankerWin_NeitherPair = 1,
		Tie_NeitherPair = 2,
		PlayWin_PlayPair = 10,
		BankerWin_PlayPair = 11,
		Tie_PlayPair = 12,
		PlayWin_BankerPair = 13,
		BankerWin_BankerPair = 14,
		Tie_BankerPair = 15,
		PlayWin_BothPair = 23,
		BankerWin_BothPair = 24,
		Tie_BothPair = 25
	}

	/// <summary>Shows how many ties came in a row; empty for a single one.</summary>
	public UILabel tieTimesLabel;

	/// <summary>
	/// Sprites "BJL_BigRoad" + result (1 player, 0 banker, 2 tie) + pairs (0 none, 1 banker, 2
	/// player, 3 both), the digits of the bead plate's signs. A tie heading the road (first) has no
	/// cell under it and shows as a tie ring.
	/// </summary>
	public void ShowSign(BigRoadSign sign, int continueTieTimes, bool first)
	{
		UISprite sprite = GetComponent<UISprite>();
		int code = (int)sign;
		if (sign == BigRoadSign.None) {
			sprite.enabled = false;
			return;
		}
		int result = code >= 23 ? code - 23 : (code >= 10 ? (code - 10) % 3 : code);
		int pairs = code >= 23 ? 3 : (code >= 13 ? 1 : (code >= 10 ? 2 : 0));
		int resultDigit = result == 0 ? 1 : (result == 1 ? 0 : 2);
		if (result == 2 && !first) {
			sprite.spriteName = "BJL_BigRoadTie" + pairs;
		} else {
			sprite.spriteName = "BJL_BigRoad" + resultDigit + pairs;
		}
		tieTimesLabel.text = result == 2 && continueTieTimes > 1 ? continueTieTimes.ToString() : string.Empty;
	}
}
