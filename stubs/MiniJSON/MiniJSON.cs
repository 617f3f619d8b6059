// Stand-in for the MiniJSON helper (global class MiniJSON plus MiniJsonExtensions), written from the
// calls in src/. Objects decode to Hashtable, arrays to ArrayList, numbers to double.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class MiniJSON {
	const int MaxDepth = 512;

	/// <summary>Parses JSON text. Returns null for null, empty or malformed text (never throws).</summary>
	public static object jsonDecode(string json) {
		if (string.IsNullOrEmpty(json)) return null;
		try {
			int i = 0;
			bool ok;
			object v = parseValue(json, ref i, 0, out ok);
			skipSpace(json, ref i);
			return ok && i == json.Length ? v : null;
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>Writes a value as JSON text; unknown objects are written as their ToString() string.</summary>
	public static string jsonEncode(object json) {
		StringBuilder sb = new StringBuilder();
		writeValue(sb, json);
		return sb.ToString();
	}

	static void skipSpace(string s, ref int i) {
		while (i < s.Length && (s[i] == ' ' || s[i] == '\t' || s[i] == '\n' || s[i] == '\r')) i++;
	}

	static object parseValue(string s, ref int i, int depth, out bool ok) {
		ok = false;
		skipSpace(s, ref i);
		if (i >= s.Length || depth > MaxDepth) return null;
		char c = s[i];
		if (c == '{') {
			Hashtable h = new Hashtable();
			i++;
			skipSpace(s, ref i);
			if (i < s.Length && s[i] == '}') { i++; ok = true; return h; }
			while (true) {
				skipSpace(s, ref i);
				if (i >= s.Length || s[i] != '"') return null;
				string key = parseString(s, ref i, out ok);
				if (!ok) return null;
				skipSpace(s, ref i);
				if (i >= s.Length || s[i] != ':') { ok = false; return null; }
				i++;
				object v = parseValue(s, ref i, depth + 1, out ok);
				if (!ok) return null;
				h[key] = v;
				skipSpace(s, ref i);
				ok = false;
				if (i >= s.Length) return null;
				if (s[i] == ',') { i++; continue; }
				if (s[i] == '}') { i++; ok = true; return h; }
				return null;
			}
		}
		if (c == '[') {
			ArrayList a = new ArrayList();
			i++;
			skipSpace(s, ref i);
			if (i < s.Length && s[i] == ']') { i++; ok = true; return a; }
			while (true) {
				object v = parseValue(s, ref i, depth + 1, out ok);
				if (!ok) return null;
				a.Add(v);
				skipSpace(s, ref i);
				ok = false;
				if (i >= s.Length) return null;
				if (s[i] == ',') { i++; continue; }
				if (s[i] == ']') { i++; ok = true; return a; }
				return null;
			}
		}
		if (c == '"') return parseString(s, ref i, out ok);
		if (word(s, ref i, "true")) { ok = true; return true; }
		if (word(s, ref i, "false")) { ok = true; return false; }
		if (word(s, ref i, "null")) { ok = true; return null; }
		return parseNumber(s, ref i, out ok);
	}

	static bool word(string s, ref int i, string w) {
		if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0) return false;
		i += w.Length;
		return true;
	}

	static string parseString(string s, ref int i, out bool ok) {
		ok = false;
		StringBuilder sb = new StringBuilder();
		i++;
		while (i < s.Length) {
			char c = s[i++];
			if (c == '"') { ok = true; return sb.ToString(); }
			if (c != '\\') { sb.Append(c); continue; }
			if (i >= s.Length) return null;
			c = s[i++];
			switch (c) {
				case '"': case '\\': case '/': sb.Append(c); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'u':
					int code;
					if (i + 4 > s.Length || !int.TryParse(s.Substring(i, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) return null;
					sb.Append((char)code);
					i += 4;
					break;
				default: return null;
			}
		}
		return null;
	}

	static object parseNumber(string s, ref int i, out bool ok) {
		int start = i;
		if (i < s.Length && s[i] == '-') i++;
		int digits = i;
		while (i < s.Length && char.IsAsciiDigit(s[i])) i++;
		ok = i > digits;
		if (ok && i < s.Length && s[i] == '.') {
			int f = ++i;
			while (i < s.Length && char.IsAsciiDigit(s[i])) i++;
			ok = i > f;
		}
		if (ok && i < s.Length && (s[i] == 'e' || s[i] == 'E')) {
			i++;
			if (i < s.Length && (s[i] == '+' || s[i] == '-')) i++;
			int e = i;
			while (i < s.Length && char.IsAsciiDigit(s[i])) i++;
			ok = i > e;
		}
		if (!ok) return null;
		return double.Parse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static void writeValue(StringBuilder sb, object v) {
		if (v == null) { sb.Append("null"); return; }
		if (v is string) { writeString(sb, (string)v); return; }
		if (v is char) { writeString(sb, v.ToString()); return; }
		if (v is bool) { sb.Append((bool)v ? "true" : "false"); return; }
		if (v is Enum) v = Convert.ChangeType(v, Enum.GetUnderlyingType(v.GetType()), CultureInfo.InvariantCulture);
		if (v is double || v is float) {
			double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
			if (double.IsNaN(d) || double.IsInfinity(d)) sb.Append("null");
			else sb.Append(v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture));
			return;
		}
		if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong || v is decimal) {
			sb.Append(((IFormattable)v).ToString(null, CultureInfo.InvariantCulture));
			return;
		}
		if (v is IDictionary) {
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)v) {
				if (!first) sb.Append(',');
				first = false;
				writeString(sb, Convert.ToString(e.Key, CultureInfo.InvariantCulture));
				sb.Append(':');
				writeValue(sb, e.Value);
			}
			sb.Append('}');
			return;
		}
		if (v is IList) {
			sb.Append('[');
			IList list = (IList)v;
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) sb.Append(',');
				writeValue(sb, list[i]);
			}
			sb.Append(']');
			return;
		}
		writeString(sb, v.ToString() ?? string.Empty);
	}

	static void writeString(StringBuilder sb, string s) {
		sb.Append('"');
		foreach (char c in s) {
			switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}

/// <summary>Extension forms of MiniJSON used by the client.</summary>
public static class MiniJsonExtensions {
	/// <summary>Decodes JSON text; null unless it is a JSON object.</summary>
	public static Hashtable hashtableFromJson(this string json) {
		return MiniJSON.jsonDecode(json) as Hashtable;
	}

	public static string toJson(this Hashtable obj) {
		return MiniJSON.jsonEncode(obj);
	}
}
