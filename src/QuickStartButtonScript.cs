/*
 * Handles the quick-start button by checking the player's chips against each room's minBringChip.
 * If any room is affordable it quick-joins a game; otherwise it may open a discount panel loaded
 * from Resources.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class QuickStartButtonScript : MonoBehaviour {
	int roomindex;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnClick () {
		if (HallInfo.instance.roomlist==null ||HallInfo.instance.player ==null) {
			return ;
		}
		// count tallies the rooms the player cannot afford, and minbringchip tracks the lowest
		// minimum, with 0 meaning none seen yet.
		int count = 0;
		int minbringchip = 0;
		for (int i = 0; i < HallInfo.instance.roomlist.Count; i++) 
		{
			if (HallInfo.instance.player.chip < HallInfo.instance.roomlist[i].minBringChip) 
			{
				count++;
			}
			if (minbringchip == 0 || minbringchip > HallInfo.instance.roomlist[i].minBringChip) 
			{
				minbringchip = HallInfo.instance.roomlist[i].minBringChip;
			}	
		}
		
		// Example: 300 chips against minimums of 500 and 1000 gives count 2 of 2 and a lowest
		// minimum of 500, so the discount panel opens. If a 200 room is added, count is 1 of 3 and
		// quick join runs.
		if (count == HallInfo.instance.roomlist.Count)//说明都不能进
		{
				if(HallInfo.instance.player.chip < minbringchip){
					startDiscount();
				}
			
		}else { 
		    SocketHandler.QuickJoinGame();
			Global.goToGame();
		}
	}
	/// <summary>
	/// 金币不足
	/// </summary>
	public static void startDiscount()
	{	
		GameObject go = GameObject.Instantiate(Resources.Load("DiscountPanel")) as GameObject;
		if(go != null) {
		go.name = "DiscountPanel";
		go.transform.parent = LoginSceneManager.rootPanel.transform;
		go.transform.localPosition = new Vector3(0,0,-400);
		go.transform.localScale = new Vector3(1,1,1);
		}
	}
	private void startFreeChips(){
		GameObject go = GameObject.Instantiate(Resources.Load("FreeChipsPanel")) as GameObject;
		if(go != null) {
		go.transform.parent = LoginSceneManager.rootPanel.transform;
		go.transform.localPosition = new Vector3(0,0,-400);
		go.transform.localScale = Vector3.one;
		}
	}
	private void startShopping(){
		HallsRechargeDr.startRecharge();
	}
}
