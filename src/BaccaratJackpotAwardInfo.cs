/// <summary>A jackpot win at the table (the light award message): who won and how many golds.</summary>
public class BaccaratJackpotAwardInfo
{
	public string Username { get; set; }
	public string AwardGolds { get; set; }
}
