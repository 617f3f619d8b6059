/// <summary>The Baccarat table's cell of a standing player; the same cell as Pai Gow's.</summary>
public class BaccaratNoSeatPlayerInfo : GameNoneSeatPlayerInfo
{
}
