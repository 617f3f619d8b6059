/*
 * On press, shows a localized no-network alert when the device is offline; otherwise it starts the
 * Tencent Weibo login.
 */
using UnityEngine;

public class TencentButtonScript : MonoBehaviour {

	private void OnPress (bool isDown)
	{

		if (isDown)
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				string content = LangPack .getLang ("none_network","");
				FPAlertDialog.show(gameObject,"ShowNonNetWork",FPAlertDialog.AlertStyle.Message,
				                   content, true);
			
				return ;
			}
		TencentWeiboPlugin.login();
		}
	}
	/// <summary>
	/// Its name is passed to the alert; the body is empty.
	/// </summary>
	private void ShowNonNetWork()
	{
		//no work
	}
}
