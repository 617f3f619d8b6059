using UnityEngine;

/// <summary>
/// The "friends" tab beside the hall's online list ("OnlinePlayerButton"): a tap shows only the
/// friends who are online. The list's scripts set this tab's sprite through friendsObject.
/// </summary>
public class OnLineFriendsScript : MonoBehaviour
{
	public static GameObject friendsObject;

	void Awake()
	{
		friendsObject = gameObject;
	}

	void OnClick()
	{
		GameObject online = GameObject.Find("OnlinePlayerButton");
		if (online != null)
		{
			online.SendMessage("OnLineFriendInit");
		}
	}
}
