// Stand-in for NGUI 2.x's tweens: they move their value from `from` to `to` over `duration` on the
// engine's frame clock, then call onFinished and send callWhenFinished to eventReceiver, and stop.
using UnityEngine;

/// <summary>
/// Drives tween components from Update. UITweener advances a factor by deltaTime over duration
/// after any delay, wraps or bounces it for Loop and PingPong, shapes it by the method, and hands
/// it to OnUpdate, where each subclass blends from and to. Begin resets or adds the component, and
/// a non-positive duration lands on the end value at once.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;
	float mFactor;
	float mDirection = 1f;
	float mStartTime = -1f;

	public float factor { get { return mFactor; } }

	void OnEnable() { mStartTime = -1f; }

	void Update()
	{
		if (mStartTime < 0f) mStartTime = Time.time + delay;
		if (Time.time < mStartTime) return;
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += step * mDirection;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}
		if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		} else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float v = Mathf.Clamp01(factor);
		// These are quadratic curves here, whereas NGUI's tweener shapes ease-in and ease-out with
		// sine curves, so the in-between values differ.
		if (method == Method.EaseIn) v = v * v;
		else if (method == Method.EaseOut) v = 1f - (1f - v) * (1f - v);
		else if (method == Method.EaseInOut) v = v < 0.5f ? 2f * v * v : 1f - 2f * (1f - v) * (1f - v);
		OnUpdate(v, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		mStartTime = -1f;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		mStartTime = -1f;
		Sample(mFactor, false);
	}

	public void Toggle() { Play(mDirection < 0f); }

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mDirection = 1f;
		comp.mFactor = 0f;
		comp.mStartTime = -1f;
		comp.duration = duration;
		comp.delay = 0f;
		comp.style = Style.Once;
		comp.onFinished = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>Fades the widget or panel on the same object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha {
		get {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p.alpha : 1f;
		}
		set {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = from * (1f - factor) + to * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.delay = delay;
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}
