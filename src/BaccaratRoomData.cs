/// <summary>
/// Holds a room's two string identifiers and a game ID that defaults to -1.
/// </summary>
public class BaccaratRoomData
{
	public string roomid = string.Empty;
	public string rid = string.Empty;
	public int gameID = -1;	
}
