/*
 * Quits from either a game or the hall. Inside a game it drops the game connection, resets player
 * and room state and returns to the hall. From the hall it closes both socket components, destroys
 * their shared object, clears the cached hall and room lists and returns to login.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class QuitButtonScript : MonoBehaviour {	
	// Use this for initialization
	void Start () {			
	}
	// Update is called once per frame
	void Update () {		
	}		
	void OnClick () {
		Quit();
	}
	
	public static void Quit(){
		
		if(Global.isInGame())
		{		
		
			SVHUDManager.showBlockText(LangPack.getLang("svHUDTextExitingRoom"));					
			ByteSocketHanler.onlyone.GetComponent<SocketHandler>().disconnect();
			SocketHandler.onlyone = null;		
			GamePlayerData.GetInstance().reset();				
			RoomData.selectRoom(-1);		
			TableInfoItem.currentIndex = -1;
			Global.goToHall();
		}
		else
		{
			
			// Both disconnect calls run before Destroy, while the components can still be reached
			// through ByteSocketHanler.onlyone; the static references are nulled afterwards.
			ByteSocketHanler.onlyone.GetComponent<ByteSocketHanler>().disconnectServer();
			ByteSocketHanler.onlyone.GetComponent<SocketHandler>().disconnect();
			Destroy (ByteSocketHanler.onlyone);					
			ByteSocketHanler.onlyone = null;			
			SocketHandler.onlyone = null;
			HallInfo.instance.onlineListSort.Clear();
			HallInfo.instance.roomlist.Clear();
			RoomData.roomServices.Clear();
			RoomData.chatServices.Clear();
			if(FPanelData.ChipsAndStoneItems != null)
				FPanelData.ChipsAndStoneItems.Clear();	
			RoomData.selectRoom(-1);
			TableInfoItem.currentIndex = -1;
			Global.goToLogin();
		}
		
	}
}
