/*
 * ShowContent stores appurl and shows updateinfo in the label; OpenAppUrl opens the stored URL
 * only when it is non-empty.
 */
using UnityEngine;
using System.Collections;

public class FPUpdateDialog : MonoBehaviour {
	public UILabel content;
	public FPUpdateDialog () {
	}
	
	private string appUrl;
	
	public void ShowContent(Hashtable hash) {
		appUrl = hash["appurl"].ToString();
		content.Text = hash["updateinfo"].ToString();
	}
	
	private void OpenAppUrl() {
		if ( ! string.IsNullOrEmpty(appUrl))
			Application.OpenURL(appUrl);
	}
}
