/*
 * On click, checks the write-email tab and hides this component's own object.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FPEmailReplyDriver : MonoBehaviour {
	public GameObject WriteEmailTab;
	public void OnClick () {
		UICheckbox checkbox = WriteEmailTab.GetComponent<UICheckbox>();
		checkbox.isChecked = true;
		gameObject.SetActive (false);
	}
}
