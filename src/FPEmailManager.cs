/*
 * Loads the mail list once on Start and rebuilds the shared email list from the response. A
 * success callback parses the list only for its own tag, but refreshes the child FPInboxDriver on
 * any success; failures are only logged.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPEmailManager : MonoBehaviour, BGIRequestResult {
	private const int FPEmailREQTag = 1;
	
	void BGIRequestResult.requestSuccessed(string responeStr,int requestTag){
		if(requestTag==FPEmailREQTag){
		    Debug.Log(responeStr);
		    analyzeEmailList(responeStr);
		}

		gameObject.GetComponentInChildren<FPInboxDriver>().refreshInboxList();
	}
	
	void BGIRequestResult.requestFail(int requestTag){
		if(requestTag==FPEmailREQTag){
		    print("FPEmail REQ  fail!");
		    Debuger.log("FPEmail REQ  fail!");
		}
	}

	void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag){
	}


	// Use this for initialization
	public void Start () {
	    string url = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPEmailREQTag,20,false,false);
	}

	public static void analyzeEmailList (string loginInfoString) {
		Hashtable hash = (Hashtable)MiniJSON.jsonDecode(loginInfoString);
		ArrayList maillist = (ArrayList)hash ["maillist"];
		int emaillist_count = maillist.Count;

		// The old list is cleared before it is replaced, so anything still holding the old list
		// object sees it empty.
		if (FPanelData.EmailList != null) {
			FPanelData.EmailList.Clear ();
		}

	    FPanelData.EmailList = obtarix.framework.utils.ObjectUtils.replaceArrayItems(maillist,typeof(FPEmail),obtarix.framework.utils.ObjectUtils.getMapList (new FPEmail ()));
	}
}
