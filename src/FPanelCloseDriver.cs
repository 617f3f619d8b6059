/*
 * Goes back from the current panel on press, not on release.
 */
using UnityEngine;

public class FPanelCloseDriver : MonoBehaviour {

	public void OnPress(bool press){
		if (press) {
			FPanelHelper.goBackCurrent();
		}
	}

}
