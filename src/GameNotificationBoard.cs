/// <summary>
/// The system notice board (chat notices, the table's area notice): the message board of
/// GameIPHONEMessageShowBoard, whose showBoard(string) it is called by.
/// </summary>
public class GameNotificationBoard : GameIPHONEMessageShowBoard
{
}
