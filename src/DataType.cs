/// <summary>
/// Field types of the chat bodies' structDefine tables: the codes NDataObject reads and writes
/// (its DEFINE_* constants), under the names the bodies use.
/// </summary>
public static class DataType
{
	public const int DT_NONE = 0;
	public const int BYTE = 1;
	public const int INT = 3;
	public const int DT_INT = 3;
	public const int ULONG = 6;
	public const int BOOLEAN = 7;
	public const int UTF = 8;
	public const int DT_STRING = 8;
	public const int DT_ARRAY = 9;
	public const int DT_OBJECT = 10;
	public const int AMF = 13;
	public const int DT_ASOBJECT = 13;
}

/// <summary>Receives a field's decoded value in place of storing it (DataTypeDefine.preFunc).</summary>
public delegate void PreFormatValue(object value);
