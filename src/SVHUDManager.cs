/// <summary>The device's blocking progress HUD, driven through the native commands 15 and 16.</summary>
public static class SVHUDManager
{
	public static void showBlockText(string text)
	{
		ExternalInterface.CallExtern(ExternalInterface.CMDID_UNITY_AND_IOS_SV_HUD_SHOW, text);
	}

	public static void dismiss()
	{
		ExternalInterface.CallExtern(ExternalInterface.CMDID_UNITY_AND_IOS_SV_HUD_DISMISS);
	}
}
