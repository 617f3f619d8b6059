/// <summary>A prop that can be used on a player at the table (the config's initdata.props).</summary>
public class GameItemInfo
{
	public enum Type { Chip = 0, Stone = 1 }

	public int pid;
	public string name = string.Empty;
	public string purpose = string.Empty;
	/// <summary>0 when the price is paid in chips, 1 in stones.</summary>
	public int payway;
	public long price;
	public Type type;
	public long chipPrice;

	/// <summary>Sets type from payway, and chipPrice to the price when it is paid in chips.</summary>
	public void checkType()
	{
		type = payway == 0 ? Type.Chip : Type.Stone;
		chipPrice = type == Type.Chip ? price : 0;
	}
}
