// The user's actions, as NGUI would send them from a touch or a key, a key of the device, and a
// print of the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs one command line; returns the frame-clock time to wait until, or -1 to quit.</summary>
	public static float Run(string line, float now)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return now;
		string verb = parts[0].ToLowerInvariant();
		string target = parts.Length > 1 ? parts[1] : null;
		string rest = parts.Length > 2 ? parts[2] : "";
		Console.WriteLine("> " + line.Trim());
		switch (verb) {
			case "quit":
				return -1f;
			case "wait":
				return now + (target == null ? 1f : float.Parse(target, CultureInfo.InvariantCulture));
			case "log":
				Debug.output = target == "on" ? Console.Out : null;
				return now;
			case "print":
				if (target != null && Find(target) == null) Console.WriteLine("  no active object " + target);
				else Console.Write(Print(target == null ? null : Find(target)));
				return now;
			case "key":
				// The key is down for one frame (Escape is Android's back key).
				KeyCode key;
				if (target == null || !Enum.TryParse(target, true, out key)) {
					Console.WriteLine("  unknown key " + target);
					return now;
				}
				Input.keysDown.Add(key);
				Engine.Step();
				Input.keysDown.Remove(key);
				return now;
			case "find":
				// The text is the rest of the line, spaces and all.
				string sought = line.Trim().Substring(4).Trim();
				foreach (GameObject go in All()) {
					string text = Text(go);
					if (go.name.Contains(sought) || (text != null && text.Contains(sought))) Console.WriteLine("  " + Path(go) + (text == null ? "" : "  \"" + text + "\""));
				}
				return now;
		}
		GameObject go1 = target == null ? null : Find(target);
		if (go1 == null) {
			Console.WriteLine("  no active object " + target);
			return now;
		}
		bool done;
		switch (verb) {
			case "click": done = UICamera.Click(go1); break;
			case "type": done = UICamera.Type(go1, rest); break;
			case "check": done = UICamera.Check(go1, rest == "on"); break;
			default: Console.WriteLine("  unknown command " + verb); return now;
		}
		if (!done) Console.WriteLine("  " + target + " does not take the " + verb);
		return now;
	}

	/// <summary>An active object by name or path; in "name@n/path" name@n is the n-th (from 0) so named, in print order.</summary>
	static GameObject Find(string name)
	{
		int at = name.IndexOf('@');
		if (at < 0 && GameObject.Find(name) != null) return GameObject.Find(name);
		string[] rest = at < 0 ? new[] { "0" } : name.Substring(at + 1).Split(new[] { '/' }, 2);
		int n;
		if (!int.TryParse(rest[0], out n)) return null;
		if (at >= 0) name = name.Substring(0, at);
		foreach (GameObject g in All()) {
			if (!g.activeInHierarchy || (g.name != name && !Path(g).EndsWith("/" + name)) || n-- > 0) continue;
			Transform t = rest.Length > 1 ? g.transform.Find(rest[1]) : g.transform;
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
		return null;
	}

	static IEnumerable<GameObject> All()
	{
		foreach (GameObject root in Engine.Roots())
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) yield return t.gameObject;
	}

	static string Path(GameObject go)
	{
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	/// <summary>The text a label, sys-font label or input on the object shows.</summary>
	static string Text(GameObject go)
	{
		// The first that is not empty: a widget may carry a label, a sys-font label and an input.
		string text = null;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) text = label.text;
		UISysFontLabel sys = go.GetComponent<UISysFontLabel>();
		if (string.IsNullOrEmpty(text) && sys != null) text = sys.Text;
		UIInput input = go.GetComponent<UIInput>();
		if (string.IsNullOrEmpty(text) && input != null) text = input.text;
		return text;
	}

	/// <summary>The active objects under root (or the scene), indented, with their text and [sprite].</summary>
	public static string Print(GameObject root)
	{
		StringBuilder b = new StringBuilder();
		b.AppendLine("scene " + Application.loadedLevelName);
		if (root != null) PrintTree(b, root, 1);
		else foreach (GameObject go in Engine.Roots()) if (go.activeInHierarchy) PrintTree(b, go, 1);
		return b.ToString();
	}

	static void PrintTree(StringBuilder b, GameObject go, int depth)
	{
		string text = Text(go);
		b.Append(new string(' ', depth * 2)).Append(go.name);
		if (!string.IsNullOrEmpty(text)) b.Append("  \"").Append(text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) b.Append("  [").Append(sprite.spriteName).Append(']');
		b.AppendLine();
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) PrintTree(b, child.gameObject, depth + 1);
	}
}
