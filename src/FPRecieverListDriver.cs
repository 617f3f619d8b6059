/*
 * Fills a grid with one recipient button per friend, taking FPanelData.MyFriends first and then
 * MyCardFriends. Every button points at the same target compose view.
 */
using UnityEngine;

public class FPRecieverListDriver : MonoBehaviour {
	UIGrid grid;

	public GameObject target;
	// Use this for initialization
	public void Start () {
		init();
	}

	public void init(){
		grid = GetComponent<UIGrid>();

		// A null MyFriends spawns nothing and skips the grid reposition.
		if(FPanelData.MyFriends == null)
			return;

		int len = FPanelData.MyFriends.Count;
		int len2 = FPanelData.MyFriends.Count + FPanelData.MyCardFriends.Count;
		Debug.Log("FPRecieverListDriver len=" + len2);
		for(int i = 0; i < len2; i++){
			GameObject obj = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanelEmailReciever")) as GameObject;
			Destroy(obj.GetComponent<UIPanel>());
			FPanelEmailRecieverDr dr = obj.GetComponent<FPanelEmailRecieverDr>();
			
			FPCardFrInfo frInfo = null;
			// Indexes below len come from MyFriends and use nickname. The rest map onto
			// MyCardFriends through i - len and use name; with 3 friends, index 4 reads card
			// friend 1.
			if(i < len)
			{
				frInfo = (FPCardFrInfo)FPanelData.MyFriends[i];
				dr.label = frInfo.nickname;
			}
			else
			{
				frInfo = (FPCardFrInfo)FPanelData.MyCardFriends[i - len];
				dr.label = frInfo.name;
			}
			dr.userId = frInfo.uid.ToString();

			dr.target = target;

			obj.transform.parent = this.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			// Places rows 41 units apart, going down, before the grid is flagged to reposition.
			obj.transform.localPosition = new Vector3(0,i*-41,-100);
		}
		
		grid.repositionNow = true;
	}
}
