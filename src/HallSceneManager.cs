using UnityEngine;

/// <summary>
/// The hall scene's manager, on the object "HallSceneManager" (Global.isInHall looks for it). It
/// sets the hall going for the scripts that outlive the scenes: the function panels open under
/// this scene's "Panel", the game socket (given up when a table is left) is taken again for the
/// quick start and the tables, the chat handler finds this hall's online list, the block text
/// of the way back from a table goes, and the free VIP trial is offered to a player who may have it.
/// </summary>
public class HallSceneManager : MonoBehaviour
{
	void Awake()
	{
		LoginSceneManager.rootPanel = GameObject.Find("Panel");
	}

	void Start()
	{
		GameObject sockets = ByteSocketHanler.onlyone;
		if (sockets != null)
		{
			sockets.GetComponent<SocketHandler>().reAwake();
			sockets.GetComponent<ChatDataHandler>().findHallObject();
		}
		SVHUDManager.dismiss();
		HallGetVipControl.checkGetVip();
	}
}
