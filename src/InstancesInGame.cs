/*
 * Static slot for the single in-game GameObject; BaccaratTableTouchArea reads it to find the chip
 * manager.
 */
using UnityEngine;

public class InstancesInGame : MonoBehaviour 
{
	public static GameObject objOnlyInGame;
}
