using System.Buffers.Binary;

namespace obtarix.framework.Conversion {

	/// <summary>
	/// Turns numbers into bytes in a fixed byte order, whatever the machine's order. Only the
	/// little-endian converter is used (NDataObject writes 64-bit fields with it).
	/// </summary>
	public sealed class EndianBitConverter {
		public static readonly EndianBitConverter Little = new EndianBitConverter();

		EndianBitConverter() { }

		public byte[] GetBytes(long value) {
			byte[] b = new byte[8];
			BinaryPrimitives.WriteInt64LittleEndian(b, value);
			return b;
		}

		public byte[] GetBytes(ulong value) {
			byte[] b = new byte[8];
			BinaryPrimitives.WriteUInt64LittleEndian(b, value);
			return b;
		}
	}
}
