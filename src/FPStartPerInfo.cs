/*
 * Root of the personal-info panel. Awake records an "open" point through TelnoRix and requests the
 * player's props list. The reply is parsed by FPBuyManager.analyzeMyToolsList, and then the
 * MyTools tab refreshes its list. Setting infoType checks the matching tab checkbox under
 * checkTabs. OnDestroy records the matching "close" point.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FPStartPerInfo : MonoBehaviour , BGIRequestResult{

	private const int FPMyToolsREQTag = 1;
	
	
	public GameObject checkTabs;
	
	public enum FPanelInfoType{
		BaseInfo,
		PersonBank,
		MyTools,
		none
	}
	
	private FPanelInfoType _infoType = FPanelInfoType.none;
	
	void BGIRequestResult.requestSuccessed(string responeStr , int requestTag)
	{
		print(responeStr);
		Debug.Log(responeStr);
		
		// The props list is parsed before refreshList runs, so the tab reads the updated data.
		if(requestTag == FPMyToolsREQTag){
			FPBuyManager.analyzeMyToolsList(responeStr);
			checkTabs.transform.FindChild("MyTools").GetComponent<FPMyToolsRe>().refreshList();
		}
		
	}
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(requestTag == FPMyToolsREQTag){
			Debuger.log("FPMyToolsREQTag REQ  fail!");	
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
		
	}
	
	void OnDestroy()
	{
		TelnoRix.setPoint("PersonalInfo","close","游戏操作");
	}
	
	void Awake(){
		TelnoRix.setPoint("PersonalInfo","open","游戏操作");
		string logUrl = Configs.HttpServerUrl + "/mobile/shop.php?ac=myprops&device="+BGTools.GetDeviceLoginModel();
		// This endpoint takes the session key as "sk". The printed URL leaves it out.
		string url = logUrl + "&sk="+UserData.sessionKey;
		print(logUrl);
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPMyToolsREQTag, 20f, false, false);
	}
	
	public FPanelInfoType infoType{
		
		get{
			return _infoType;
		}
		
		set{
			
			_infoType = value;
			// The none value falls back to the base-info tab, the same as BaseInfo.
			switch(_infoType){
			case FPanelInfoType.BaseInfo:
				checkTabs.transform.FindChild("BaseInfoBt").GetComponent<UICheckbox>().isChecked = true;
				break;
			case FPanelInfoType.PersonBank:
				checkTabs.transform.FindChild("MyBankBt").GetComponent<UICheckbox>().isChecked = true;
				break;
			case FPanelInfoType.MyTools:
				checkTabs.transform.FindChild("MyTools").GetComponent<UICheckbox>().isChecked = true;
				break;
			case FPanelInfoType.none:
				checkTabs.transform.FindChild("BaseInfoBt").GetComponent<UICheckbox>().isChecked = true;
				break;
			}
		}	
	}
}
