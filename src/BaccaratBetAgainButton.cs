/*
 * Forwards each click to the socket handler's sendLastBet call with the argument 1.
 */
using UnityEngine;

public class BaccaratBetAgainButton : MonoBehaviour {
  public void OnClick() {
    ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendLastBet(1);
  }
}
