/*
 * Fills a grid with one FPanelFriendItemValue row per platform friend, in original order or sorted
 * by gold or level, highest first, as _friendSortType selects. setFriendsList parses the
 * "platformfriends" JSON from UserData.configs into FPanelData.MyFriends and clones it into
 * MySortedFriends, which refreshList sorts in place. OnActivate rebuilds the rows while the
 * checkbox is checked. refreshNative removes one friend from both lists and destroys that friend's
 * row. prefabsList tracks the rows so the next rebuild can destroy them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class FPanelFriendRefresh: UnityEngine.MonoBehaviour
{
		public enum FriendSort
		{
				None,
				Level,
				Golds
		}

		public UnityEngine.GameObject FPanelFriendPrefab;
		public UnityEngine.GameObject FriendInfo;
		public UIGrid FPanelListViewGrid;
		private int count;
		public FriendSort _friendSortType = FriendSort.None;
		

	
		private ArrayList prefabsList = new ArrayList();
		private ArrayList tempList = new ArrayList(); 
		public void Awake()
		{
		}
	
		private void OnActivate()
		{
				// For the unsorted tab, rows that already exist are kept. Sorted tabs rebuild on
				// every activation. cleanData runs before the checkbox test, so unchecking clears
				// the rows.
				if (_friendSortType == FriendSort.None && prefabsList.Count > 0)
						return;
				cleanData();
				UnityEngine.Debug.Log("FPanelRefresh.OnActivate" + _friendSortType);
				if (!GetComponent<UICheckbox>().isChecked)
						return;
				if (FPanelData.MyFriends == null)
						analyseJson();
				
				refreshList();
		}
	
		public void refreshList()
		{
				//sort friends List
				UnityEngine.Debug.Log("----------------refreshList---------" + _friendSortType);
				// Sort reorders the shared FPanelData.MySortedFriends in place, and tempList
				// refers to that same list rather than a copy.
				if (_friendSortType == FriendSort.Golds) {
						FPanelData.MySortedFriends.Sort(new goldsSort());
						tempList = FPanelData.MySortedFriends;
				} else if (_friendSortType == FriendSort.Level) {
						FPanelData.MySortedFriends.Sort(new levelSort());
						tempList = FPanelData.MySortedFriends;
				} else if (_friendSortType == FriendSort.None) {
						tempList = FPanelData.MyFriends;
				}
				// tempList is null when the chosen friend list was never built, and then no rows
				// are made.
				if (tempList == null)
						return;
				int len = tempList.Count;
				for(int i = 0; i < len; i ++) {
						// create gameObject
						UnityEngine.GameObject tmp = Instantiate(FPanelFriendPrefab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
						prefabsList.Add(tmp);
						FPCardFrInfo tempFInfo = (FPCardFrInfo)tempList[i];
						FPanelFriendItemValue fpValue = tmp.GetComponent<FPanelFriendItemValue>();
						if (fpValue != null) {
								fpValue.FriendInfo = FriendInfo;
								// friendType must be set before cardFriends because that setter
								// branches on it.
								fpValue.friendType = FPanelFriendItemValue.FriendType.MyFriend;
								fpValue.cardFriends = tempFInfo;
						} else {
								UnityEngine.Debug.LogWarning("FPvalue is null ");
						}
						UICheckbox gl = tmp.GetComponent<UICheckbox>();

		
						UnityEngine.Object.Destroy(tmp.GetComponent<UIPanel>());
						// Using the grid as radioButtonRoot makes the rows behave as one radio
						// group.
						gl.radioButtonRoot = FPanelListViewGrid.transform;
						gl.transform.parent = FPanelListViewGrid.transform;
						gl.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		
						// Rows are spaced 88 units downward at z = -1, so row 2 sits at y = -176.
						tmp.transform.localPosition = new UnityEngine.Vector3(0, -88 * i, -1);
				}
		}
	
		private void analyseJson()
		{

		}

		public void refreshNative(FPCardFrInfo delOne)
		{
				if (prefabsList == null)
						return;

				// Removal matches by reference. The sorted list is a shallow clone, so it holds
				// the same objects.
				FPanelData.MyFriends.Remove(delOne);
				if (FPanelData.MySortedFriends != null)
						FPanelData.MySortedFriends.Remove(delOne);

				foreach (UnityEngine.GameObject tgo in prefabsList) {
						FPanelFriendItemValue tempInfo = tgo.GetComponent<FPanelFriendItemValue>();
						// The loop stops right after removing the row because changing an
						// ArrayList while enumerating it invalidates the enumerator.
						if (delOne.Equals(tempInfo.cardFriends)) {
								prefabsList.Remove(tgo);
								UnityEngine.Object.DestroyImmediate(tgo);
								break;
						}
				}

				// The grid closes the gap and the draggable panel scrolls back to its start.
				FPanelListViewGrid.repositionNow = true;
				FPanelListViewGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		}

		public static void setFriendsList()
		{
				if (FPanelData.MyFriends != null) {
						FPanelData.MyFriends.Clear();
				} else {
						FPanelData.MyFriends = new ArrayList();
				}
				if (FPanelData.MySortedFriends != null) {
						FPanelData.MySortedFriends.Clear();
				}
		
				// The value must decode to a JSON array of objects, and each object is filled into
				// an FPCardFrInfo.
				string friends = UserData.configs["platformfriends"].ToString();
				UnityEngine.Debug.Log(friends);
				ArrayList tempList = (ArrayList)MiniJSON.jsonDecode(friends);
				int len = tempList.Count;
				for (int i = 0; i < len; i++) {
						FPCardFrInfo tempF = new FPCardFrInfo();
						tempF.fromObject((Hashtable)tempList[i]);
						FPanelData.MyFriends.Add(tempF);
			
				}
				// ArrayList.Clone is shallow, so both lists share the same FPCardFrInfo instances.
				FPanelData.MySortedFriends = (ArrayList)FPanelData.MyFriends.Clone();
		}

		private void cleanData()
		{
				foreach (UnityEngine.GameObject tmp1 in prefabsList) {
						UnityEngine.Object.Destroy(tmp1);
				}
				prefabsList.Clear();
				if (tempList != null)
						tempList = null;

				UnityEngine.Debug.Log("FPanelRefresh.OnActivate. clean data=  " + _friendSortType);
		}

		private void OnClick()
		{
		}

		public int Count {
				set { count = value; }
				get { return count; }
		}

		class goldsSort: IComparer
		{
				public int Compare(object x, object y)
				{
						// Gold values are compared as long integers and the result is negated,
						// giving descending order. For example, 500 against 200 gives -1, so 500
						// comes first.
						return -Convert.ToInt64(((FPCardFrInfo)x).golds).CompareTo(Convert.ToInt64(((FPCardFrInfo)y).golds));
				}
		}

		class levelSort: IComparer
		{
				public int Compare(object x, object y)
				{
						// The level difference is negated, giving descending order. For example,
						// levels 3 and 7 give 4, so 7 comes first.
						return -(Convert.ToInt32(((FPCardFrInfo)x).level) - Convert.ToInt32(((FPCardFrInfo)y).level));
				}
		}
}
