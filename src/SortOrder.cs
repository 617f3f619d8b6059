/// <summary>
/// Pairs a name with an ascending or descending sort direction.
/// </summary>
public struct SortOrder
{
    public string name;

    public Direction direction;

    public enum Direction
    {
        ASC,
        DESC
    }
}
