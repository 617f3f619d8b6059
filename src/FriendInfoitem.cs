using UnityEngine;

/// <summary>
/// One player's row in the hall's online list; a tap opens the player's card.
/// </summary>
public class FriendInfoitem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;

	NChatInfo info;

	public void setfriendInfo(NChatInfo info)
	{
		this.info = info;
		nameLabel.text = info.nickname;
		levelLabel.text = "Lv." + info.level;
	}

	void OnClick()
	{
		if (Base.IOS_IPHONE)
		{
			CommonIPHONEPlayerInfoPanel.newUserInfo(info.username, 0);
		}
		else if (Base.IOS_IPAD || Base.PC)
		{
			UserInfoPanel.newUserInfo(info.username, 0);
		}
	}
}
