/*
 * Describes a record as an ordered list of typed fields and reads or writes them in that order on
 * an AMF3 ByteArray. writeExternal fetches each value with GET and encodes it through writeSingle.
 * readExternal decodes each value through readSingle and stores it with SET or hands it to the
 * field's callback. Arrays and nested NDataObject fields recurse through the same methods, so both
 * ends must agree on field order and type codes.
 */
using FluorineFx.AMF3;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using obtarix.framework.data;
using obtarix.framework.Conversion;
using FluorineFx;

/// <summary>
/// One field entry: type is a DEFINE_ code, key names the value, stype is the element type code for
/// arrays, nArrayElemmentClass is instantiated per array element on read, and preFunc, when set,
/// receives the decoded value instead of it being stored.
/// </summary>
public class DataTypeDefine
{
	public int type = 0;
	public string key = null;
	public int stype = 0;
	public Type nArrayElemmentClass = null;
	public PreFormatValue preFunc = null;
	public DataTypeDefine(int _type, string _key,int _stype =0,Type _nArrayElemmentClass =null,PreFormatValue func = null)
	{
		type = _type;
		key = _key;
		stype = _stype;
		nArrayElemmentClass = _nArrayElemmentClass;
		preFunc = func;
	}
}

public class NDataObject : DependencyObject
{
	

	/// <summary>
	/// Type codes used in DataTypeDefine.type and stype; a code not handled by the switches writes
	/// nothing and reads back the value passed in.
	/// </summary>
	protected const int DEFINE_NULL = 0;
	protected const int DEFINE_BYTE = 1;
	protected const int DEFINE_SHORT = 2;
	protected const int DEFINE_INT32 = 3;
	protected const int DEFINE_UINT32 = 4;
	protected const int DEFINE_INT64 = 5;
	protected const int DEFINE_UINT64 = 6;
	protected const int DEFINE_BOOL = 7;
	protected const int DEFINE_STRING = 8;
	protected const int DEFINE_ARRAY = 9;
	protected const int DEFINE_OBJECT = 10;
	protected const int DEFINE_FLOAT = 11;
	protected const int DEFINE_DOUBLE = 12;
	protected const int DEFINE_AMF_OBJECT = 13;


	/// <summary>
	/// List order is the wire order, so reordering entries changes how existing encoded data is
	/// read.
	/// </summary>
	protected List<DataTypeDefine> structDefine = new List<DataTypeDefine>();

	public NDataObject(object objectSrc = null)
    {
  	}
	 
	public void writeExternal(ByteArray bufferData)
	{
		int dataSize = structDefine.Count;
		for (int i = 0; i < dataSize; i++)
		{
			int type = structDefine[i].type;
			string key = structDefine[i].key;
			int stype = structDefine[i].stype;
			writeSingle(bufferData, type, GET(key), stype);
		}
	}

	public void readExternal(ByteArray _bytes)
	{
		int dataSize = structDefine.Count;
		for (int i = 0; i < dataSize; i++)
		{
			int type = structDefine[i].type;
			string key = structDefine[i].key;
			int stype = structDefine[i].stype;
			Type nArrayElemmentClass = structDefine[i].nArrayElemmentClass;
			PreFormatValue func = structDefine[i].preFunc;

			// The current value is passed in so arrays append into an existing list and nested
			// objects are filled in place.
			object _data = readSingle(_bytes, type, GET(key), stype, nArrayElemmentClass);
			if (func != null)
			{
				func(_data);
			}
			else
			{
				SET(key, _data);
			}
		}

	}


	private void writeSingle(ByteArray _bytes,int _type, object _data,int _stype =0)
    {
        switch (_type)
        {
            case DEFINE_BYTE:
				// Each cast unboxes, so the stored value must be boxed as exactly that type; an
				// int stored under DEFINE_BYTE throws InvalidCastException.
				_bytes.WriteByte((byte)_data);
				break;
            case DEFINE_SHORT:
				_bytes.WriteShort((short)_data);
				break;
            case DEFINE_INT32:
				_bytes.WriteInt((int)_data);
				break;
            case DEFINE_UINT32:
				_bytes.WriteUnsignedInt((uint)_data);
				break;
			case DEFINE_INT64:
				// 64-bit values are written as eight little-endian bytes.
				_bytes.WriteBytes(EndianBitConverter.Little.GetBytes((long)_data), 0, 8);
				break;
            case DEFINE_UINT64:
				_bytes.WriteBytes(EndianBitConverter.Little.GetBytes((ulong)_data), 0, 8);
				break;
            case DEFINE_BOOL:
				_bytes.WriteBoolean((bool)_data);
                break;
            case DEFINE_STRING:
				_bytes.WriteUTF((string)_data);
				break;
            case DEFINE_ARRAY:
                // A null list is written as length 0. The length goes out as a 16-bit short, and
                // each element is written with stype as its type code and no element type of its
                // own.
                if (_data == null)
                {
                    _data = new System.Collections.ArrayList();
                }
                int arLen = (_data as System.Collections.ArrayList).Count;

                _bytes.WriteShort((short)arLen);
                for (int i = 0; i < arLen; i++)
                {
					writeSingle(_bytes, _stype, (_data as System.Collections.ArrayList)[i]);
                }

                break;
            // The field must already hold an NDataObject; its own structDefine decides what is
            // written.
            case DEFINE_OBJECT:
                (_data as NDataObject).writeExternal(_bytes);
                break;
            case DEFINE_AMF_OBJECT:
				_bytes.WriteObject(_data);
				break;
            case DEFINE_FLOAT:
				_bytes.WriteFloat((float)_data);
				break;
            case DEFINE_DOUBLE:
				_bytes.WriteDouble((double)_data);
                break;
		}
    }

	private object readSingle(ByteArray _bytes,int _type,object _data = null, int _stype =0,Type _tClass = null)
	{
		// Once the buffer is exhausted every remaining field reads as null, which readExternal
		// then stores or passes to the callback.
		if(_bytes.BytesAvailable<=0)
		{
            return null;
        }

        switch (_type)
        {
            case DEFINE_BYTE:
				_data = _bytes.ReadUnsignedByte();
				break ;
            case DEFINE_SHORT:
				_data = _bytes.ReadShort();
				break;
            case DEFINE_INT32:
				_data = _bytes.ReadInt();
				break;
            case DEFINE_UINT32:
				_data = _bytes.ReadUnsignedInt();
				break;
			case DEFINE_INT64:
				_data = _bytes.ReadInt64();
				break;
            case DEFINE_UINT64:
				_data = _bytes.ReadUInt64();
                break;
            case DEFINE_BOOL:
				_data = _bytes.ReadBoolean();
                break;
            case DEFINE_STRING:
				_data = _bytes.ReadUTF();
				break ;
            case DEFINE_ARRAY:
				int len = _bytes.ReadShort();
                if (_data == null)
                {
                    _data = new System.Collections.ArrayList();
                }
				// With an element class each entry starts as a fresh instance, which DEFINE_OBJECT
				// elements need because they are filled in place. A list already held in the field
				// gets the new elements appended after its existing ones.
				for (uint i = 0; i < len; i++)
                {
                    (_data as System.Collections.ArrayList).Add(readSingle(_bytes, _stype, (_tClass != null) ? Activator.CreateInstance(_tClass) : null));
                }
                break;
            case DEFINE_OBJECT:
                (_data as NDataObject).readExternal(_bytes);
                break;
            case DEFINE_AMF_OBJECT:
                try
                {
                    if (_bytes.BytesAvailable > 0)
                    {
                        _data = _bytes.ReadObject();
                    }
                }
                catch (Exception)
                {
                    // A ReadObject failure leaves an empty ASObject instead of propagating.
                    _data = new ASObject();
                }
                break;
            case DEFINE_FLOAT:
				_data = _bytes.ReadFloat();
				break;
            case DEFINE_DOUBLE:
				_data = _bytes.ReadDouble();
				break ;
				
        }
		return _data;
	}
}
