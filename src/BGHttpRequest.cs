using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void HttpRequestCallBack(object data);

/// <summary>
/// Asynchronous GET requests over the engine's WWW. The reply reaches its target on the main
/// thread in a later frame: the text (TEXT) or the texture (IMAGE) with the request's tag, or
/// requestFail with the tag on an error or when the timeout passes. A cancelled request, or one
/// whose target has been destroyed, is never called back.
/// </summary>
public static class BGHttpRequest
{
	public enum RequestType { TEXT, IMAGE }

	class Request
	{
		public int id;
		public WWW www;
		public RequestType type;
		public float deadline;
		public BGIRequestResult target;
		public int tag;
		public HttpRequestCallBack callback;
	}

	class Runner : MonoBehaviour
	{
		void Update()
		{
			foreach (Request r in requests.ToArray()) {
				bool timedOut = Time.realtimeSinceStartup > r.deadline;
				if (!r.www.isDone && !timedOut) {
					continue;
				}
				requests.Remove(r);
				bool ok = r.www.isDone && string.IsNullOrEmpty(r.www.error);
				if (!ok) {
					Debug.LogWarning("http request failed: " + r.www.url + " " + (timedOut ? "timeout" : r.www.error));
				}
				deliver(r, ok);
			}
		}
	}

	static readonly List<Request> requests = new List<Request>();
	static Runner runner;
	static int nextId;

	/// <summary>
	/// Starts a request and returns its id for cancelRequest. reload and noCache are the
	/// callers' cache wishes; this client keeps no cache, so every request goes to the server.
	/// </summary>
	public static int newRequest(BGIRequestResult target, RequestType type, string url, int requestTag, float timeout = 20f, bool reload = false, bool noCache = false)
	{
		return start(type, url, timeout, target, requestTag, null);
	}

	/// <summary>Starts a request whose result (text, texture, or null on failure) goes to callback.</summary>
	public static void simpleRequest(HttpRequestCallBack callback, RequestType type, string url, bool reload = false, bool noCache = false)
	{
		start(type, url, 20f, null, 0, callback);
	}

	public static void cancelRequest(int requestId)
	{
		requests.RemoveAll(r => r.id == requestId);
	}

	static int start(RequestType type, string url, float timeout, BGIRequestResult target, int tag, HttpRequestCallBack callback)
	{
		if (runner == null) {
			requests.Clear();
			GameObject go = new GameObject("_BGHttpRequest");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		Request r = new Request {
			id = ++nextId, www = new WWW(url), type = type, deadline = Time.realtimeSinceStartup + timeout,
			target = target, tag = tag, callback = callback
		};
		requests.Add(r);
		return r.id;
	}

	static void deliver(Request r, bool ok)
	{
		UnityEngine.Object owner = r.target as UnityEngine.Object;
		if (!ReferenceEquals(owner, null) && owner == null) {
			return;
		}
		try {
			if (r.callback != null) {
				r.callback(!ok ? null : (r.type == RequestType.IMAGE ? (object)r.www.texture : r.www.text));
			} else if (!ok) {
				r.target.requestFail(r.tag);
			} else if (r.type == RequestType.IMAGE) {
				r.target.requestSuccessedTexture(r.www.texture, r.tag);
			} else {
				r.target.requestSuccessed(r.www.text, r.tag);
			}
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}
}
