/*
 * Plays a looping chest bounce: StartTaskChestAnimal stores the bonus and runs StartAnimal
 * immediately and every six seconds. Each run snaps to startPosition, rises to endPosition, falls
 * back, hops to miniEndPosition and back, then after a FrameDelayCall delay scales to 1.5 and back
 * to 1. EndTaskChestAnimal stops the repeats and resets position and scale.
 */
using UnityEngine;

public class taskChestmanager : MonoBehaviour {
		public static long bonus;
		private Vector3 startPosition =new Vector3(-52,125.0f,0);
		private Vector3 endPosition =new Vector3(-52,175,0);
		private Vector3 miniEndPosition =new Vector3(-52,135,0);
		public static taskChestmanager onlyOne = null;
		void Awake()
		{
				onlyOne = this;
		}

		// Use this for initialization
		void Start () {
		}
	
		public void StartTaskChestAnimal(long bonus)
		{
				taskChestmanager.bonus = bonus;
				// The tweens take 0.3 + 0.3 + 0.1 + 0.1 + 0.4 + 0.4 = 1.6 s plus the delay, inside
				// the 6-second period.
				InvokeRepeating("StartAnimal",0.0f,6);
		}


		public void EndTaskChestAnimal()
		{		CancelInvoke("StartAnimal");
				gameObject.transform.localPosition = startPosition;
				gameObject.transform.localScale = Vector3.one;
		}
		 
		void StartAnimal()
		{
				TweenPosition.Begin(gameObject,0.0f,startPosition);
				TweenPosition tp = TweenPosition.Begin (gameObject, 0.3f, endPosition);
				tp.method = UITweener.Method.Linear;
				tp.onFinished = JumpTop;
		}

		void JumpTop(UITweener tweener)
		{
			TweenPosition tp = TweenPosition.Begin(gameObject,0.3f,startPosition);
			tp.onFinished = minJumpTop;
		}

		void minJumpTop(UITweener tweener)
		{
			TweenPosition tp = TweenPosition.Begin(gameObject,0.1f,miniEndPosition);
			tp.onFinished = minJumpBottom;
		}
		void minJumpBottom(UITweener tweener)
		{
			TweenPosition tp = TweenPosition.Begin(gameObject,0.1f,startPosition);
			tp.onFinished=JumpBottom;
		}

		void JumpBottom(UITweener tweener)
		{
				FrameDelayCall.AddTime(()=>{
						TweenScale ts =TweenScale.Begin(gameObject,0.4f,new Vector3(1.5f,1.5f,1));
						ts.onFinished = EnlargeMax;
				},1);
		}
		void EnlargeMax(UITweener tweener)
		{
				TweenScale ts = TweenScale.Begin(gameObject, 0.4f, Vector3.one);
		}


		void OnDestroy()
		{
				onlyOne = null;
		}
				
		// Update is called once per frame
		void Update () 
		{	
		}
}
