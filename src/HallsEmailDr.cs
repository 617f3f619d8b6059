/*
 * Opens the mail panel on press. It loads the phone or the tablet/PC prefab, parents it under the
 * login scene's root panel and starts it on the inbox tab.
 */
using UnityEngine;

public class HallsEmailDr : MonoBehaviour {


    void OnPress(bool bol)
    {
        // Only the press-down event opens a panel; the release is ignored.
        if (bol==true)
        {
            startEmail();
        }
  
    }


    public static void startEmail()
    {
        GameObject obj = null;
        if (Base.IOS_IPHONE)
        {
            obj = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
            obj.transform.parent = LoginSceneManager.rootPanel.transform;
            // The phone version is placed one FPanelHelper.scrW() to the right of the root instead
            // of at its origin.
            obj.transform.localPosition = new Vector3(FPanelHelper.scrW() , 0,-200);
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            obj = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
            obj.transform.parent = LoginSceneManager.rootPanel.transform;
            obj.transform.localPosition = new Vector3(0, 0, -250);          
        }
        obj.transform.localScale = new Vector3(1, 1, 1);
        FPEmailStartDr dr = obj.GetComponent<FPEmailStartDr>();
        dr.fpanelType = FPEmailStartDr.FPanelType.Inbox;
    }
}
