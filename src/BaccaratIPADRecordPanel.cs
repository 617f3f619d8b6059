/*
 * Each click tweens the panel over moveTime, alternating between extendPos and withdrawPos;
 * isExtend starts false, so the first click extends it.
 */
using UnityEngine;

public class BaccaratIPADRecordPanel : MonoBehaviour
{

    public Vector3 withdrawPos;
    public Vector3 extendPos;
    public float moveTime;

    private bool isExtend;
	
	private void OnClick () 
	{
		if(isExtend)
		{
			TweenPosition.Begin(this.gameObject,moveTime,withdrawPos);
			isExtend = false;
		}
		else
		{
			TweenPosition.Begin(this.gameObject,moveTime,extendPos);
			isExtend = true;
		}
	}
}
