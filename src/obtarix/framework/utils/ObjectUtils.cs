using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace obtarix.framework.utils
{
	/// <summary>
	/// Copies decoded JSON (a Hashtable) onto objects by member name, converting each value to the
	/// member's type. A map names, for each source key, the member it goes to.
	/// </summary>
	public static class ObjectUtils
	{
		/// <summary>Copies every key of the source to the member of the same name.</summary>
		public static void copyValues(object source, object target)
		{
			copyValues(source, target, null, true);
		}

		/// <summary>
		/// Copies each mapped key to its member; with copyUnmapped, keys that the map does not
		/// name go to the member of their own name.
		/// </summary>
		public static void copyValues(object source, object target, Hashtable map, bool copyUnmapped)
		{
			IDictionary data = source as IDictionary;
			if (data == null || target == null) {
				return;
			}
			foreach (DictionaryEntry e in data) {
				string key = e.Key.ToString();
				string member = map != null && map.ContainsKey(key) ? map[key].ToString() : (copyUnmapped ? key : null);
				if (member != null) {
					setMember(target, member, e.Value);
				}
			}
		}

		/// <summary>The map that copies each public property of the template to itself.</summary>
		public static Hashtable getMapList(object template)
		{
			Hashtable map = new Hashtable();
			foreach (PropertyInfo p in template.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				if (p.CanWrite && p.GetIndexParameters().Length == 0) {
					map[p.Name] = p.Name;
				}
			}
			return map;
		}

		/// <summary>A list of new itemType objects, one for each Hashtable of the items.</summary>
		public static ArrayList replaceArrayItems(ArrayList items, Type itemType, Hashtable map)
		{
			ArrayList list = new ArrayList();
			if (items == null) {
				return list;
			}
			foreach (object item in items) {
				object o = Activator.CreateInstance(itemType);
				copyValues(item, o, map, false);
				list.Add(o);
			}
			return list;
		}

		public static BetterList<T> replaceArrayItems<T>(ArrayList items, Hashtable map) where T : new()
		{
			BetterList<T> list = new BetterList<T>();
			foreach (object o in replaceArrayItems(items, typeof(T), map)) {
				list.Add((T)o);
			}
			return list;
		}

		/// <summary>Sets a property or field by name, whatever its access; false when there is none.</summary>
		public static bool setMember(object target, string name, object value)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, flags);
			if (p != null && p.CanWrite) {
				p.SetValue(target, convert(value, p.PropertyType), null);
				return true;
			}
			FieldInfo f = t.GetField(name, flags);
			if (f != null) {
				f.SetValue(target, convert(value, f.FieldType));
				return true;
			}
			return false;
		}

		/// <summary>Converts a decoded value to the type: numbers, strings, bools and enums.</summary>
		public static object convert(object value, Type type)
		{
			if (value == null) {
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type.IsInstanceOfType(value)) {
				return value;
			}
			if (type == typeof(string)) {
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (type.IsEnum) {
				return Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
			}
			if (type == typeof(bool) && value is string) {
				string s = (string)value;
				return s == "1" || s.ToLower() == "true";
			}
			if (value is string && ((string)value).Length == 0 && type.IsValueType) {
				return Activator.CreateInstance(type);
			}
			if (value is string && (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte))) {
				return Convert.ChangeType(decimal.Parse((string)value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
