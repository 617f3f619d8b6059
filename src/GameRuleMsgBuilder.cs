/// <summary>
/// The table rules' result codes that the client turns into messages.
/// </summary>
public static class GameRuleMsgBuilder
{
	/// <summary>The server's nresult for a request to share (follow) the banker.</summary>
	public enum FollowedBankerMessageEnum
	{
		SUCCESS = 0,
		FULL = 4
	}
}
