using UnityEngine;

/// <summary>
/// The "use" button of a Baccarat seat: it shows the item picked with an interact button; the seat
/// (BaccaratSeatPlayerInfo.OnPayItemButtonClick) sends it.
/// </summary>
public class BaccaratPayItemButton : MonoBehaviour
{
	public void itemClicked(int index)
	{
		BGTools.FindChild(gameObject, "itemSprite").GetComponent<UISprite>().spriteName = "gameScene_item" + index;
	}
}
