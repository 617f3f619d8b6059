/*
 * A full-screen grey backdrop. Clicks on clickarea go to clickListener, or destroy the backdrop if
 * no listener is set. SetMargins sizes blockarea to the region inside the given margins.
 */
using UnityEngine;

public class GrayHelper : MonoBehaviour {
	
	public event OnClickHelperHandler clickListener;
	
	public GameObject clickarea;
	public GameObject blockarea;
	
	void Awake() {
		clickarea.GetComponent<UIButtonHelper>().clickListener += clickcall;
		// The object is scaled to the screen, so child sizes and positions are fractions of the
		// screen.
		this.gameObject.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
	}
	
	void clickcall() {
		if(clickListener!=null) {
			clickListener();
		} else {
			Destroy(this.gameObject);
		}
	}
	
	public void SetMargins(int left, int top, int right, int bottom) {
		this.gameObject.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
		clickarea.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		// For example, on a 1280-wide screen with left and right margins of 240, the width is
		// 800/1280 = 0.625.
		Vector3 size = new Vector3((Screen.width - left - right)*1f/Screen.width, (Screen.height - top - bottom)*1f/Screen.height, 1);
		blockarea.GetComponent<BoxCollider>().size = size;
		// The offset is half the margin difference, as a screen fraction, so equal margins give 0.
		// left/2 and right/2 use integer division.
		Vector3 pos = new Vector3((left/2-right/2)*1f/Screen.width, (bottom/2-top/2)*1f/Screen.height, -2);
		blockarea.transform.localPosition = pos;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
