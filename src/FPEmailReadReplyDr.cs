/*
 * On click, switches to the write-email tab and hides the read view.
 */
using UnityEngine;

public class FPEmailReadReplyDr : MonoBehaviour {
	public GameObject WriteEmailTab;
	public GameObject LookEmailObj;
	public void OnClick(){
		UICheckbox checkbox = WriteEmailTab.GetComponent<UICheckbox>();
		checkbox.isChecked = true;
		LookEmailObj.SetActive(false);
	}
}
