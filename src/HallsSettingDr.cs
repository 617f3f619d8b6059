/*
 * On click, creates the settings prefab under rootTrans at 1.5 scale on iPhone and 1 on iPad or
 * PC, 200 units back on z.
 */
using UnityEngine;

public class HallsSettingDr : MonoBehaviour {
	public Transform rootTrans;
	public GameObject settingPrefab;

	void OnClick(){
		GameObject setting = (GameObject)Instantiate (settingPrefab);
		setting.transform.parent = rootTrans;
		if (Base.IOS_IPHONE) {
			setting.transform.localScale = Vector3.one * 1.5f;
		} else if (Base.IOS_IPAD || Base.PC) {
			setting.transform.localScale = Vector3.one;
		}
		setting.transform.localPosition = Vector3.back * 200;
	}
}
