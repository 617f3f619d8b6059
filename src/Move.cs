/*
 * Turns the first horizontal drag of a touch into a one-step change of Global.list_currentIndex,
 * applied in OnPress; a click with no drag loads Global.list_go_name.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
	private bool isTouch = false;
	private bool isRight = false;
	private bool isLeft = false;
	private bool isOnDrag = false;

	private void OnDrag(Vector2 delta)
	{
		if(!this.isTouch)
		{
			// Deltas within ±0.5 set no direction, but isTouch still locks out the rest of this
			// touch.
			if(delta.x > 0.5)
			{
				this.isRight = true;
				this.isOnDrag = true;
			}
			else if(delta.x < -0.5)
			{
				this.isLeft = true;
				this.isOnDrag = true;
			}

			// 防止多个触控都触发了滑动
			this.isTouch = true;
		}
	}

	private void OnPress()
	{
		if(Global.list_currentIndex < Global.list_count) {
			if(this.isLeft) {
				Global.list_currentIndex ++;
			}
		}

		if(Global.list_currentIndex > 0) {
			if(this.isRight) {
				Global.list_currentIndex --;
			}
		}

		this.isTouch = false;
		this.isLeft = false;
		this.isRight = false;
		Debug.Log (Global.list_currentIndex);
	}

	void Update ()
	{

	}

	private void OnClick()
	{
		if(!this.isOnDrag)
		{
			Application.LoadLevel(Global.list_go_name);
		}
		else
		{
			// Only here is isOnDrag cleared, so one click after a drag is swallowed.
			this.isOnDrag = false;
		}
	}
}
