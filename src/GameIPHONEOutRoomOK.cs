/*
 * On click, disconnects the socket, clears player, room and table selection, then returns to the
 * hall.
 */
using UnityEngine;

public class GameIPHONEOutRoomOK : MonoBehaviour {

    void OnClick()
    {
        ByteSocketHanler.onlyone.GetComponent<SocketHandler>().disconnect();
        SocketHandler.onlyone = null;
        GamePlayerData.GetInstance().reset();
        RoomData.selectRoom(-1);
        TableInfoItem.currentIndex = -1;
        Global.goToHall();
    }
}
