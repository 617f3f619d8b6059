/*
 * On click, shows a no-network alert when the device is offline; otherwise asks the login scene
 * manager for a guest HTTP login.
 */
using UnityEngine;

public class GuestButtonScript : MonoBehaviour {
	
	void OnClick()
	{
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            FPAlertDialog.show(gameObject, "ShowNonNetWork", FPAlertDialog.AlertStyle.Message, LangPack.getLang("none_network", string.Empty), true);
        }
        else
        {
            LoginSceneManager.onlyone.guestHttpLogin();
        }
	}

    void ShowNonNetWork()
    {

    }
}
