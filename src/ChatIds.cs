/// <summary>The chat server's pack types (NDataPack.type), shared with the server.</summary>
public static class ChatIds
{
	public const int UPID_CLIENT_LOGIN = 1;
	public const int UPID_IDL = 2;
	public const int UPID_CHAT = 3;
	public const int UPID_CHANGE_INFO = 4;
	public const int UPID_ONLINE_LIST = 5;
	public const int UPID_CHANGE_ROOM_INFO = 6;
	public const int UPID_CHAT_NOTIFY = 7;
	public const int UPID_CLEAN_CHAT = 8;
}
