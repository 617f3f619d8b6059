using UnityEngine;

/// <summary>
/// The "use" button of a Pai Gow seat (child "GamePayItemButton"): it shows the item picked with a
/// GameSitDownItemButton, and a tap on it uses the item on the seat's player.
/// </summary>
public class GamePayItemButton : MonoBehaviour
{
	/// <summary>-1 until an item is picked.</summary>
	private int currentIndex = -1;

	public void itemClicked(int index)
	{
		currentIndex = index;
		BGTools.FindChild(gameObject, "itemSprite").GetComponent<UISprite>().spriteName = "gameScene_item" + index;
	}

	void OnPress(bool pressed)
	{
		if (pressed || currentIndex == -1) {
			return;
		}
		GameSitDownPlayerInfo seat = transform.parent.GetComponent<GameSitDownPlayerInfo>();
		ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendUseItem(currentIndex, seat.playerInfo.username);
		currentIndex = -1;
		seat.toNoramlaStatus();
		gameObject.SetActive(false);
	}
}
