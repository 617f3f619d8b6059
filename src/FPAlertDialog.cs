/*
 * Builds modal alert panels from one prefab and wires the Sure button to call a named method on a
 * caller's object. Each show variant instantiates the prefab, parents it under the parent of
 * FPanelHelper.mAnchor at local z -600, scales it for the device, sets the title and styles the
 * head. The variants differ in which helper components and buttons they strip. While this
 * component's object exists, the tables are hidden: Awake hides them and OnDestroy shows them
 * again.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FPAlertDialog: MonoBehaviour {
	public UILabel head;
	public UILabel title;
	public GameObject sureButton;
	public GameObject cancelButton;


	private void Awake () {
		TableShowController.hideTables();
	}

	private void OnDestroy () {
		TableShowController.showTables();
	}


	public enum AlertStyle{
		Warnning,
		Message
	}
	
	
	/// <summary>
	/// Two-button variant that keeps the Cancel button but removes both panel helpers. The Sure
	/// button's UIButtonMessage sends sureEventFunctionName to target, so target needs a method of
	/// that name. A null msg leaves the prefab's own title text.
	/// </summary>
	public static GameObject show (GameObject target, string sureEventFunctionName, AlertStyle alertStyle, string msg) {
		GameObject AlertPanel = Instantiate(Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-Alert")) as GameObject;
		AlertPanel.transform.parent = FPanelHelper.mAnchor.parent;
		// Scale is set just below: 1.5 on iPhone, 1 on iPad or PC, and the prefab's own scale on
		// any other platform.
		AlertPanel.transform.localPosition = new Vector3(0,0,-600);
        //iphone，ipad适配
        if (Base.IOS_IPHONE) {
            AlertPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        } else if (Base.IOS_IPAD || Base.PC) {
            AlertPanel.transform.localScale = new Vector3(1, 1, 1);
        }
		AlertPanel.GetComponent<FPanelHelper>().isAlert = true;
		Destroy(AlertPanel.GetComponent<FPanelHelper>());
		Destroy(AlertPanel.GetComponent<FPanelHelperSingle>());
		UIButtonMessage ubm = AlertPanel.transform.FindChild("ButtonSure").GetComponent<UIButtonMessage>();
		ubm.functionName = sureEventFunctionName;
		ubm.target = target;
		
		if( msg != null ){
			setTitle(msg, AlertPanel);
		}
		// Warnning writes the localized alert text into Head; Message hides alertIcon and moves
		// Head to local (0, 90, -4).
		switch (alertStyle) {
		case AlertStyle.Warnning:
			setHead(LangPack.getLang("alert"), AlertPanel);
			break;
		case AlertStyle.Message:
			AlertPanel.transform.FindChild("alertIcon").gameObject.SetActive(false);					
			AlertPanel.transform.FindChild("Head").gameObject.transform.localPosition = new Vector3(0,90,-4);
			break;
		default:
			break;
		}
		return AlertPanel;
	}
	
	/// <summary>
	/// Sets the Text of the UILabel on the panel's Title child; setHead does the same for the Head
	/// child.
	/// </summary>
	private static void setTitle( string s, GameObject AlertPanel ) {	
		if (((UILabel)AlertPanel.transform.FindChild("Title").GetComponent<UILabel>()) != null) {
			((UILabel)AlertPanel.transform.FindChild("Title").GetComponent<UILabel>()).Text = s;
		} else {
			((UILabel)AlertPanel.transform.FindChild("Title").GetComponent<UILabel>()).Text = s;
		}
	}
	
	private static void setHead( string s, GameObject AlertPanel ) {
		if ( ((UILabel)AlertPanel.transform.FindChild("Head").GetComponent<UILabel>()) != null) {
			((UILabel)AlertPanel.transform.FindChild("Head").GetComponent<UILabel>()).Text = s;
		} else {
			((UILabel)AlertPanel.transform.FindChild("Head").GetComponent<UILabel>()).Text = s;
		}
	}


	/// <summary>
	/// On iPad or PC while in the hall, the work goes to showForHall. Otherwise FPanelHelper is
	/// removed at once with DestroyImmediate rather than at end of frame. With isSingle, the Cancel
	/// button and FPanelHelperSingle are also removed and Sure is moved to world x 0.
	/// </summary>
	public static GameObject show (GameObject target, string sureEventFunctionName, AlertStyle alertStyle, string msg, bool isSingle) {
        if (Global.isInHall()) {
            if (Base.IOS_IPAD || Base.PC) {
                return showForHall(target, sureEventFunctionName, alertStyle, msg, isSingle);
            }
        }
            

		GameObject AlertPanel = Instantiate(Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-Alert")) as GameObject;
		AlertPanel.GetComponent<FPanelHelper>().isAlert = true;
		DestroyImmediate(AlertPanel.GetComponent<FPanelHelper>());
		GameObject ButtonSure = AlertPanel.transform.FindChild("ButtonSure").gameObject;
		if (isSingle) {
			Destroy(AlertPanel.transform.FindChild("ButtonCancel").gameObject);
			Destroy(AlertPanel.GetComponent<FPanelHelperSingle>());
			// Only x changes, and y and z keep the prefab's values; this world x is set before the
			// panel is reparented and moved.
			ButtonSure.transform.position = new Vector3(0, ButtonSure.transform.position.y, ButtonSure.transform.position.z);
		}
		UIButtonMessage ubm = ButtonSure.GetComponent<UIButtonMessage>();
		ubm.functionName = sureEventFunctionName;
		ubm.target = target;
		AlertPanel.transform.parent = FPanelHelper.mAnchor.parent;
		AlertPanel.transform.localPosition = new Vector3(0,0,-600);
		if (Base.IOS_IPHONE) {
			AlertPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		} else if (Base.IOS_IPAD || Base.PC) {
			AlertPanel.transform.localScale = new Vector3(1, 1, 1);
		}

		if( msg != null ){
			setTitle(msg, AlertPanel);
		}
		switch (alertStyle) {
		case AlertStyle.Warnning:
			setHead(LangPack.getLang("alert"), AlertPanel);
			break;
		case AlertStyle.Message:
			AlertPanel.transform.FindChild("alertIcon").gameObject.SetActive(false);					
			AlertPanel.transform.FindChild("Head").gameObject.transform.localPosition = new Vector3(0,90,-4);
			break;
		default:
			break;
		}
		return AlertPanel;
	}
	
	
	/// <summary>
	/// Hall variant: FPanelHelper stays on the panel because isMessageOnTop is true, and
	/// FPanelHelperSingle is always removed. With isSingle, it drops Cancel and moves Sure as the
	/// other overload does.
	/// </summary>
	public static GameObject showForHall (GameObject target, string sureEventFunctionName, AlertStyle alertStyle, string msg, bool isSingle) {
		bool isMessageOnTop = true;
		GameObject AlertPanel = Instantiate(Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-Alert")) as GameObject;
		GameObject ButtonSure = AlertPanel.transform.FindChild("ButtonSure").gameObject;
		UIButtonMessage ubm = ButtonSure.GetComponent<UIButtonMessage>();
		FPanelHelper helper = AlertPanel.GetComponent<FPanelHelper>();
		AlertPanel.transform.parent = FPanelHelper.mAnchor.parent;
		AlertPanel.transform.localPosition = new Vector3(0,0,-600);
		if (Base.IOS_IPHONE) {
			AlertPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		} else if (Base.IOS_IPAD || Base.PC) {
			AlertPanel.transform.localScale = new Vector3(1, 1, 1);
		}
		if (!isMessageOnTop) {
			helper.isAlert = true;
			DestroyImmediate(helper);
		}
		Destroy(AlertPanel.GetComponent<FPanelHelperSingle>());
		if (isSingle) {
			Destroy(AlertPanel.transform.FindChild("ButtonCancel").gameObject);
			ButtonSure.transform.position = new Vector3(0, ButtonSure.transform.position.y, ButtonSure.transform.position.z);
		}
		ubm.functionName = sureEventFunctionName;
		ubm.target = target;
		
		if (msg != null) {
			setTitle(msg, AlertPanel);
		}
		switch (alertStyle) {
		case AlertStyle.Warnning:
			setHead(LangPack.getLang("alert"), AlertPanel);
			break;
		case AlertStyle.Message:
			AlertPanel.transform.FindChild("alertIcon").gameObject.SetActive(false);					
			AlertPanel.transform.FindChild("Head").gameObject.transform.localPosition = new Vector3(0,90,-4);
			break;
		default:
			break;
		}
		return AlertPanel;
	}
}
