/*
 * Clicking hides the assigned panel and does nothing else.
 */
using UnityEngine;

public class GameIPHONEOutRoomCancel : MonoBehaviour {

    public GameObject panel;

    void OnClick()
    {
        panel.SetActive(false);
    }
}
