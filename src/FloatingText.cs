using UnityEngine;

/// <summary>
/// A text that rises from a target (FlotingTextDriver makes one a tap) along its TweenPosition,
/// and goes when the tween ends.
/// </summary>
public class FloatingText : MonoBehaviour
{
	public UILabel label;

	GameObject target;
	Transform spawnParent;
	TweenPosition tween;

	/// <summary>Whether the text moves with its target (it then hangs under it).</summary>
	public bool FollowTarget
	{
		set { transform.parent = value ? target.transform : spawnParent; }
	}

	public TweenPosition TPosition
	{
		get { return tween; }
	}

	/// <summary>Puts the text at the target, under parent, at the given scale.</summary>
	public void SpawnAt(GameObject target, Vector3 scale, Transform parent)
	{
		spawnParent = parent;
		transform.parent = parent;
		transform.position = target.transform.position;
		transform.localScale = scale;
		tween = TweenPosition.Begin(gameObject, 1f, transform.localPosition);
		tween.onFinished = delegate(UITweener t) { Destroy(gameObject); };
	}

	public void Init(string text, Color color, GameObject target)
	{
		this.target = target;
		label.text = text;
		label.color = color;
	}
}
