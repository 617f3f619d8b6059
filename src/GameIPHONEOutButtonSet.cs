/*
 * Any press, down or up, or a CloseMe call hides this object.
 */
using UnityEngine;

public class GameIPHONEOutButtonSet : MonoBehaviour {

    void CloseMe() {
        OnPress(true);
    }

    void OnPress(bool isDown) {
        this.gameObject.SetActive(false);
    }

}
