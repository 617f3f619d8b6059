/*
 * Clicking moves this panel out to x=9000; GameNoSeatPlayerShowButton brings it back.
 */
using UnityEngine;

public class GameNoSeatPlayerPanel : MonoBehaviour {
	
    void OnClick()
    {
        gameObject.transform.localPosition = new Vector3(9000, 0, 0);
    }
}
