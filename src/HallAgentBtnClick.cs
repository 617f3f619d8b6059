/*
 * Hides the agent button in Awake when the player's pay is zero or less, and ShowBtn can show it
 * again through the static instance. Pressing the button loads the agent panel prefab for the
 * current platform under the login root panel.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class HallAgentBtnClick : MonoBehaviour
{
	static HallAgentBtnClick onlyone = null;
	void Awake ()
	{
		onlyone = this;
		if (HallInfo.instance.player.pay <= 0)
		{
			gameObject.SetActive(false);
		}
	}

	void OnPress(bool bol)
	{
		if (bol)
		{
			GameObject go = null;
			if (Base.IOS_IPHONE)
			{
				go= Instantiate (Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Agent/FPanel-Agent")) as GameObject;
				go.transform.parent = LoginSceneManager.rootPanel.transform;
				// iPhone panels start offset by FPanelHelper.scrW() on x, while iPad and PC panels
				// sit at the origin, 250 units back in z.
				go.transform.localPosition = new Vector3 (FPanelHelper.scrW(),0,-200);
			}
			else if (Base.IOS_IPAD || Base.PC)
			{
				go= Instantiate (Resources.Load("Profabs/FunctionPanel/FPanel-Agent/FPanel-Agent")) as GameObject;
				go.transform.parent = LoginSceneManager.rootPanel.transform;
				go.transform.localPosition = new Vector3 (0,0,-250);
			}
			go.transform.localScale = new Vector3 (1,1,1);
		}
	}

	public static void ShowBtn ()
	{
		if (onlyone != null)
		{
			onlyone.gameObject.SetActive(true);
		}
	}
}
