/*
 * Table area: click passes areaID to tableAreaClicked of the GameChipManager on the shared in-game
 * object, bound once in Start.
 */
using UnityEngine;

public class GameTableTouchArea : MonoBehaviour {

	/// <summary>
	/// 区域ID
	/// </summary>
	public int areaID;
	public delegate void Clicked(int index);
	public Clicked clicked;
	private void Start() {
		clicked = new Clicked (InstancesInGame.objOnlyInGame.GetComponent<GameChipManager>().tableAreaClicked);
	}

	private void OnClick() {
		clicked(areaID);
	}

}
