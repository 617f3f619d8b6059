/*
 * A tab button holding an integer type, -1 by default; clicks do nothing.
 */
using UnityEngine;

public class BaccaratRoadTabButton : MonoBehaviour {

	public enum Type{
		BEAD_RLATE_ROAD,
		BIG_ROAD
	}
	public int type = -1;
	
	void OnClick () {

	}
}
