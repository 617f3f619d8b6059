/*
 * Item choice inside a seat: on release it activates the sibling GamePayItemButton, shows all
 * interact buttons of the parent's GameSitDownPlayerInfo, passes its index to that sibling's
 * itemClicked, then hides itself.
 */
using UnityEngine;

public class GameSitDownItemButton : MonoBehaviour {

	public int index;
	private GameObject parent;
    /// <summary>
    /// 点击回调委托
    /// </summary>
	public delegate void Clicked(int index);
    /// <summary>
    /// 点击回调
    /// </summary>
	public Clicked clicked;

	private void Start() {
		parent = gameObject.transform.parent.gameObject;
		clicked = new Clicked(BGTools.FindChild(parent, "GamePayItemButton").GetComponent<GamePayItemButton>().itemClicked);
	}

	private void OnPress(bool pressed) {
		if (pressed) {
			return;
		}
		BGTools.FindChild(parent, "GamePayItemButton").SetActive(true);	// 显示贴纸选择选择
		gameObject.transform.parent.gameObject.GetComponent<GameSitDownPlayerInfo>().showAllInteractButtons();	// 取消展开
		clicked(index);
		gameObject.SetActive(false);
	}

}
