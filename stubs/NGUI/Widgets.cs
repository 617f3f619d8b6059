// Stand-in for NGUI 2.x (the UI library the project is written against): widgets, panels, atlases,
// grids and tables keep their state (text, sprite name, colour, alpha, depth, clip range) and call
// back the way the project's scripts expect. Nothing is drawn or laid out.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Imitates NGUI's widgets, panels, atlases, layout helpers and utilities as state holders whose
/// properties return what was set. UIGrid still places its children in cells. BetterList keeps a
/// growable array with a separate count.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public Transform cachedTransform { get { return transform; } }
	public virtual Vector2 relativeSize { get { return Vector2.one; } }
	public Vector2 pivotOffset { get { return Vector2.zero; } }
	/// <summary>
	/// Both do nothing here, whereas NGUI's versions resize the widget to its pixel size and flag
	/// it for rebuilding.
	/// </summary>
	public virtual void MakePixelPerfect() { }
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mMaxLineWidth;
	[SerializeField] int mMaxLineCount;
	[SerializeField] bool mMultiline = true;
	[SerializeField] bool mEncoding = true;
	[SerializeField] bool mPassword;
	[SerializeField] Effect mEffectStyle;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	/// <summary>The same text, under the spelling the project also uses.</summary>
	public string Text { get { return text; } set { text = value; } }
	public UIFont font { get { return mFont; } set { mFont = value; } }
	public int lineWidth { get { return mMaxLineWidth; } set { mMaxLineWidth = value; } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
	public bool multiLine { get { return mMultiline; } set { mMultiline = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
	public bool password { get { return mPassword; } set { mPassword = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	/// <summary>
	/// This returns the raw text, whereas NGUI gives the text after wrapping it to the line width
	/// and line count.
	/// </summary>
	public string processedText { get { return mText; } }
}

public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] List<Sprite> sprites = new List<Sprite>();
	public Material spriteMaterial;

	public List<Sprite> spriteList { get { return sprites; } set { sprites = value; } }

	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in sprites) if (s.name == name) return s;
		return null;
	}
}

public class UIFont : MonoBehaviour
{
	public int size = 16;
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture {
		get { return mTexture ?? (mMat != null ? mMat.mainTexture : null); }
		set { mTexture = value; if (mMat != null) mMat.mainTexture = value; }
	}
}

public class UIPanel : MonoBehaviour
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }

	public Clipping clipping;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] float mAlpha = 1f;
	public int depth;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public float alpha { get { return mAlpha; } set { mAlpha = value; } }
	public Transform cachedTransform { get { return transform; } }
	/// <summary>
	/// This does nothing here, whereas NGUI rebuilds the panel's draw calls.
	/// </summary>
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
	/// <summary>
	/// These are settings only, whereas NGUI's root rescales its transform to fit the screen
	/// height.
	/// </summary>
	public Scaling scalingStyle = Scaling.FixedSize;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}

/// <summary>Keeps the children's order; positions are not computed.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	/// <summary>
	/// Reposition here ignores this flag, whereas NGUI's grid orders its children by name when it
	/// is set.
	/// </summary>
	public bool sorted;
	public bool hideInactive = true;

	public void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		foreach (Transform t in transform) {
			if (hideInactive && !t.gameObject.activeSelf) continue;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z)
				: new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	void Update() { if (repositionNow) Reposition(); }
}

public class UITable : MonoBehaviour
{
	public int columns;
	public bool repositionNow;
	public bool sorted;
	/// <summary>
	/// This only clears the flag, whereas NGUI's table lays its children out in rows and columns.
	/// </summary>
	public void Reposition() { repositionNow = false; }
	void Update() { if (repositionNow) Reposition(); }
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public float momentumAmount = 35f;
	public Vector3 currentMomentum = Vector3.zero;
	public OnDragFinished onDragFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public void ResetPosition() { currentMomentum = Vector3.zero; }
	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	/// <summary>Moves the panel to the position at once.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		go.transform.localPosition = pos;
		return sp;
	}
}

public class UIScrollBar : MonoBehaviour
{
	public float barSize = 1f;
	public float scrollValue;
}

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public float maxWidth;
	public int maxEntries = 50;
	readonly List<string> lines = new List<string>();

	public void Add(string text)
	{
		lines.Add(text);
		if (lines.Count > maxEntries) lines.RemoveAt(0);
		if (textLabel != null) textLabel.text = string.Join("\n", lines);
	}

	public void Clear() { lines.Clear(); if (textLabel != null) textLabel.text = ""; }
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	/// <summary>
	/// This is empty here, and nothing steps through the sprite frames in this stub.
	/// </summary>
	public void Reset() { }
}

public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	void Grow()
	{
		T[] n = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
		if (buffer != null && size > 0) Array.Copy(buffer, n, size);
		buffer = n;
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		Array.Copy(buffer, index, buffer, index + 1, size - index);
		buffer[index] = item;
		++size;
	}

	public bool Contains(T item)
	{
		for (int i = 0; i < size; ++i) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return true;
		return false;
	}

	public bool Remove(T item)
	{
		for (int i = 0; i < size; ++i)
			if (EqualityComparer<T>.Default.Equals(buffer[i], item)) { RemoveAt(i); return true; }
		return false;
	}

	public void RemoveAt(int index)
	{
		if (index < 0 || index >= size) return;
		--size;
		Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public T Pop() { return size > 0 ? buffer[--size] : default(T); }
	public void Clear() { size = 0; }
	public void Release() { size = 0; buffer = null; }

	public T[] ToArray()
	{
		T[] a = new T[size];
		if (size > 0) Array.Copy(buffer, a, size);
		return a;
	}

	public void Sort(Comparison<T> comparer)
	{
		if (size > 0) Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer));
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (go != null && parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		GameObject child = AddChild(go);
		// Named as NGUI names a widget: the type without its "UI" ("Texture", "Sprite", "Label").
		child.name = typeof(T).Name.StartsWith("UI") ? typeof(T).Name.Substring(2) : typeof(T).Name;
		return child.AddComponent<T>();
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent) {
			T c = t.gameObject.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) {
			go.SetActive(true);
			foreach (Transform t in go.transform) SetActive(t.gameObject, true);
		} else go.SetActive(false);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform t in go.transform) SetActive(t.gameObject, state);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform t in go.transform) SetLayer(t.gameObject, layer);
	}

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	public static void DestroyImmediate(UnityEngine.Object obj)
	{
		if (obj != null) UnityEngine.Object.DestroyImmediate(obj);
	}

	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Engine.Roots()) go.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUIMath
{
	/// <summary>
	/// This always returns empty bounds at the origin here, whereas NGUI measures the widgets under
	/// the transform.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t) { return new Bounds(Vector3.zero, Vector3.zero); }

	public static Color HexToColor(uint val)
	{
		return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
	}
}

public static class NGUIDebug
{
	public static void Log(string text) { Debug.Log(text); }
}

/// <summary>
/// The language table: choosing a language loads its file by the language's name (Resources/&lt;name&gt;.txt
/// of the program, shipped from src/Resources), one "key = text" a line; a key it lacks reads as itself.
/// </summary>
public class Localization : MonoBehaviour
{
	static Localization mInstance;
	public string startingLanguage = "English";
	string mLanguage;
	public readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance {
		get {
			if (mInstance == null) {
				mInstance = UnityEngine.Object.FindObjectOfType<Localization>();
				if (mInstance == null) {
					GameObject go = new GameObject("_Localization");
					UnityEngine.Object.DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	public string currentLanguage {
		get { return mLanguage ?? startingLanguage; }
		set {
			if (mLanguage == value) return;
			mLanguage = value;
			mDictionary.Clear();
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", value + ".txt");
			if (!System.IO.File.Exists(file)) return;
			foreach (string line in System.IO.File.ReadAllLines(file)) {
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith("//")) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
	}

	public string Get(string key)
	{
		string v;
		return key != null && mDictionary.TryGetValue(key, out v) ? v : key;
	}

	public static string Localize(string key) { return instance.Get(key); }
}
