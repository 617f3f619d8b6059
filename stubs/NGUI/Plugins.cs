// Stand-ins for the UI plugins the project uses beside NGUI: SysFont's native-font label
// (UISysFontLabel, SysFontText), iTween (moves and scales over the frame clock), FingerGestures
// (its gesture events; no touch screen here, so nothing raises them) and unity-webview's
// WebViewObject (keeps the page it was asked to show; no browser).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Imitates SysFont, iTween, FingerGestures and a web view by keeping their values: the labels
/// store text, iTween moves a transform over Time.time, and WebViewObject records the URL and
/// scripts it is given.
/// </summary>
public class UISysFontLabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] bool mIsMultiLine = true;
	[SerializeField] int mMaxWidthPixels = 2048;
	[SerializeField] int mMaxHeightPixels = 2048;

	public string Text { get { return mText; } set { mText = value ?? ""; } }
	public bool IsMultiLine { get { return mIsMultiLine; } set { mIsMultiLine = value; } }
	public int MaxWidthPixels { get { return mMaxWidthPixels; } set { mMaxWidthPixels = value; } }
	public int MaxHeightPixels { get { return mMaxHeightPixels; } set { mMaxHeightPixels = value; } }
}

public class SysFontText : MonoBehaviour
{
	[SerializeField] string mText = "";
	public string Text { get { return mText; } set { mText = value ?? ""; } }
}

public class iTween : MonoBehaviour
{
	public static class Defaults
	{
		public static bool isLocal;
	}

	string kind;
	Vector3 from, to;
	bool local;
	float start, time;
	bool paused;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, "move", position, time, Defaults.isLocal); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "scale", scale, time, true); }
	/// <summary>
	/// Only position, time and islocal are read, so other iTween arguments such as delay, easetype
	/// or oncomplete are ignored.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", (Vector3)args["position"], Time(args), Local(args)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", (Vector3)args["scale"], Time(args), true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", (Vector3)args["rotation"], Time(args), Local(args)); }

	public static void Resume(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.paused = false;
	}

	static float Time(Hashtable args) { return args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f; }
	static bool Local(Hashtable args) { return args.ContainsKey("islocal") ? (bool)args["islocal"] : Defaults.isLocal; }

	static void Launch(GameObject target, string kind, Vector3 to, float time, bool local)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) DestroyImmediate(old);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.to = to;
		t.local = local;
		t.time = time;
		t.start = UnityEngine.Time.time;
		t.from = t.Value();
		if (time <= 0f) t.Apply(1f);
	}

	Vector3 Value()
	{
		if (kind == "scale") return transform.localScale;
		if (kind == "rotate") return local ? transform.localEulerAngles : transform.eulerAngles;
		return local ? transform.localPosition : transform.position;
	}

	void Apply(float f)
	{
		// The blend is linear here, unlike iTween's default easeOutExpo.
		Vector3 v = from + (to - from) * f;
		if (kind == "scale") transform.localScale = v;
		else if (kind == "rotate") { if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; }
		else if (local) transform.localPosition = v;
		else transform.position = v;
		if (f >= 1f) Destroy(this);
	}

	void Update()
	{
		if (paused) return;
		Apply(time <= 0f ? 1f : Mathf.Clamp01((UnityEngine.Time.time - start) / time));
	}
}

public static class FingerGestures
{
	public delegate void FingerDragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event FingerDragMoveEventHandler OnDragMove;
	public static event FingerDragMoveEventHandler OnTwoFingerDragMove;
	public static event PinchMoveEventHandler OnPinchMove;
}

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback callback;
	public string url;
	public bool visible;
	public readonly List<string> evaluated = new List<string>();

	public void Init(Callback cb) { callback = cb; }
	public void LoadURL(string url) { this.url = url; Debug.Log("WebViewObject.LoadURL " + url); }
	public void EvaluateJS(string js) { evaluated.Add(js); }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool v) { visible = v; }
}
