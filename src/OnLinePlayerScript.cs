/*
 * Shows the online-player list as a grid of rows built from HallInfo.instance.onlineListSort, one
 * prefab copy per player. The rows are kept in a uid-keyed dictionary, and friends are also
 * tracked in a second list. processOnlineInit rebuilds everything, while AddOnlineItem and
 * deleteOnlineItem keep the rows in step as single players arrive and leave. A Befirend flag
 * selects between the full view and a friends-only view; OnLineFriendInit switches to friends and
 * releasing a press on this object switches back. Rows are placed by hand at multiples of
 * itemHeight, and each change raises modify so LateUpdate later asks the grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using obtarix.framework.data.binding;
using GardeVio.PelteNo;

public class OnLinePlayerScript : MonoBehaviour
{	
	public System.Collections.Generic.List<GameObject> OnlinePlayer = new List<GameObject>();
	public System.Collections.Generic.List<GameObject> OnlineFriend = new List<GameObject>();
	/// <summary>
	/// Maps each player's uid to its row object. It holds every row, friends included, so its Count
	/// is the number of rows.
	/// </summary>
	protected System.Collections.Generic.Dictionary<int,GameObject> sortOnlineItems = new Dictionary<int, GameObject>();
	public GameObject tmpObject;
	public GameObject listpanel;
	/// <summary>
	/// True while the friends-only view is shown; it decides whether new rows start hidden and
	/// whether a press restores the full view.
	/// </summary>
	bool Befirend = false;
	GameObject tmp ;
	public UIGrid grid;
	FPCardFrInfo tmpFriend;
	FPCardFrInfo tmpCardFriend;
	bool isOnlineListInited;
	/// <summary>
	/// Vertical step between rows. Because it is negative, row n sits at y = n * -28, so the fourth
	/// row (n = 3) lands at -84.
	/// </summary>
	static int itemHeight = -28;	
	int onLineListCount;
	// Use this for initialization
	void Start () {
		// Called before the build, so it runs ahead of every FPanelData.isMyFriend check made
		// while rows are created.
		FPanelData.statsMyFriend();	
		gameObject.GetComponentInChildren<UISprite>().spriteName="hallScene_onlineListActivity";
		
		// The list is built at start only if entries already exist; otherwise processOnlineInit
		// has to be called later.
		if(HallInfo.instance.onlineListSort.Count>0){
			processOnlineInit();
		}
	}
	bool modify;
	void Awake()
	{
	}
	static void getFakeValue(){
		if(UserData.username == null){
			
			for (int i = 0; i < 200; i++) {
				NChatInfo item = new NChatInfo();
				item.nickname = "name"+i;
				item.uid = i;
				item.username = "uname"+i;
				item.level = i;
				HallInfo.instance.onlineListSort.Add(i,item);
			}	
		}
	}
	// Update is called once per frame
	void Update () {	
	}
	
	void LateUpdate() {
		
			// Repositioning waits for a frame count divisible by 100, so after a change the grid
			// may wait up to 99 frames.
			if(modify && Time.frameCount % 100 == 0)
			{
				modify = false;
				listpanel.GetComponentInChildren<UIGrid>().repositionNow = true;
			}
		
	}

	public void processOnlineInit()
	{		
		isOnlineListInited = true;
		int localOnlineListCount = HallInfo.instance.onlineListSort.Count;
		
		// Old rows are destroyed and both collections cleared first, so a rebuild never leaves
		// rows from the previous list behind.
		foreach(GameObject go in sortOnlineItems.Values)
		{
			DestroyImmediate(go);
		}
		sortOnlineItems.Clear();
		OnlineFriend.Clear();
		int showlayer = 0;
		foreach (KeyValuePair<int,NChatInfo> item in HallInfo.instance.onlineListSort)
		{
			NChatInfo itemData = item.Value;
			tmp = Instantiate(tmpObject, transform.position, transform.rotation) as GameObject;
			if (itemData==null) {
				continue;
				}
				
			// Each uid may appear only once, because Dictionary.Add throws on a repeated key and
			// that would stop the rebuild midway.
			sortOnlineItems.Add(itemData.uid,tmp);
			tmp.GetComponent<FriendInfoitem>().setfriendInfo(itemData);
			tmp.transform.parent = grid.transform;
			// showlayer counts only the rows actually placed, so a skipped null entry leaves no
			// gap.
			tmp.transform.localPosition = new Vector3(0,showlayer * itemHeight,0);
			tmp.transform.localScale = new Vector3(1,1,1);
			if(FPanelData.isMyFriend(itemData.uid))
			{
			OnlineFriend.Add(tmp);}
			showlayer++;
			// This runs for every row, so only the final count matters: more than 10 rows disables
			// UWhereToStopOnChild, 10 or fewer enables it.
			if(sortOnlineItems.Count>10)
			{
				GameObject _tmp = GameObject.Find("FriendSelectPlane");
				(_tmp.GetComponent<UWhereToStopOnChild>()as UWhereToStopOnChild).enabled=false;
		    }
		    else{
			GameObject _tmp = GameObject.Find("FriendSelectPlane");
			(_tmp.GetComponent<UWhereToStopOnChild>()as UWhereToStopOnChild).enabled=true;
		}
			}
			
		
		// Set once after the loop so LateUpdate realigns the grid.
		modify = true;
		print ("onlinecount:::"+localOnlineListCount);
		if(localOnlineListCount > 0){
			GameObject cv = GameObject.Find("CoverFlow");
			if(cv!=null)
			{
				// The desk at newcoverflow.currentIndex is flagged as centred only when an index
				// is set and desks exist.
				if(newcoverflow.currentIndex > -1 && cv.GetComponent<newcoverflow>().desks != null &&
					cv.GetComponent<newcoverflow>().desks.Length>0)
	    			cv.GetComponent<newcoverflow>().desks[newcoverflow.currentIndex].GetComponent<TableShowController>().isCenter = true;
	    	}
		}
	}
	public void OnLineFriendInit()
	{		
		// Acts only when switching from the full view; a second call while friends are shown does
		// nothing.
		if(!Befirend)
		{
			gameObject.GetComponentInChildren<UISprite>().spriteName="hallScene_onlineListNonActivity";
			OnLineFriendsScript.friendsObject.GetComponentInChildren<UISprite>().spriteName="hallScene_onlineListActivity";
		foreach(GameObject go in sortOnlineItems.Values)
		{
			go.SetActive(false);
		}
		// Friend rows are restacked from the top in OnlineFriend order, so they sit without the
		// gaps left by hidden rows.
		for (int i = 0; i < OnlineFriend.Count; i++)
			{
			GameObject go = OnlineFriend[i];
			go.SetActive(true);
			go.transform.localPosition = new Vector3(0,i * itemHeight,0);	
		   }		
		
		modify = true;	
		Befirend = true;
		}
	}
	public void AddOnlineItem(NChatInfo tmp)
	{
		// A uid that is already shown is ignored, which keeps one row per player.
		if (sortOnlineItems.ContainsKey(tmp.uid)) {
			return;
			}
		GameObject item = Instantiate(tmpObject, transform.position, transform.rotation) as GameObject;
		item.GetComponent<FriendInfoitem>().setfriendInfo(tmp);
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		
		modify = true;
		bool isMyFriend = FPanelData.isMyFriend(tmp.uid);
		// In the friends view a non-friend row is created hidden; in the full view the new row is
		// placed below the last row.
		if(Befirend){//是好友列表
			if (!isMyFriend) {
				item.SetActive(false);		
			}
		}else{
			// Count is read before the Add below, so it equals the new row's index: with 5 rows,
			// the new one goes to y = -140.
			item.transform.localPosition = new Vector3(0,sortOnlineItems.Count * itemHeight,0);	
		}
		sortOnlineItems.Add(tmp.uid,item);	
		if (isMyFriend) {
			OnlineFriend.Add(item);	
		}
		
	}
	
	

	
	
	public void deleteOnlineItem(int id)
	{
		if(!sortOnlineItems.ContainsKey(id)){
			return ;
		}
		GameObject item = sortOnlineItems[id];
		// The row is dropped from OnlineFriend only when FPanelData still reports the uid as a
		// friend.
		if(FPanelData.isMyFriend(id))
		{
			OnlineFriend.Remove(item);
		}
		Destroy(item);
		sortOnlineItems.Remove(id);
		// The remaining rows are restacked from y = 0 in dictionary order, closing the gap left by
		// the removed row.
		int num = 0;
		foreach(GameObject go in sortOnlineItems.Values)
		{
			if(go == item)
				continue;
			go.transform.localPosition = new Vector3(0,num * itemHeight,0);	
			num++;
		}
		modify = true;
	}
	void OnPress(bool pressed)
	{
		// Acts on release, and only while the friends view is shown: friend rows are hidden, then
		// every row is shown and restacked, restoring the full list.
		if (!pressed) 
		{
		if (Befirend) 
		{
			gameObject.GetComponentInChildren<UISprite>().spriteName="hallScene_onlineListActivity";
			OnLineFriendsScript.friendsObject.GetComponentInChildren<UISprite>().spriteName="hallScene_onlineListNonActivity";
			for (int i = 0; i < OnlineFriend.Count; i++)
			{
				OnlineFriend[i].SetActive(false);		
			}
			
			int num = sortOnlineItems.Count;
			int i1 = 0;
			foreach(GameObject go in sortOnlineItems.Values)
			{
				go.SetActive(true);
				go.transform.localPosition = new Vector3(0,i1 * itemHeight,0);	
				i1++;
			}
			modify = true;
			
			Befirend = false;
		}
		}
	}
}
