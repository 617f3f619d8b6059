using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls a method after a number of frames (Add) or seconds (AddTime). A call whose owner has
/// been destroyed is dropped; with unique, a call already waiting for the same method and owner
/// is replaced.
/// </summary>
public static class FrameDelayCall
{
	public delegate void DelayCall();

	public class CallObj
	{
		public DelayCall call;
		public MonoBehaviour owner;
		public bool hasOwner;
		public int frame;
		public float time;
	}

	class Runner : MonoBehaviour
	{
		void Update()
		{
			foreach (CallObj c in calls.ToArray()) {
				if (!calls.Contains(c) || Time.frameCount < c.frame || Time.time < c.time) {
					continue;
				}
				calls.Remove(c);
				if (!c.hasOwner || c.owner != null) {
					c.call();
				}
			}
		}
	}

	static readonly List<CallObj> calls = new List<CallObj>();
	static Runner runner;

	public static CallObj Add(DelayCall call, int frames, MonoBehaviour owner = null, bool unique = false, bool unscaled = false)
	{
		return Queue(call, owner, unique, Time.frameCount + frames, 0f);
	}

	public static CallObj AddTime(DelayCall call, int seconds, MonoBehaviour owner = null)
	{
		return Queue(call, owner, false, 0, Time.time + seconds);
	}

	public static void remove(CallObj obj)
	{
		calls.Remove(obj);
	}

	static CallObj Queue(DelayCall call, MonoBehaviour owner, bool unique, int frame, float time)
	{
		if (runner == null) {
			calls.Clear();
			GameObject go = new GameObject("_FrameDelayCall");
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		if (unique) {
			calls.RemoveAll(c => c.call == call && c.owner == owner);
		}
		CallObj obj = new CallObj { call = call, owner = owner, hasOwner = owner != null, frame = frame, time = time };
		calls.Add(obj);
		return obj;
	}
}
