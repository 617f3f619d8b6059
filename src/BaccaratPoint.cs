using UnityEngine;

/// <summary>The point of the player's (0) or the banker's (1) hand, shown beside the cards.</summary>
public class BaccaratPoint : MonoBehaviour
{
	/// <summary>Places the point on its side; unless at once (a round rebuilt on joining), it pops in.</summary>
	public void showPoint(int side, int point, bool atOnce)
	{
		transform.localPosition = side == 0 ? BaccaratGameConfigs.playerPointPos : BaccaratGameConfigs.bankerPointPos;
		changePoint(point);
		if (!atOnce) {
			Vector3 scale = transform.localScale;
			TweenScale.Begin(gameObject, 0.3f, scale).from = Vector3.zero;
		}
	}

	/// <summary>The point after the third card.</summary>
	public void changePoint(int point)
	{
		UISprite sprite = GetComponent<UISprite>();
		sprite.spriteName = "BJL_point" + point;
		sprite.MakePixelPerfect();
	}
}
