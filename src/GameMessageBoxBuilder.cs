using UnityEngine;

/// <summary>
/// Shows a message in the GameMessageBox (prefab "GameMessageBox") under the given panel. While a
/// box is up, further messages join its queue.
/// </summary>
public static class GameMessageBoxBuilder
{
	static GameObject box;

	public static void show(GameObject parent, string message)
	{
		show(parent, message, null);
	}

	/// <summary>
	/// onDone runs once, when the box has shown its last message and slid out; a later callback
	/// replaces one still waiting.
	/// </summary>
	public static void show(GameObject parent, string message, GameMessageBox.ShowDone onDone)
	{
		GameIPHONEMessageShowBoard.messageArray.Add(message);
		if (box == null || box.GetComponent<GameMessageBox>().isMovingOut)
		{
			box = (GameObject)GameObject.Instantiate(Resources.Load("GameMessageBox", typeof(GameObject)));
			box.transform.parent = parent.transform;
			box.transform.localScale = new Vector3(1, 1, 1);
		}
		GameMessageBox board = box.GetComponent<GameMessageBox>();
		if (onDone != null)
		{
			board.initDelegate(onDone);
		}
		board.getMessageShow();
	}
}
