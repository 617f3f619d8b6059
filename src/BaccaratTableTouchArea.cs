/*
 * Forwards a click on one betting area to the chip manager's tableAreaClicked, passing that area's
 * areaID.
 */
using UnityEngine;

public class BaccaratTableTouchArea : MonoBehaviour 
{
	/// <summary>下注区域编号. </summary>
	public int areaID;

	public delegate void Clicked(int index);
	public Clicked clicked; 
	void Start()
	{
		// Needs InstancesInGame.objOnlyInGame to be set, with a BaccaratChipManager on it, before
		// Start runs.
		clicked = new Clicked(InstancesInGame.objOnlyInGame.GetComponent<BaccaratChipManager>().tableAreaClicked);
	}

	/// <summary>
	/// 点击那个区域下注.
	/// </summary>
	private void OnClick()
	{
		clicked(areaID);
	}
	
}
