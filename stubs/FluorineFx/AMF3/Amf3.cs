// Stand-in for the AMF3 object encoding behind FluorineFx ByteArray.WriteObject/ReadObject,
// written from the public AMF3 format specification. Covers undefined, null, booleans,
// integers, doubles, strings, arrays and anonymous dynamic objects, with reference tables.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace FluorineFx.AMF3 {
	internal class Amf3Writer {
		readonly ByteArray _b;
		readonly Dictionary<string, int> _strings = new Dictionary<string, int>(StringComparer.Ordinal);
		readonly Dictionary<object, int> _objects = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

		public Amf3Writer(ByteArray b) { _b = b; }

		/// <summary>
		/// IDictionary is written as an anonymous dynamic object (keys as strings), IList as a
		/// dense array; other unknown values are written as their ToString() string.
		/// </summary>
		public void Write(object v) {
			if (v == null) { _b.WriteByte(0x01); return; }
			if (v is bool) { _b.WriteByte((bool)v ? (byte)0x03 : (byte)0x02); return; }
			if (v is string || v is char) { _b.WriteByte(0x06); WriteString(v.ToString()); return; }
			if (v is Enum) v = Convert.ChangeType(v, Enum.GetUnderlyingType(v.GetType()), CultureInfo.InvariantCulture);
			if (v is ulong u) v = u <= long.MaxValue ? (object)(long)u : (double)u;
			if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long) {
				long n = Convert.ToInt64(v, CultureInfo.InvariantCulture);
				if (n >= -0x10000000 && n <= 0x0FFFFFFF) { _b.WriteByte(0x04); WriteU29((int)n & 0x1FFFFFFF); }
				else { _b.WriteByte(0x05); WriteDouble(n); }
				return;
			}
			if (v is double || v is float || v is decimal) { _b.WriteByte(0x05); WriteDouble(Convert.ToDouble(v, CultureInfo.InvariantCulture)); return; }
			if (v is IDictionary) {
				_b.WriteByte(0x0A);
				if (WriteRef(v)) return;
				WriteU29(0x0B); // inline traits, dynamic, no sealed members
				WriteString(""); // anonymous class
				foreach (DictionaryEntry e in (IDictionary)v) {
					string k = Convert.ToString(e.Key, CultureInfo.InvariantCulture);
					if (string.IsNullOrEmpty(k)) continue; // an empty name would end the member list
					WriteString(k);
					Write(e.Value);
				}
				WriteString("");
				return;
			}
			if (v is IList) {
				IList list = (IList)v;
				_b.WriteByte(0x09);
				if (WriteRef(v)) return;
				WriteU29((list.Count << 1) | 1);
				WriteString(""); // no associative part
				foreach (object item in list) Write(item);
				return;
			}
			// Other objects, DateTime among them, become strings in this stub, unlike FluorineFx,
			// which writes dates as AMF3 dates and other objects with their public members.
			_b.WriteByte(0x06);
			WriteString(v.ToString() ?? string.Empty);
		}

		bool WriteRef(object v) {
			int idx;
			if (_objects.TryGetValue(v, out idx)) { WriteU29(idx << 1); return true; }
			_objects[v] = _objects.Count;
			return false;
		}

		void WriteString(string s) {
			if (s.Length == 0) { WriteU29(1); return; }
			int idx;
			if (_strings.TryGetValue(s, out idx)) { WriteU29(idx << 1); return; }
			_strings[s] = _strings.Count;
			byte[] b = Encoding.UTF8.GetBytes(s);
			WriteU29((b.Length << 1) | 1);
			_b.WriteRaw(b);
		}

		void WriteDouble(double d) {
			byte[] b = new byte[8];
			BinaryPrimitives.WriteDoubleBigEndian(b, d);
			_b.WriteRaw(b);
		}

		void WriteU29(int n) {
			if (n < 0 || n > 0x1FFFFFFF) throw new ArgumentOutOfRangeException("n", "AMF3 U29 out of range");
			if (n < 0x80) _b.WriteRaw(new byte[] { (byte)n });
			else if (n < 0x4000) _b.WriteRaw(new byte[] { (byte)(n >> 7 | 0x80), (byte)(n & 0x7F) });
			else if (n < 0x200000) _b.WriteRaw(new byte[] { (byte)(n >> 14 | 0x80), (byte)(n >> 7 & 0x7F | 0x80), (byte)(n & 0x7F) });
			else _b.WriteRaw(new byte[] { (byte)(n >> 22 | 0x80), (byte)(n >> 15 & 0x7F | 0x80), (byte)(n >> 8 & 0x7F | 0x80), (byte)n });
		}
	}

	internal class Amf3Reader {
		class Traits {
			public bool dynamic;
			public List<string> members = new List<string>();
		}

		readonly ByteArray _b;
		readonly List<string> _strings = new List<string>();
		readonly List<object> _objects = new List<object>();
		readonly List<Traits> _traits = new List<Traits>();

		public Amf3Reader(ByteArray b) { _b = b; }

		/// <summary>
		/// Integers come back as int, doubles as double, arrays as ArrayList (as ASObject when they
		/// have an associative part; dense items then use their index as key), objects as ASObject.
		/// </summary>
		public object Read() {
			byte m = _b.ReadUnsignedByte();
			switch (m) {
				case 0x00: case 0x01: return null;
				case 0x02: return false;
				case 0x03: return true;
				case 0x04: return (ReadU29() << 3) >> 3; // sign-extend 29 bits
				case 0x05: return BinaryPrimitives.ReadDoubleBigEndian(_b.ReadRaw(8));
				case 0x06: return ReadString();
				case 0x09: return ReadArray();
				case 0x0A: return ReadObject();
				// Other markers throw in this stub, among them dates, XML and byte arrays, unlike
				// FluorineFx, which reads those into .NET values.
				default: throw new NotSupportedException("AMF3 marker 0x" + m.ToString("x2") + " is not supported");
			}
		}

		int ReadU29() {
			int n = 0;
			for (int i = 0; i < 3; i++) {
				int b = _b.ReadUnsignedByte();
				if (b < 0x80) return (n << 7) | b;
				n = (n << 7) | (b & 0x7F);
			}
			return (n << 8) | _b.ReadUnsignedByte();
		}

		string ReadString() {
			int h = ReadU29();
			if ((h & 1) == 0) return _strings[h >> 1];
			if (h >> 1 == 0) return string.Empty;
			string s = Encoding.UTF8.GetString(_b.ReadRaw(h >> 1));
			_strings.Add(s);
			return s;
		}

		object ReadArray() {
			int h = ReadU29();
			if ((h & 1) == 0) return _objects[h >> 1];
			int slot = _objects.Count;
			ArrayList list = new ArrayList();
			ASObject assoc = null;
			_objects.Add(list);
			for (string k = ReadString(); k.Length > 0; k = ReadString()) {
				if (assoc == null) { assoc = new ASObject(); _objects[slot] = assoc; }
				assoc[k] = Read();
			}
			for (int i = 0; i < h >> 1; i++) {
				object item = Read();
				if (assoc != null) assoc[i.ToString(CultureInfo.InvariantCulture)] = item;
				else list.Add(item);
			}
			return assoc != null ? (object)assoc : list;
		}

		object ReadObject() {
			int h = ReadU29();
			if ((h & 1) == 0) return _objects[h >> 1];
			Traits t;
			if ((h & 2) == 0) t = _traits[h >> 2];
			else {
				// Externalizable objects throw in this stub, unlike FluorineFx, which reads them
				// through IExternalizable.
				if ((h & 4) != 0) throw new NotSupportedException("AMF3 externalizable objects are not supported");
				t = new Traits();
				t.dynamic = (h & 8) != 0;
				ReadString(); // class name; typed objects are read as plain ASObject
				for (int i = 0; i < h >> 4; i++) t.members.Add(ReadString());
				_traits.Add(t);
			}
			ASObject o = new ASObject();
			_objects.Add(o);
			foreach (string k in t.members) o[k] = Read();
			if (t.dynamic)
				for (string k = ReadString(); k.Length > 0; k = ReadString()) o[k] = Read();
			return o;
		}
	}
}
