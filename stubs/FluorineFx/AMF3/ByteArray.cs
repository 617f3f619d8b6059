// Stand-in for FluorineFx.AMF3.ByteArray and FluorineFx.AMF3.Endian (an AS3-style byte buffer),
// written from the calls in src/. A new ByteArray is little-endian and uses AMF3.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FluorineFx.AMF3 {
	public enum Endian {
		BIG_ENDIAN,
		LITTLE_ENDIAN
	}

	/// <summary>
	/// Growable byte buffer with a read/write cursor. Writes at Position overwrite or extend the
	/// content and advance Position; reads past the end throw EndOfStreamException. Multi-byte
	/// numbers and the UTF length prefix follow endian.
	/// </summary>
	public class ByteArray {
		byte[] _buf = new byte[0];
		int _len;
		int _pos;

		public Endian endian { get; set; }
		/// <summary>Kept for callers; WriteObject/ReadObject always use AMF3.</summary>
		public ObjectEncoding ObjectEncoding { get; set; }

		public ByteArray() {
			endian = Endian.LITTLE_ENDIAN;
			ObjectEncoding = ObjectEncoding.AMF3;
		}

		public uint Length { get { return (uint)_len; } }
		public uint Position { get { return (uint)_pos; } set { _pos = checked((int)value); } }
		public uint BytesAvailable { get { return _pos < _len ? (uint)(_len - _pos) : 0; } }

		internal void WriteRaw(byte[] b) { put(b, 0, b.Length); }
		internal byte[] ReadRaw(int n) { return take(n); }

		void put(byte[] src, int offset, int count) {
			int end = _pos + count;
			if (end > _buf.Length) Array.Resize(ref _buf, Math.Max(end, _buf.Length * 2));
			Buffer.BlockCopy(src, offset, _buf, _pos, count);
			_pos = end;
			if (end > _len) _len = end;
		}

		byte[] take(int n) {
			if (n < 0 || n > BytesAvailable) throw new EndOfStreamException("ByteArray: " + n + " bytes wanted, " + BytesAvailable + " available");
			byte[] b = new byte[n];
			Buffer.BlockCopy(_buf, _pos, b, 0, n);
			_pos += n;
			return b;
		}

		bool swap { get { return (endian == Endian.LITTLE_ENDIAN) != BitConverter.IsLittleEndian; } }
		void putNum(byte[] b) { if (swap) Array.Reverse(b); put(b, 0, b.Length); }
		byte[] takeNum(int n) { byte[] b = take(n); if (swap) Array.Reverse(b); return b; }

		public void WriteBoolean(bool value) { put(new byte[] { value ? (byte)1 : (byte)0 }, 0, 1); }
		public void WriteByte(byte value) { put(new byte[] { value }, 0, 1); }
		public void WriteShort(short value) { putNum(BitConverter.GetBytes(value)); }
		public void WriteInt(int value) { putNum(BitConverter.GetBytes(value)); }
		public void WriteUnsignedInt(uint value) { putNum(BitConverter.GetBytes(value)); }
		public void WriteFloat(float value) { putNum(BitConverter.GetBytes(value)); }
		public void WriteDouble(double value) { putNum(BitConverter.GetBytes(value)); }

		/// <summary>Writes a 2-byte length, then the UTF-8 bytes (at most 65535).</summary>
		public void WriteUTF(string value) {
			byte[] b = Encoding.UTF8.GetBytes(value ?? string.Empty);
			if (b.Length > ushort.MaxValue) throw new ArgumentException("WriteUTF: string longer than 65535 bytes");
			putNum(BitConverter.GetBytes((ushort)b.Length));
			put(b, 0, b.Length);
		}

		public void WriteBytes(byte[] bytes, int offset, int length) { put(bytes, offset, length); }

		public bool ReadBoolean() { return take(1)[0] != 0; }
		public byte ReadUnsignedByte() { return take(1)[0]; }
		public short ReadShort() { return BitConverter.ToInt16(takeNum(2), 0); }
		public ushort ReadUnsignedShort() { return BitConverter.ToUInt16(takeNum(2), 0); }
		public int ReadInt() { return BitConverter.ToInt32(takeNum(4), 0); }
		public uint ReadUnsignedInt() { return BitConverter.ToUInt32(takeNum(4), 0); }
		public long ReadInt64() { return BitConverter.ToInt64(takeNum(8), 0); }
		public ulong ReadUInt64() { return BitConverter.ToUInt64(takeNum(8), 0); }
		public float ReadFloat() { return BitConverter.ToSingle(takeNum(4), 0); }
		public double ReadDouble() { return BitConverter.ToDouble(takeNum(8), 0); }
		public string ReadUTF() { return Encoding.UTF8.GetString(take(ReadUnsignedShort())); }

		/// <summary>
		/// Copies length bytes (0 = all available) from Position into bytes at offset; this
		/// Position advances, the target's Position does not move.
		/// </summary>
		public void ReadBytes(ByteArray bytes, uint offset, uint length) {
			byte[] b = take((int)(length == 0 ? BytesAvailable : length));
			int keep = bytes._pos;
			bytes._pos = checked((int)offset);
			bytes.put(b, 0, b.Length);
			bytes._pos = keep;
		}

		public void WriteObject(object value) { new Amf3Writer(this).Write(value); }
		public object ReadObject() { return new Amf3Reader(this).Read(); }

		/// <summary>Replaces the whole content with its zlib form; Position becomes 0.</summary>
		public void Compress() {
			MemoryStream ms = new MemoryStream();
			using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(_buf, 0, _len);
			reset(ms.ToArray());
		}

		/// <summary>Replaces the whole (zlib) content with its inflated form; Position becomes 0.</summary>
		public void Uncompress() {
			MemoryStream ms = new MemoryStream();
			using (ZLibStream z = new ZLibStream(new MemoryStream(_buf, 0, _len), CompressionMode.Decompress)) z.CopyTo(ms);
			reset(ms.ToArray());
		}

		void reset(byte[] b) {
			_buf = b;
			_len = b.Length;
			_pos = 0;
		}

		public byte[] ToArray() {
			byte[] b = new byte[_len];
			Buffer.BlockCopy(_buf, 0, b, 0, _len);
			return b;
		}

		/// <summary>The content read as UTF-8 text, like AS3 ByteArray.toString().</summary>
		public override string ToString() { return Encoding.UTF8.GetString(_buf, 0, _len); }
	}
}
