/*
 * Keeps one row per online player under a grid, keyed by uid, and switches the view between all
 * online players and only those who are friends. Start builds the rows from HallInfo's
 * onlineListSort when it has entries. processOnlineInit rebuilds the rows from scratch, while
 * AddOnlineItem and deleteOnlineItem change them one at a time. sortOnlineItems holds every row
 * and OnlineFriend holds the rows for which FPanelData.isMyFriend is true. Befirend records which
 * view is showing. OnLineFriendInit moves to the friend view and OnClick moves back, and each
 * swaps the active and inactive sprite names on this object and on
 * OnLineFriendsScript.friendsObject.
 */
using System.Collections.Generic;

public class FPOnLinePlayer : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Vertical step between rows in local units. Row i sits at y = i * -28, so the third row (i =
	/// 2) is at -56.
	/// </summary>
	static int itemHeight = -28;
	public UnityEngine.GameObject tmpObject;
	public UnityEngine.GameObject listpanel;
	private UIGrid grid;
	public List<UnityEngine.GameObject> OnlinePlayer = new List<UnityEngine.GameObject>();
	public List<UnityEngine.GameObject> OnlineFriend = new List<UnityEngine.GameObject>();
	protected Dictionary<int, UnityEngine.GameObject> sortOnlineItems = new Dictionary<int, UnityEngine.GameObject>();
	/// <summary>
	/// True while only friend rows are shown. It decides where new rows are placed and which
	/// collection deleteOnlineItem lays out again.
	/// </summary>
	private bool Befirend;
	private UnityEngine.GameObject tmp = null;
	private bool isOnlineListInited = false;
	private int onLineListCount = 0;

	void Start()
	{
		grid = listpanel.GetComponentInChildren<UIGrid>();
		FPanelData.statsMyFriend();
		this.gameObject.GetComponentInChildren<UISprite>().spriteName = "hallScene_onlineListActivity";
		
		// With an empty online list, no rows are built here.
		if(GardeVio.PelteNo.HallInfo.instance.onlineListSort.Count > 0){
			processOnlineInit();
		}
	}

	public void processOnlineInit()
	{
		isOnlineListInited = true;
		
		int len = GardeVio.PelteNo.HallInfo.instance.onlineListSort.Count;

		// Every existing row is destroyed at once so the rebuild starts from an empty grid.
		// OnlineFriend is cleared as well because it holds references to the same objects.
		foreach (UnityEngine.GameObject tp in sortOnlineItems.Values) {
				UnityEngine.Object.DestroyImmediate(tp);
		}
		sortOnlineItems.Clear();

		OnlineFriend.Clear();
		foreach (var item in GardeVio.PelteNo.HallInfo.instance.onlineListSort)
		{
				AddOnlineItem(item.Value);
		}
		UnityEngine.MonoBehaviour.print ("onlinecount:::" + len);
		// After a non-empty rebuild, the desk at newcoverflow.currentIndex is marked as centred.
		// The guard skips this when CoverFlow is missing, the index is negative or desks is empty.
		if(len > 0){
			UnityEngine.GameObject centerTable = UnityEngine.GameObject.Find("CoverFlow");
			if(centerTable != null && newcoverflow.currentIndex > -1 && centerTable.GetComponent<newcoverflow>().desks != null && centerTable.GetComponent<newcoverflow>().desks.Length > 0)
				centerTable.GetComponent<newcoverflow>().desks[newcoverflow.currentIndex].GetComponent<TableShowController>().isCenter = true;
		}
	}

	public void OnLineFriendInit()
	{
		if (Befirend == false) {
				this.gameObject.GetComponentInChildren<UISprite>().spriteName = "hallScene_onlineListNonActivity";
				OnLineFriendsScript.friendsObject.GetComponentInChildren<UISprite>().spriteName = "hallScene_onlineListActivity";
				foreach (UnityEngine.GameObject tp in sortOnlineItems.Values) {
						tp.SetActive(false);
				}

				for (int i = 0; i < OnlineFriend.Count; i++) {
                        UnityEngine.GameObject pri = OnlineFriend[i];
                        pri.SetActive(true);
                        pri.transform.localPosition = new UnityEngine.Vector3(0, i * itemHeight, 0);
				}

			Befirend = true;
		}
	}

	public void AddOnlineItem(NChatInfo tmp)
	{
		// A duplicate uid is ignored, so a player already listed keeps the row it has.
		if(sortOnlineItems.ContainsKey(tmp.uid))
			return;
		UnityEngine.GameObject go = Instantiate(tmpObject, this.transform.position, this.transform.rotation) as UnityEngine.GameObject;
		Destroy(go.GetComponent<UIPanel>());
		go.GetComponent<FriendInfoitem>().setfriendInfo(tmp);
		go.transform.parent = grid.gameObject.transform;
		go.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		bool isMyFriend = FPanelData.isMyFriend(tmp.uid);
		// The position is computed before the row joins either collection, so the current count
		// equals its new index. In the friend view the row goes after the friends (with 3 friends,
		// y = 3 * -28 = -84) and is hidden if it is not a friend's.
		if (Befirend) {
			go.transform.localPosition = new UnityEngine.Vector3(0, OnlineFriend.Count * itemHeight, 0);
			if(!isMyFriend)
				go.SetActive(false);
		}else
			go.transform.localPosition = new UnityEngine.Vector3(0, sortOnlineItems.Count * itemHeight, 0);

		sortOnlineItems.Add(tmp.uid, go);
		if(FPanelData.isMyFriend(tmp.uid))
			OnlineFriend.Add(go);
	}

	public void deleteOnlineItem(int id)
	{
		if(!sortOnlineItems.ContainsKey(id)){
			return;
		}
		UnityEngine.GameObject go = sortOnlineItems[id];
		// A friend's row is also dropped from OnlineFriend so that list holds no destroyed object.
		if(FPanelData.isMyFriend(id)){
			
			OnlineFriend.Remove(go);
		}
		UnityEngine.Object.DestroyImmediate(go);
		sortOnlineItems.Remove(id);
		// The remaining rows of the visible collection are stacked again from y = 0. For example,
		// deleting the second of three rows moves the third from -56 to -28.
		int index = 0;
		foreach (UnityEngine.GameObject item in (Befirend ? (IEnumerable<UnityEngine.GameObject>)OnlineFriend : sortOnlineItems.Values)) {
			item.transform.localPosition = new UnityEngine.Vector3(0, index * itemHeight, 0);
			index++;
		}
	}

	void OnClick()
	{
		// This only acts in the friend view. It hides the friend rows, then shows and stacks every
		// row in dictionary order.
		if (Befirend){
			this.gameObject.GetComponentInChildren<UISprite>().spriteName = "hallScene_onlineListActivity";
			OnLineFriendsScript.friendsObject.GetComponentInChildren<UISprite>().spriteName = "hallScene_onlineListNonActivity";
			for (int i = 0; i < OnlineFriend.Count; i++) {
				UnityEngine.GameObject pri = OnlineFriend[i];
				pri.SetActive(false);
				}
			int index = 0;
			foreach (var item in sortOnlineItems.Values)
			{
					item.SetActive(true);
					item.transform.localPosition = new UnityEngine.Vector3(0, index * itemHeight, 0);
					index++;
			}
			Befirend = false;
		}
	}
}
