/*
 * Type tab of the emoticon panel: click turns on this tab's selection sprite and reports its index
 * to typeClicked of the parent's GameEmoManager.
 */
using UnityEngine;

public class GameIPHONEEMOTypeButton : MonoBehaviour {

	public delegate void Clicked(int index);
	public Clicked clicked;
	public int index = -1;

	/// <summary>
	/// 选中的精灵
	/// </summary>
	public GameObject selectSprite;

	private void Start() {
		clicked = new Clicked(gameObject.transform.parent.gameObject.GetComponent<GameEmoManager>().typeClicked);
	}

	private void OnClick() {
		selectSprite.SetActive(true);
		clicked(index);
	}

	/// <summary>
	/// 隐藏与显示选中的精灵
	/// </summary>
	public void hideSelectSprte() {
		// OnClick only ever turns the sprite on; hiding it is left to callers of this method.
		selectSprite.SetActive(false);
	}
	
	public void showSelectSprite() {
		selectSprite.SetActive(true);
	}

}
