/*
 * On press release, opens the user info panel for userName with 0 as the second argument; does
 * nothing while userName is null.
 */
using UnityEngine;

public class GameSitDownSpriteClick : MonoBehaviour {

    public string userName;    // 用户昵称

    /// <summary>
    /// 点击事件
    /// </summary>
    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            return;
        }
        if (userName!=null)
        {
            UserInfoPanel.newUserInfo(userName,0);
        }
}
}
