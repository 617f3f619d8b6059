/*
 * Clicking moves the parent panel out to x=9000.
 */
using UnityEngine;

public class GameIPHONENoSeatPlayerPanelBlock : MonoBehaviour {

    void OnClick() {
        gameObject.transform.parent.transform.localPosition = new Vector3(9000, 0, 0);
    }
}
