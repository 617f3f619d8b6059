using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using obtarix.framework.utils;

namespace obtarix.framework.data.binding
{
	public enum BindingMode { ONE_WAY }

	/// <summary>
	/// Keeps members of a target in step with properties of a DependencyObject: the map names, for
	/// each source property, the target member (a property, often a write-only setter, or a
	/// field) that receives its value, at once and on every change.
	/// </summary>
	public static class Binding
	{
		class Link
		{
			public DependencyObject source;
			public object target;
			public Hashtable map;
			public EventCallback callback;
		}

		static readonly List<Link> links = new List<Link>();

		public static void bind(DependencyObject source, object target, Hashtable map)
		{
			bind(source, target, map, BindingMode.ONE_WAY, null);
		}

		public static void bind(DependencyObject source, object target, Hashtable map, BindingMode mode)
		{
			bind(source, target, map, mode, null);
		}

		public static void bind(DependencyObject source, object target, Hashtable map, BindingMode mode, object[] args)
		{
			if (source == null || target == null) {
				return;
			}
			Link link = new Link { source = source, target = target, map = map };
			link.callback = delegate(DependencyPropertyChangeEvent e) {
				if (map.ContainsKey(e.key)) {
					push(link, e.key);
				}
			};
			links.Add(link);
			source.addEventListener("change", link.callback);
			foreach (DictionaryEntry entry in map) {
				push(link, (string)entry.Key);
			}
		}

		public static void unbind(DependencyObject source, object target)
		{
			foreach (Link link in links.ToArray()) {
				if (link.source == source && link.target == target) {
					source.removeEventListener("change", link.callback);
					links.Remove(link);
				}
			}
		}

		static void push(Link link, string property)
		{
			UnityEngine.Object unityTarget = link.target as UnityEngine.Object;
			if (!ReferenceEquals(unityTarget, null) && unityTarget == null) {
				unbind(link.source, link.target);
				return;
			}
			PropertyInfo p = link.source.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance);
			if (p == null || !p.CanRead) {
				return;
			}
			ObjectUtils.setMember(link.target, link.map[property].ToString(), p.GetValue(link.source, null));
		}
	}
}
