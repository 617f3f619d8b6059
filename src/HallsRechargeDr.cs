/*
 * Opens the recharge panel on press, loading the iPhone or iPad/PC prefab and parenting it to the
 * login scene root.
 */
using UnityEngine;

public class HallsRechargeDr : MonoBehaviour {

	void OnPress(bool bol){
		if (bol == true) {
			startRecharge();
		}
	}

	public static void startRecharge() {
		GameObject recharge = null;
		if (Base.IOS_IPHONE) {
			recharge = Instantiate (Resources.Load ("Profabs/FunctionPanel-IOS/FPanel-Recharge/FPanel-Recharge")) as GameObject;
			recharge.transform.parent = LoginSceneManager.rootPanel.transform;
			// The iPhone panel starts one screen width to the right of centre.
			recharge.transform.localPosition = new Vector3(FPanelHelper.scrW(),0,-200);//注意改变充值界面的z轴要让其比关闭按钮更覆盖背景 
		} else if (Base.IOS_IPAD || Base.PC) {
			recharge = Instantiate (Resources.Load ("Profabs/FunctionPanel/FPanel-Recharge/FPanel-Recharge")) as GameObject;
			recharge.transform.parent = LoginSceneManager.rootPanel.transform;
			recharge.transform.localPosition = new Vector3(0,0,-250);//注意改变充值界面的z轴要让其比关闭按钮更覆盖背景 
		}
		// The scale is reset to 1 after reparenting so the root panel's scale does not distort it.
		recharge.transform.localScale = new Vector3 (1, 1, 1);//此处直接用LiobbySceneManager.rootPanel是因为ipad切换分辨率导致scale改变
	}
}
