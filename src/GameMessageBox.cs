using UnityEngine;

/// <summary>
/// The message box of the iPad and PC tables: the same board as the iPhone one (queued messages,
/// two seconds each, then it slides out and runs the ShowDone callback), shown under the table's
/// panel. GameMessageBoxBuilder.show puts it up.
/// </summary>
public class GameMessageBox : GameIPHONEMessageShowBoard
{
}
