/*
 * A toggle button that swaps which of two panels is shown, hiding the other by moving it to x
 * 10000. Each click slides the button, and the tween's finish callback places the panels, mirrors
 * the button and flips the status so the next click goes the other way.
 */
using UnityEngine;

public class BaccaratRecordAndLightButton : MonoBehaviour {

	public enum Status{
		LIGHT,
		JACKPOT
	}
	private Status status;
	
	public Transform jackpotPanelTrans;
	public Transform lightPanelTrans;

	/// <summary>
	/// Cleared on click and set again in the finish callback, so clicks during the 0.05-second
	/// slide are ignored.
	/// </summary>
	private bool enableTouch = true;
	
	// Use this for initialization
	void Start () {
		// The status starts as LIGHT, the enum default, with the light panel hidden, so the first
		// click shows it.
		Vector3 temp = lightPanelTrans.localPosition;
		temp.x = 10000;
		lightPanelTrans.localPosition = temp;
	}
	
	void OnClick () {
		if(!enableTouch)
			return;

		if(status == Status.LIGHT){
			enableTouch = false;
			TweenPosition tweenPos = (TweenPosition) gameObject.AddComponent("TweenPosition");
			tweenPos.from = gameObject.transform.localPosition;			
			tweenPos.to = new Vector3(296, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
			tweenPos.duration = 0.05f;
			tweenPos.eventReceiver = this.gameObject;
			tweenPos.callWhenFinished = "toLightDone";
		}
		else if(status == Status.JACKPOT){
			enableTouch = false;
			TweenPosition tweenPos = (TweenPosition) gameObject.AddComponent("TweenPosition");
			tweenPos.from = gameObject.transform.localPosition;			
			tweenPos.to = new Vector3(432, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
			tweenPos.duration = 0.05f;
			tweenPos.eventReceiver = this.gameObject;
			tweenPos.callWhenFinished = "toJackpotDone";
		}
	}

	public void toJackpotDone(){
		
		Vector3 temp = lightPanelTrans.localPosition;
		temp.x = 10000;
		lightPanelTrans.localPosition = temp;

		Vector3 temp2 = jackpotPanelTrans.localPosition;
		temp2.x = 347;
		jackpotPanelTrans.localPosition = temp2;
		
		// A scale x of -1 mirrors the button; toLightDone sets it back to 1.
		gameObject.transform.localScale = new Vector3(-1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		
		enableTouch = true;		
		
		status = Status.LIGHT;
	}
	
	public void toLightDone(){

		Vector3 temp = lightPanelTrans.localPosition;
		temp.x = 370;
		lightPanelTrans.localPosition = temp;
		
		Vector3 temp2 = jackpotPanelTrans.localPosition;
		temp2.x = 10000;
		jackpotPanelTrans.localPosition = temp2;
		
		gameObject.transform.localScale = new Vector3(1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		
		enableTouch = true;		
		status = Status.JACKPOT;
	}
}
