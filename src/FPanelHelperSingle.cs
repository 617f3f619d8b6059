/*
 * Component with an empty Awake and no other members; it does nothing.
 */
using UnityEngine;

public class FPanelHelperSingle : MonoBehaviour {

	private void Awake()
	{

	}

	
}
