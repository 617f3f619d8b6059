/*
 * Start requests the free-chips activity list. The response builds one FreeChipsItem per entry
 * under listParent, and the UIGrid there then lays them out. Closing swaps this panel back for
 * FreeChipsPanel.
 */
using UnityEngine;
using System.Collections;

public class FreeChipsList : MonoBehaviour, BGIRequestResult {
	private const int HTTP_TAG_INVITE = 1;

	public GameObject itemPrefab;
	public GameObject listParent;
	public void requestSuccessed(string responeStr, int requestTag){
		if(string.IsNullOrEmpty(responeStr)){
			return;
		}
		Hashtable result = MiniJSON.jsonDecode(responeStr) as Hashtable;
		if(result == null){
			return;
		}
		
		// Each key names an entry and is passed to ShowItem. Its value must be an object with
		// title, chips and statu, and non-object values are skipped. Hashtable order is not
		// guaranteed, so items may appear in any order.
		foreach(string key in result.Keys){
			Hashtable item = result[key] as Hashtable;
			if(item == null){
				continue;
			}
			GameObject go = Instantiate(itemPrefab) as GameObject;
			if(go == null){
				continue;
			}
			go.transform.parent = listParent.transform;
			// Items start at the origin, and Reposition after the loop places them.
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			FreeChipsItem freeChipsItem = go.GetComponent<FreeChipsItem>();
			freeChipsItem.ShowItem(item["title"].ToString(),item["chips"].ToString(),int.Parse(item["statu"].ToString()),key);
		}
		
		listParent.GetComponent<UIGrid>().Reposition ();
	}
		
	
	public void requestFail(int requestTag){
		
	}
	
	public void requestSuccessedTexture(Texture texure, int requestTag){
		
	}
	
	
	// Use this for initialization
	void Awake () {
		if(Base.IOS_IPAD){
			gameObject.AddComponent<FPanelHelper>();
		}
	}

	// Use this for initialization
	void Start () {
		string url = Configs.HttpServerUrl +"/activity/free_golds_check_m.php?sk="+UserData.sessionKey;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, HTTP_TAG_INVITE, 20f, false, false);
	}
	
	
	//=--------------------event
	public void OnClickClose(){
		GameObject obj = Instantiate (Resources.Load ("FreeChipsPanel")) as GameObject;
		if (obj != null) {
			obj.transform.parent = LoginSceneManager.rootPanel.transform; 
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3 (0, 0, -400);
		}
		
		DestroyImmediate (gameObject);
	}
}
