/*
 * Builds the hall's room table: seven header buttons with localized titles and one row per room in
 * HallInfo.instance.roomlist. A header click sorts the shared room list by that column's property,
 * rebinds every row to the room at its position and refreshes the lock icons. Locks depend on
 * canEnter, which tests the player's chips against a room's bring-in limits. They are also
 * refreshed whenever the bound player's golds change, for as long as this object lives.
 */
using UnityEngine;
using System.Collections.Generic;	
using GardeVio.PelteNo;
using obtarix.framework.data.binding;

public class TabelInfoScript : MonoBehaviour {
	public GameObject TableInfoButton;
	public GameObject TableInfo;
	public GameObject panel;
	/// <summary>
	/// Header titles, filled in Awake so they exist before Start builds the buttons.
	/// </summary>
	string[] buttonName = new string[7];
	public static GameObject InfoButton =null;
	public GameObject ListViewPanel;
	public static  GameObject[] tmps = new GameObject[7];
	/// <summary>
	/// Counts sortable header clicks across all columns; its parity picks the sort direction.
	/// </summary>
	int counter = 0 ;
	SortTemplate<RoomInfo> sorttest;
	public System.Collections.Generic.List<RoomInfo> currentRooms = new System.Collections.Generic.List<RoomInfo>();
	List<GameObject > tmproomlist = new List<GameObject>();
	public List <GameObject > roomlocks = new List<GameObject >();
	bool isShowlock =true ;
	// Use this for initialization
	void Awake () {
		 // Clears the static TableInfoItem.items before this table's rows are created.
		 TableInfoItem.items.Clear();
		 buttonName.SetValue("ID", 0);
		buttonName.SetValue(LangPack.getLang("room_name"), 1);
		buttonName.SetValue(LangPack.getLang("betleast"), 2);
		buttonName.SetValue(LangPack.getLang("basechip"), 3);
		buttonName.SetValue(LangPack.getLang("minboss"), 4);
		buttonName.SetValue(LangPack.getLang("online"), 5);
		buttonName.SetValue(LangPack.getLang("state"), 6);
	}
	void Start () {
		// This assigns a reference, not a copy, so sorting currentRooms reorders
		// HallInfo.instance.roomlist too. That keeps canEnter(i) and row i pointing at the same
		// room.
		currentRooms = HallInfo.instance.roomlist;
		for (int i = 0; i < 7; i++) 
		{
			tmps[i] = Instantiate(TableInfoButton, transform.localPosition, Quaternion.identity) as GameObject;
			BGTools.FindChild (tmps[i], "UISysFontLabel").GetComponent<UILabel>().text = buttonName[i];
			// TableInfoButtonsScript passes this index back to TableInfoButtonClicked, so it must
			// match the switch cases there.
			tmps[i].GetComponent<TableInfoButtonsScript>().index = i;
			tmps[i].transform.parent = panel.transform;
			tmps[i].transform.localScale = new Vector3(1f,1f,1f);	
		}
		// Header x positions are laid out by hand for each platform.
		if(Base.IOS_IPHONE){
		for (int i = 0; i < 7; i++) 
		{
			tmps[i].GetComponentInChildren<UILabel>().cachedTransform.localScale = new Vector3(24,24,1);
		}
		tmps[0].transform.localPosition = new Vector3(-390, 72, -1);
		tmps[1].transform.localPosition = new Vector3(-295, 72, -1);
		tmps[2].transform.localPosition = new Vector3(-200, 72, -1);
		tmps[3].transform.localPosition = new Vector3(-100, 72, -1);
		tmps[4].transform.localPosition = new Vector3(-6, 72, -1);
		tmps[5].transform.localPosition = new Vector3( 90, 72, -1);
		tmps[6].transform.localPosition = new Vector3( 160, 72, -1);
		}else if(Base.IOS_IPAD ||Base.PC)
		{
		tmps[0].transform.localPosition = new Vector3(-200,-38,0);
		tmps[1].transform.localPosition = new Vector3(-120,-38,0);
		tmps[2].transform.localPosition = new Vector3(-39,-38,0);
		tmps[3].transform.localPosition = new Vector3( 20,-38,0);
		tmps[4].transform.localPosition = new Vector3( 94,-38,0);
		tmps[5].transform.localPosition = new Vector3( 170,-38,0);
		tmps[6].transform.localPosition = new Vector3( 230,-38,0);
		}
		
		int listNum = 0;
		if(HallInfo.instance.roomlist != null)
		{
			listNum = currentRooms.Count;
			for (int i = 0; i < listNum; i++)
			{
				RoomInfo item = currentRooms[i];
				InfoButton = Instantiate(TableInfo, new Vector3(0,0,0), Quaternion.identity) as GameObject;
				InfoButton.name = "TableInfoItem" + i;
				InfoButton.GetComponent<TableInfoItem>().setRoomInfo(item);
				InfoButton.GetComponent<TableInfoItem>().index = i;
				Destroy(InfoButton.GetComponent<UIPanel>());
				InfoButton.transform.parent = ListViewPanel.transform;
				InfoButton.transform.localScale = new Vector3(1,1,1);
				InfoButton.transform.localPosition = new Vector3(0,-90,-1);
				
				// A row shows its Roomlock child when the player cannot enter that room, and such
				// rows are also collected in roomlocks.
				BGTools.FindChild(InfoButton,"Roomlock").active = !canEnter(i);
				if (BGTools.FindChild(InfoButton,"Roomlock").active)
				{
					roomlocks.Add(InfoButton);
				}	
				tmproomlist.Add(InfoButton);
				ListViewPanel.GetComponent<UIGrid>().repositionNow = true;
			}	
		}
		
		// A one-way binding sends the player's golds into setGolds, so any chip change refreshes
		// the locks; OnDestroy removes the binding.
		Binding.bind(HallInfo.instance.player,this,
			DataUtil.Hash(
				"golds","setGolds"
			),
			BindingMode.ONE_WAY);
	}
	void OnDestroy()
	{
		Binding.unbind(HallInfo.instance.player,this);
	}
	
	public long setGolds
	{
		// The value is ignored; any write simply reruns OnActivate.
		set
		{
			OnActivate();
		}
	}
	void OnActivate(){
		// A lock is shown only when the LockedCheckbox is ticked and canEnter fails for that row's
		// room.
		isShowlock = UnityEngine.GameObject.Find("LockedCheckbox").GetComponent<UICheckbox>().isChecked;
		int  len = 0;
		if(HallInfo.instance.roomlist != null)
		{
			// Iterates over TableInfoItem.items, using index i for both the item and the room
			// list.
			len = TableInfoItem.items.Count;
			for (int i = 0; i < len; i++)
			{
				RoomInfo item = HallInfo.instance.roomlist[i];

				TableInfoItem.items [i].ilock.gameObject.active = isShowlock && !canEnter(i);
			}
		}
	}
	void changeData()
	{
		
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void TableInfoButtonClicked(int index)
	{
		RoomInfo tmp = new RoomInfo();
		string sortKey = null;
		switch(index)
		{
		case 0:
			sortKey = "rid";
			break;
		case 1:
			sortKey = "tableName";
			break;
		case 2:
			sortKey = "betLeast";
			break;
		case 3:
			sortKey = "baseChip";
			break;
		case 4:
			sortKey = "minbosscoin";
			break;
		case 5:
			sortKey = "onlineNum";
			break;
		}
		// Index 6, the state column, has no key, so it skips sorting but still rebinds the rows
		// and refreshes the locks.
		if(sortKey != null)
		{
			counter++;
			// Example: the first sortable click sorts ascending and the second sorts descending,
			// whichever column each was on.
			SortOrder.Direction direction = counter % 2 == 1 ? SortOrder.Direction.ASC : SortOrder.Direction.DESC;
			sorttest = new SortTemplate<RoomInfo>(tmp.GetType(), sortKey, direction);
			currentRooms.Sort(sorttest);
		}
		for (int i = 0; i < tmproomlist.Count; i++)
		{
			// Rows keep their objects; only their data changes to match the new order.
			tmproomlist[i].GetComponent<TableInfoItem>().setRoomInfo(currentRooms[i]);
		}
		OnActivate();
	}
	
	public static bool canEnter(int index)
	{
		// A maxBringChip of 0 means no upper limit. Example: with 500 chips and a minimum of 100,
		// a maximum of 0 allows entry but a maximum of 400 does not.
		if (HallInfo.instance.roomlist[index].maxBringChip == 0 &&  HallInfo.instance.player.chip >= HallInfo.instance.roomlist[index].minBringChip ) {
			return true; 
		}
		if (HallInfo.instance.player.chip >= HallInfo.instance.roomlist[index].minBringChip && HallInfo.instance.player.chip <= HallInfo.instance.roomlist[index].maxBringChip) {
			return true; 
			}
			return false;
	}
}
