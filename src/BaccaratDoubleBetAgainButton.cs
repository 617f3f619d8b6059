/*
 * Clicking calls sendLastBet with 2 on the SocketHandler attached to ByteSocketHanler.onlyone.
 */
using UnityEngine;
using LitJson;

public class BaccaratDoubleBetAgainButton : MonoBehaviour
{
    public BaccaratDoubleBetAgainButton()
    {
    }
    public void OnClick()
    {
        ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendLastBet(2);
    }
}
