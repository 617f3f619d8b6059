using UnityEngine;

/// <summary>
/// A chip on the Baccarat table: it flies from a seat (or the chip button) to a random spot of its
/// area (0 player, 1 player pair, 2 banker pair, 3 banker, 4 tie), and at the end of the round back
/// to where it came from or to the banker. Chips of a bright-lamp player sparkle.
/// </summary>
public class BaccaratChip : MonoBehaviour
{
	/// <summary>Where the chip came from: a seat (0-14), -1 standing, -2 the own chip buttons, -3 on the table when joined.</summary>
	public int fromSeatIndex = -2;
	public int area = 0;
	public int coinIndex = -1;
	/// <summary>Shown while a bright-lamp player's chip flies.</summary>
	public GameObject sparks;

	/// <summary>Own bet: flies from the chip button at fromPos.</summary>
	public void Bet(int index, int inArea, Vector3 fromPos, bool isBright)
	{
		fly(index, inArea, fromPos, isBright);
	}

	/// <summary>Another player's bet: flies from his seat.</summary>
	public void Bet(int index, int inArea, int fromIndex, bool isBright)
	{
		fromSeatIndex = fromIndex;
		fly(index, inArea, BaccaratGameConfigs.getSeatPos(fromIndex), isBright);
	}

	/// <summary>A chip already on the table: placed at once.</summary>
	public void atArea(int inArea, int coinsIndex)
	{
		area = inArea;
		coinIndex = coinsIndex;
		showChip(coinsIndex);
		transform.localPosition = spotIn(inArea);
	}

	/// <summary>Won: back to the seat it came from.</summary>
	public void getBack()
	{
		flyAway(BaccaratGameConfigs.getSeatPos(fromSeatIndex));
	}

	/// <summary>Lost: to the banker's seat.</summary>
	public void getBackBoss()
	{
		flyAway(BaccaratGameConfigs.getSeatPos(0));
	}

	void fly(int index, int inArea, Vector3 fromPos, bool isBright)
	{
		SoundsManager.FLY_CHIP();
		area = inArea;
		coinIndex = index;
		showChip(index);
		NGUITools.SetActive(sparks, isBright);
		transform.localPosition = fromPos;
		TweenPosition.Begin(gameObject, 0.3f, spotIn(inArea)).from = fromPos;
	}

	void flyAway(Vector3 to)
	{
		SoundsManager.FLY_MORECHIP();
		TweenPosition tween = TweenPosition.Begin(gameObject, 0.8f, to);
		tween.method = UITweener.Method.EaseOut;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "backDone";
	}

	/// <summary>Chip index i shows image i+1; iPhone has five images.</summary>
	void showChip(int index)
	{
		if (Base.IOS_IPHONE && index > 4) {
			index = 4;
		}
		GetComponent<UISprite>().spriteName = "gameScene_chip" + (index + 1) + "_icon";
	}

	Vector3 spotIn(int inArea)
	{
		Vector3 lb;
		int width, height;
		if (inArea == BaccaratGameConfigs.CHIP_BET_PLAYER) {
			lb = BaccaratGameConfigs.chipBetPlayerAreaLBPos;
			width = BaccaratGameConfigs.chipBetPlayerBankerAreaWidth;
			height = BaccaratGameConfigs.chipBetPlayerBankerAreaHeight;
		} else if (inArea == BaccaratGameConfigs.CHIP_BET_BANKER) {
			lb = BaccaratGameConfigs.chipBetBankerAreaLBPos;
			width = BaccaratGameConfigs.chipBetPlayerBankerAreaWidth;
			height = BaccaratGameConfigs.chipBetPlayerBankerAreaHeight;
		} else if (inArea == BaccaratGameConfigs.CHIP_BET_PLAYER_P) {
			lb = BaccaratGameConfigs.chipBetPlayerPairAreaLBPos;
			width = BaccaratGameConfigs.chipBetPlayerPairBankerPairAreaWidth;
			height = BaccaratGameConfigs.chipBetPlayerPairBankerPairAreaHeight;
		} else if (inArea == BaccaratGameConfigs.CHIP_BET_BANKER_P) {
			lb = BaccaratGameConfigs.chipBetBankerPairAreaMLBPos;
			width = BaccaratGameConfigs.chipBetPlayerPairBankerPairAreaWidth;
			height = BaccaratGameConfigs.chipBetPlayerPairBankerPairAreaHeight;
		} else {
			lb = BaccaratGameConfigs.chipBetTieAreaLBPos;
			width = BaccaratGameConfigs.chipBetTieAreaWidth;
			height = BaccaratGameConfigs.chipBetTieAreaHeight;
		}
		return new Vector3(lb.x + Random.Range(0, width), lb.y + Random.Range(0, height), lb.z);
	}

	/// <summary>The flight home is over: the chip goes.</summary>
	public void backDone()
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
