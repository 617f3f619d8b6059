using UnityEngine;

/// <summary>A prop thrown at a player: it flies from the sender's seat to the receiver's, stays a moment and goes.</summary>
public class GameItemAnimation : MonoBehaviour
{
	public void startAnimation(int itemIndex, Vector3 from, Vector3 to)
	{
		GetComponent<UISprite>().spriteName = "gameScene_item" + itemIndex;
		transform.localPosition = from;
		TweenPosition tween = TweenPosition.Begin(gameObject, 0.6f, to);
		tween.from = from;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "arrived";
	}

	void arrived()
	{
		Destroy(gameObject, 1f);
	}
}
