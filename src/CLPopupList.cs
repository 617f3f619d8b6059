/*
 * On click, opens the email recipient picker as a child of this object's parent, or shows a
 * no-friends message when both friend lists are empty.
 */
using UnityEngine;

public class CLPopupList : MonoBehaviour {

	private const float animSpeed = 0.5f;

	public void OnClick (){
		int mycount = FPanelData.MyFriends.Count +FPanelData.MyCardFriends.Count ;
		if (mycount == 0) {
			FPAlertDialog.show(gameObject,string.Empty,FPAlertDialog.AlertStyle.Message,LangPack.getLang("havenofriend",string.Empty),true);
			return;
		}
		GameObject obj = Instantiate (Resources.Load ("Profabs/"+(Base.IOS_IPHONE?"FunctionPanel-IOS":"FunctionPanel")+"/FPanel-Email/EmailRecItem")) as GameObject;
		// The picker's own UIPanel is removed before it is parented here, and it is told to report
		// to this object's parent.
		Destroy (obj.GetComponent<UIPanel> ());
		obj.GetComponent<EmailRecItemDriver> ().emailRecItemTarget = transform.parent.gameObject;
		obj.transform.parent = transform.parent;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, 0f, -100f);
        TweenPosition.Begin(obj, animSpeed, new Vector3(0, 0f, -100f));
	}
	
}
