/*
 * Leaves the current game for the hall: it disconnects the socket, clears player and room state,
 * and then navigates.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class GameBackButton : MonoBehaviour
{
    /// <summary>
    /// Clicks outside a game do nothing. The socket is disconnected before its static reference is
    /// cleared, and the room and table index are set to -1 so the hall opens with nothing selected.
    /// </summary>
    void OnClick()
    {
        if (Global.isInGame())
        {
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().disconnect();
            SocketHandler.onlyone = null;
            GamePlayerData.GetInstance().reset();
            BaccaratPlayerData.GetInstance().reset();

            RoomData.selectRoom(-1);
            TableInfoItem.currentIndex = -1;
            Global.goToHall();
        }
    }
}
