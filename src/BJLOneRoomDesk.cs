/*
 * Shows up to five occupant avatars and a lock icon for one hall table, chosen by tableindex, and
 * refreshes them on a timer. Start caches the five head slots and the lock child under Headers,
 * then calls setDeskHead(true). setDeskHead collects the online users whose id string equals the
 * room id, shuffles them when there are more than five, fills the slots and schedules
 * delayChangeItemHead, which calls setDeskHead again while the heads are still shown. The
 * headRefreshPending flag allows only one scheduled refresh at a time.
 */
using UnityEngine;
using GardeVio.PelteNo;
public class BJLOneRoomDesk : MonoBehaviour
{
    
	private  GameObject LockImage;


	public GameObject enterButton;
	
	public GameObject Headers;
	
	private GameObject enterButtonBack;
	
	public int tableindex;

	private RoomInfo currentroom = new RoomInfo();

	private GameObject[] headImage = new GameObject[5];
	
	private System.Collections.Generic.List<NChatInfo> inroomUsers = new System.Collections.Generic.List<NChatInfo>();

	private bool headsShown;

	private bool headRefreshPending;

    void Start ()
	{
		enterButton.GetComponent<UIButtonHelper>().clickListener += onEnterClick;
		LockImage = BGTools.FindChild(Headers,"TableLock");
		headImage[0] = BGTools.FindChild(Headers,"TopleftSmallHead");
		headImage[1] = BGTools.FindChild(Headers,"ToprightSmallHead");
		headImage[2] = BGTools.FindChild(Headers,"LeftSmallHead");
		headImage[3] = BGTools.FindChild(Headers,"RightSmallHead");
		headImage[4] = BGTools.FindChild(Headers,"DownSmallHead");
		setDeskHead(true);
		
	}
	public void setDeskHead(bool value){
		Headers.SetActive(value);
		headsShown = value;
		inroomUsers.Clear();
		if(!value)return;
		// tableindex must be a valid index into HallInfo.instance.roomlist.
		currentroom = HallInfo.instance.roomlist[tableindex];
		
		foreach(System.Collections.Generic.KeyValuePair<int,NChatInfo> kvp in HallInfo.instance.onlineListSort){
			if(kvp.Value.id.ToString().Equals(currentroom.id))inroomUsers.Add(kvp.Value);
		}
		// Each of the count passes removes a random entry and appends it to the end, so the first
		// five slots show a random pick of the occupants.
		if(inroomUsers.Count>5){
			int count = inroomUsers.Count;
			for(int i=0;i<count;i++){
				int r = NumberUtil.randomInt(0,count-1);
				NChatInfo tmmp = inroomUsers[r];
				inroomUsers.RemoveAt(r);
				inroomUsers.Add(tmmp);
			}
		}
		for(int i=0; i<5; i++){
			if(i<inroomUsers.Count){
				headImage[i].SetActive(true);
				replaceImage(headImage[i],inroomUsers[i].username);
			}else {
				headImage[i].SetActive(false);
				// An empty slot also destroys the object its BitmapUtils holds in ut, so the
				// previous occupant's image does not stay on screen.
				if(headImage[i].GetComponent<BitmapUtils>().ut!=null){
					Destroy(headImage[i].GetComponent<BitmapUtils>().ut.gameObject);
				}
			}
		}
		if(TabelInfoScript.canEnter(tableindex)){
			LockImage.GetComponent<UISprite>().spriteName = "hallScene_tableLock_icon";
		}else{
			LockImage.GetComponent<UISprite>().spriteName = "hallScene_TableLock";
		}
		// Without this flag, every outside call to setDeskHead would start another refresh chain.
		if(!headRefreshPending){
			headRefreshPending = true;
			FrameDelayCall.Add(delayChangeItemHead,1800,this);
		}
	}
	void delayChangeItemHead(){
		headRefreshPending = false;
		// If setDeskHead(false) ran while the call was pending, headsShown is false and the
		// refresh cycle stops here.
		if(headsShown)setDeskHead(true);
	}
	void replaceImage(GameObject obj,string name){
		BitmapUtils headTool = obj.GetComponent<BitmapUtils>();
		headTool.isReplace = true;
		// Avatars are drawn at 35 by 35, and the slot's own z scale is kept.
		headTool.MyScale = new Vector3(35,35,obj.transform.localScale.z);
		headTool.imageUrl = Configs.HttpServerAvatarUrl+name;
		headTool.username = name;
		
	}
    void OnTableClick()
    {
        OnClick();
    }

    void onEnterClick()
    {
		TableInfoItem.activeItem(tableindex);
    }
    // Update is called once per frame
    void Update()
    {
    }

	void Awake ()
	{
		enterButtonBack = enterButton.GetComponent<UIButtonColor>().tweenTarget;
	}

	public void OnClick()
	{
	}
	
}
