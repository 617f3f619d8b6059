/*
 * On release, disconnects the shared socket handler's connection.
 */
using UnityEngine;

public class GameExitButton : MonoBehaviour 
{
    void OnPress(bool pressed)
    {
        if (pressed)
            return;

        ByteSocketHanler.onlyone.GetComponent<SocketHandler>().disconnect();
    }
}
