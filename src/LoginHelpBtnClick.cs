/*
 * Each click instantiates the help prefab under rootTrans and resets its scale. On iPhone the
 * panel is offset by FPanelHelper.scrW() on x, and on iPad or PC it moves 20 units back in z.
 */
using UnityEngine;

public class LoginHelpBtnClick : MonoBehaviour {

    public Transform rootTrans;
    public GameObject helpPrefab;

	void OnClick()
    {
        GameObject helpPanel = null;

        helpPanel = Instantiate(helpPrefab) as GameObject;

        helpPanel.transform.parent = rootTrans;

        if (Base.IOS_IPHONE) 
        {
			helpPanel.transform.localPosition = new Vector3 (FPanelHelper.scrW(),0,-200);
		} 
        else if (Base.IOS_IPAD || Base.PC) 
        {
			helpPanel.transform.localPosition = Vector3.back *20;
		} 
        helpPanel.transform.localScale = Vector3.one;


    }


}
