/// <summary>Receives the device's reply to an ExternalInterface command.</summary>
public delegate void ExternalInterfaceCallback(string data);

/// <summary>The Facebook friend commands of the free-chips invite panel.</summary>
public static class ExternalInterfaceEnum
{
	/// <summary>The friends who do not play yet.</summary>
	public const int CFunc_Back = ExternalInterface.CMDID_UNITY_AND_IOS_GET_FACEBOOK_NON_FRIEND_LIST;
	/// <summary>Invite every friend.</summary>
	public const int CFunc_InviteFriendsWithoutWindow = ExternalInterface.CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL;
	/// <summary>Invite the friends whose ids are sent.</summary>
	public const int CFunc_InviteFriendsWithoutWindow1 = ExternalInterface.CMDID_UNITY_AND_IOS_FACEBOOK_INVITE;
}
