/*
 * Stand-up control: click rechecks seating and sends a stand-up request only when the local player
 * holds a seat. checkUserIsSitDown is also called by the iPhone back button and, on iPhone, runs
 * the pop-list close button in both outcomes.
 */
using UnityEngine;

public class GameStandUpButton : MonoBehaviour {

    /// <summary>
    /// Socket操作处理器
    /// </summary>
	private SocketHandler socketHandler;
    /// <summary>
    /// 点击门限
    /// </summary>
	private bool canPressed = false;
	private void Awake() {
		socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
	}

    /// <summary>
    /// 点击回调
    /// </summary>
	private void OnClick() {
		checkUserIsSitDown();
		if (!canPressed) {
			return;
		}
        socketHandler.sendStandUp();
    }

    /// <summary>
    /// 判断用户是否可以起立
    /// </summary>
    public void checkUserIsSitDown()
    {
        // A null selfPlayer or a pos of -1 both count as not seated.
        if (GamePlayerData.GetInstance().selfPlayer != null && GamePlayerData.GetInstance().selfPlayer.pos != -1)
        {
            canPressed = true;
            if (Base.IOS_IPHONE)
            {
                GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
            }
            return;
        }
        canPressed = false;
        if (Base.IOS_IPHONE)
        {
            GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
        }
    }
}
