// Stand-in for the Unity 4 player loop (not a Unity API): the frame clock that tests and the host
// step, the messages it sends to MonoBehaviours by reflection (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, Destroy at the end of the frame,
// Instantiate, and Application.LoadLevel handing the scene name to the loader a host registers.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every registered scene object, coroutine, invoke and pending destroy in static lists,
	/// and Step drives them in a fixed order each frame: posted actions, due timed destroys queued
	/// for the end of the frame, Start repeated until no further behaviour starts, Update, invokes,
	/// coroutines, LateUpdate, end-of-frame coroutines, queued destroys, then any requested level.
	/// Build and Clone raise deferDepth so that Awake and OnEnable wait in pendingAwake until the
	/// outermost build ends. Awake, OnEnable and OnDisable follow activation changes, found by
	/// comparing the active subtree before and after a change. Messages are looked up by reflection
	/// and cached per type and name.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> endOfFrameDestroys = new List<Object>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static int deferDepth;
		static string pendingLevel;
		internal static bool buildingAsset;

		/// <summary>The host's scene table: builds the root objects of the named scene.</summary>
		public static Action<string> sceneLoader;

		/// <summary>Every level the code asked Application.LoadLevel for, in order.</summary>
		public static readonly List<string> levelRequests = new List<string>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && !go.destroyed) yield return go;
		}

		/// <summary>The scene's root objects, in creation order.</summary>
		public static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) roots.Add(go);
			return roots;
		}

		/// <summary>Runs an action on the main thread at the start of the next frame.</summary>
		public static void Post(Action action) { posted.Enqueue(action); }

		/// <summary>Builds objects whose fields are set before their Awake runs, as a scene or prefab is loaded.</summary>
		public static void Build(Action build)
		{
			deferDepth++;
			try {
				build();
			} finally {
				deferDepth--;
				if (deferDepth == 0) FlushAwake();
			}
		}

		/// <summary>Builds an asset (a prefab): objects that are not in the scene and get no messages.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			bool was = buildingAsset;
			buildingAsset = true;
			try {
				return build();
			} finally {
				buildingAsset = was;
			}
		}

		static void FlushAwake()
		{
			while (pendingAwake.Count > 0) {
				MonoBehaviour[] list = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (MonoBehaviour mb in list) Activate(mb);
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (deferDepth > 0) {
				if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb);
				return;
			}
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) {
				mb.onEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.onEnableCalled) {
				mb.onEnableCalled = false;
				Call(mb, "OnDisable");
			}
			StopCoroutines(mb, c => true);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.gameObject.inScene) Activate(mb);
		}

		internal static List<GameObject> ActiveSubtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			if (!go.inScene) return list;
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy) list.Add(t.gameObject);
			return list;
		}

		internal static void ActivationChanged(GameObject go, List<GameObject> before)
		{
			if (!go.inScene) return;
			List<GameObject> after = ActiveSubtree(go);
			foreach (GameObject g in before)
				if (!after.Contains(g))
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) Deactivate((MonoBehaviour)c);
			foreach (GameObject g in after)
				if (!before.Contains(g))
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) Activate((MonoBehaviour)c);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled && !mb.onEnableCalled) {
				mb.onEnableCalled = true;
				Call(mb, "OnEnable");
			} else if (!mb.enabled && mb.onEnableCalled) {
				mb.onEnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		// ---- messages by reflection ----

		static MethodInfo[] Methods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static MethodInfo Pick(MethodInfo[] methods, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in methods) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				if (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null
					: ps[0].ParameterType.IsInstanceOfType(value)) { if (one == null) one = m; }
			}
			if (value != null && one != null) return one;
			return none ?? one;
		}

		/// <summary>Calls a method of the component by name, whatever its access; logs what it throws.</summary>
		internal static object InvokeMethod(Component target, string name, object value, bool returnValue)
		{
			MethodInfo m = Pick(Methods(target.GetType(), name), value);
			if (m == null) return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			foreach (MethodInfo m in ms) {
				if (m.GetParameters().Length != 0) continue;
				try {
					object r = m.Invoke(mb, null);
					if (r is IEnumerator && (name == "Start" || name == "Awake")) StartCoroutine(mb, (IEnumerator)r, name);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException ?? e);
				}
				return;
			}
		}

		/// <summary>Sends a message to every MonoBehaviour of the object; true when one had the method.</summary>
		internal static bool Deliver(GameObject go, string name, object value)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray()) {
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				if (Pick(Methods(c.GetType(), name), value) == null) continue;
				found = true;
				InvokeMethod(c, name, value, false);
			}
			return found;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
					if (x != null && (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x)) t = x;
				if (t != null) break;
			}
			typeCache[name] = t;
			return t;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return invokes.Exists(i => i.owner == (object)mb && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray()) {
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.time > Time.time || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.rate > 0f) i.time += i.rate; else invokes.Remove(i);
				InvokeMethod(i.owner, i.method, null, false);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (owner == null || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			c.waitUntil = 0f;
			c.waitFor = null;
			c.waitWWW = null;
			c.endOfFrame = false;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.done) {
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object y = c.routine.Current;
			// A yield of WaitForFixedUpdate, like null or any value not matched below, resumes at
			// the next frame's coroutine pass after Update; in Unity, WaitForFixedUpdate resumes
			// after the physics step.
			c.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame) c.endOfFrame = true;
			else if (y is Coroutine) c.waitFor = (Coroutine)y;
			else if (y is WWW) c.waitWWW = (WWW)y;
			else if (y is IEnumerator) c.waitFor = StartCoroutine(c.owner, (IEnumerator)y, null);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.endOfFrame != endOfFrame) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (!endOfFrame) {
					if (Time.frameCount < c.resumeFrame || Time.time < c.waitUntil) continue;
					if (c.waitFor != null && !c.waitFor.done) continue;
					if (c.waitWWW != null && !c.waitWWW.isDone) continue;
				}
				Advance(c);
			}
		}

		// ---- Destroy and Instantiate ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!obj.destroyQueued) { obj.destroyQueued = true; endOfFrameDestroys.Add(obj); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.inScene) DeactivateAll(ActiveSubtree(go));
				foreach (Transform t in go.transform.SelfAndDescendants())
					foreach (Component c in t.gameObject.components.ToArray()) KillComponent(c);
				foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.destroyed = true;
				go.transform.Detach();
				objects.RemoveAll(o => o.destroyed);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null) Deactivate(mb);
				KillComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DeactivateAll(List<GameObject> before)
		{
			foreach (GameObject g in before)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Deactivate((MonoBehaviour)c);
		}

		static void KillComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed) {
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			bool wasAsset = buildingAsset;
			buildingAsset = false;
			deferDepth++;
			try {
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				foreach (Transform t in copy.transform.SelfAndDescendants())
					foreach (Component c in t.gameObject.components)
						if (c is MonoBehaviour) pendingAwake.Add((MonoBehaviour)c);
			} finally {
				buildingAsset = wasAsset;
				deferDepth--;
				if (deferDepth == 0) FlushAwake();
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(go);
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies what Unity serializes: public or [SerializeField] fields of plain values,
		/// engine objects (pointed at their copies inside the clone), arrays and lists of them.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = f.GetValue(from);
					object copy;
					if (CopyValue(f.FieldType, v, map, out copy)) f.SetValue(to, copy);
				}
			}
		}

		static bool CopyValue(Type type, object v, Dictionary<Object, Object> map, out object copy)
		{
			copy = v;
			if (v == null) return !type.IsValueType && !typeof(Delegate).IsAssignableFrom(type);
			if (type.IsValueType || type == typeof(string)) return true;
			if (v is Object) {
				Object mapped;
				if (map.TryGetValue((Object)v, out mapped)) copy = mapped;
				return true;
			}
			if (type.IsArray) {
				Array a = (Array)v;
				Type et = type.GetElementType();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e;
					if (!CopyValue(et, a.GetValue(i), map, out e)) return false;
					n.SetValue(e, i);
				}
				copy = n;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				Type et = type.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) {
					object e;
					if (!CopyValue(et, x, map, out e)) return false;
					n.Add(e);
				}
				copy = n;
				return true;
			}
			// A field whose value is an object of any other class is left as the new component's
			// constructor set it; Unity also copies the fields of classes marked [Serializable].
			return false;
		}

		// ---- the frame ----

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt = 1f / 60f)
		{
			// No FixedUpdate message and no physics step run in this frame, unlike Unity's player
			// loop, which calls FixedUpdate at a fixed time step.
			Time.Advance(dt);
			Action a;
			while (posted.TryDequeue(out a)) {
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
			foreach (KeyValuePair<Object, float> d in timedDestroys.ToArray())
				if (d.Value <= Time.time) { timedDestroys.Remove(d); QueueDestroy(d.Key, 0f); }
			List<MonoBehaviour> all = Behaviours();
			bool startedAny = true;
			while (startedAny) {
				startedAny = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (Runs(mb) && !mb.started) { mb.started = true; startedAny = true; Call(mb, "Start"); }
			}
			foreach (MonoBehaviour mb in all) if (Runs(mb) && mb.started) Call(mb, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
			RunCoroutines(true);
			Object[] doomed = endOfFrameDestroys.ToArray();
			endOfFrameDestroys.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			if (pendingLevel != null) LoadPendingLevel();
		}

		/// <summary>Runs frames of dt seconds until the condition holds or the frame clock has run for seconds.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds, float dt = 1f / 30f)
		{
			float end = Time.time + seconds;
			while (!condition()) {
				if (Time.time >= end) return false;
				Step(dt);
			}
			return true;
		}

		/// <summary>Runs frames of dt seconds for a span of the frame clock.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			float end = Time.time + seconds;
			while (Time.time < end) Step(dt);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void LoadLevel(string name)
		{
			levelRequests.Add(name);
			if (sceneLoader == null) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
		}

		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in Roots())
				if (!root.dontDestroyOnLoad) DestroyNow(root);
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			Build(() => sceneLoader(name));
		}

		/// <summary>Destroys every object and clears the clock, the queues and the loader (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject root in Roots()) {
				try { DestroyNow(root); } catch (Exception e) { Debug.LogException(e); }
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			timedDestroys.Clear();
			endOfFrameDestroys.Clear();
			pendingAwake.Clear();
			levelRequests.Clear();
			Action a;
			while (posted.TryDequeue(out a)) { }
			deferDepth = 0;
			pendingLevel = null;
			sceneLoader = null;
			buildingAsset = false;
			Application.loadedLevelName = "";
			Time.Reset();
			Resources.Reset();
			Debug.errors.Clear();
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal int resumeFrame;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal WWW waitWWW;
		internal bool endOfFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }
}
