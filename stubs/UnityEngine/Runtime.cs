// Stand-in for the Unity 4 engine's services: Time (the frame clock), Application (LoadLevel goes
// through Engine), Screen, Input, Debug (console), PlayerPrefs (in memory for the run), Resources
// (blank placeholders unless a host registers a prefab), textures, materials, colliders, the
// camera and the attributes. No rendering and no device.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static int frames;
		static float now, delta, levelStart;
		public static float time { get { return now; } }
		public static float deltaTime { get { return delta; } }
		public static int frameCount { get { return frames; } }
		/// <summary>
		/// Returns the same frame clock as time, which moves only through Advance; Unity's value
		/// counts real seconds since startup, independent of frames and timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return now; } }
		public static float timeSinceLevelLoad { get { return now - levelStart; } }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float dt) { frames++; delta = dt; now += dt; }
		internal static void LevelLoaded() { levelStart = now; }
		internal static void Reset() { frames = 0; now = delta = levelStart = 0f; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The platform the host runs as (set by the host or a test).</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName = "";
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static string unityVersion { get { return "4.6.0f3"; } }
		public static bool quitRequested;
		public static readonly List<string> openedUrls = new List<string>();

		public static string persistentDataPath {
			get {
				string p = Path.Combine(Path.GetTempPath(), "unity-standin-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static string dataPath { get { return persistentDataPath; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Debug.Log("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 132f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string deviceModel { get { return "Stand-in"; } }
		public static string deviceName { get { return "stand-in"; } }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, RightControl = 305, LeftControl = 306 }

	public enum IMECompositionMode { Auto, On, Off }

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Key-up, mouse buttons, mouse position, touches and typed text are fixed at false, zero
		/// or empty here; only GetKey and GetKeyDown read input, from the keysHeld and keysDown
		/// sets.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static string inputString { get { return ""; } }
		public static string compositionString { get { return ""; } }
		public static Vector2 compositionCursorPos { get; set; }
		public static IMECompositionMode imeCompositionMode { get; set; }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		public string text;
		public bool active;
		public bool done { get { return true; } }
		public bool wasCanceled { get { return false; } }
		public static bool hideInput;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
		{
			return new TouchScreenKeyboard { text = text };
		}
	}

	public static class Debug
	{
		/// <summary>Where the log goes; null keeps it quiet.</summary>
		public static TextWriter output = Console.Out;
		/// <summary>Errors and exceptions logged since the last Engine.Reset.</summary>
		public static readonly List<string> errors = new List<string>();

		static void Write(string level, object message)
		{
			TextWriter w = output;
			if (w != null) w.WriteLine(level + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }

		public static void LogError(object message)
		{
			errors.Add(message == null ? "Null" : message.ToString());
			Write("Error: ", message);
		}

		public static void LogError(object message, Object context) { LogError(message); }

		public static void LogException(Exception e)
		{
			errors.Add(e.ToString());
			Write("Exception: ", e);
		}

		public static void DrawLine(Vector3 a, Vector3 b) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Values live only in the static dictionary for the process, and Save does nothing; Unity
		/// writes PlayerPrefs to persistent storage.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>Lets a host or a test supply the content of a prefab; the builder runs once, as an asset.</summary>
		public static void Register(string path, Func<GameObject> build)
		{
			prefabs[path] = build;
			loaded.Remove(path + "|" + typeof(GameObject).FullName);
		}

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		/// <summary>
		/// A path with no registered prefab still yields a blank placeholder of the requested type,
		/// cached under path and type name; Unity returns null for a path it can't find.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object o;
			if (loaded.TryGetValue(key, out o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Func<GameObject> build;
			if (typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(2, 2) { name = name };
			else if (type == typeof(Material)) o = new Material(Shader.Find("Unlit/Transparent Colored")) { name = name };
			else if (type == typeof(GameObject) || type == typeof(Object)) {
				o = Engine.BuildAsset(() => prefabs.TryGetValue(path, out build) ? build() : new GameObject(name));
			} else if (typeof(Component).IsAssignableFrom(type)) {
				GameObject go = Engine.BuildAsset(() => prefabs.TryGetValue(path, out build) ? build() : new GameObject(name));
				o = go.GetComponent(type) ?? go.AddComponent(type);
			} else {
				o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
			}
			loaded[key] = o;
			return o;
		}

		public static void UnloadUnusedAssets() { }

		internal static void Reset() { loaded.Clear(); prefabs.Clear(); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	/// <summary>A blank texture: its pixels are kept, nothing is drawn.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[Math.Max(0, width * height)];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel = 0)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}

		public Color GetPixel(int x, int y)
		{
			return x < 0 || y < 0 || x >= width || y >= height ? Color.clear : pixels[y * width + x];
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel = 0)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (x + i < width && y + j < height) pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
		}

		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// Returns an empty array, and LoadImage below only checks that the data is non-empty,
		/// without changing size or pixels; Unity encodes and decodes real PNG data and resizes the
		/// texture on load.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new Shader, unlike Unity, which returns null for a shader it can't
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A zero-size box at the transform's position; Unity's bounds cover the collider's real
		/// extent in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float orthographicSize = 1f;
		/// <summary>
		/// Both conversions hand back the point unchanged, while Unity maps it through the camera's
		/// projection and the screen size.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;
		public RequireComponent(Type type) { m_Type0 = type; }
	}
}
