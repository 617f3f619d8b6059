/*
 * On click, opens the NovicevPanel prefab under the login root panel. The actnum object is hidden
 * at start. While the static field is non-null, no second panel opens, and an alert shows instead
 * when the novice activity hasn't started.
 */
using UnityEngine;

public class HallActivityBtnClick : MonoBehaviour 
{

	public  static GameObject NovicevPanel = null;
	public  GameObject actnum;
	void Start () 
	{
		actnum.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void ShowTempAlert()
	{
	}
	
	void OnClick()
	{
	
		if(NovicevPanel != null)
			return;		
		if(!UserData.isNovicevStart)
		{
			FPAlertDialog.show(LoginSceneManager.rootPanel, null, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("hall_no_activity"));
			return;
		}
		NovicevPanel= Instantiate (Resources.Load("NovicevPanel")) as GameObject;
		if(NovicevPanel!=null)
		{
			NovicevPanel.name="NovicevPanel";
			NovicevPanel.transform.parent = LoginSceneManager.rootPanel.transform;
			NovicevPanel.transform.localPosition = new Vector3 (0,0,-400);	
			NovicevPanel.transform.localScale = new Vector3 (1,1,1);
		}
	}
}
