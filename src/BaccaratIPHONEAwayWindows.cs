/*
 * On click, moves this object's parent to local position (10000, 10000, -10), far from the origin.
 */
using UnityEngine;

public class BaccaratIPHONEAwayWindows : MonoBehaviour
{
    void OnClick () 
	{
		this.gameObject.transform.parent.localPosition = new Vector3(10000, 10000, -10);
	}
}
