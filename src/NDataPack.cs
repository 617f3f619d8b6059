using UnityEngine;
using FluorineFx.AMF3;

/// <summary>
/// obstacle & advice
/// must : put all data you need in just only one DataPack pointer ,you can not save any other as data pointer (you can using it as a return value)
/// it's maybe lead to some bug is some how you break this rule.
/// </summary>
public class NDataPack : IDataPack
{
    private short _type;
    private short _result;
    private ByteArray _body;

    public string _infostr;

    public NDataPack(short msgType = 0, short msgResult = 0, NDataObject msgBody = null)
    {
        _type = msgType;
        _result = msgResult;
        _body = new ByteArray();
        _body.ObjectEncoding = FluorineFx.ObjectEncoding.AMF3;
        if (msgBody != null)
        {
            msgBody.writeExternal(_body);
        }
    }
    public string infostr()
    {
        return _infostr;
    }

    public void parse(params object[] _args)
    {
    }

    /// <summary>
    /// Values above 32767 become negative shorts. The given ByteArray is stored as is, not copied.
    /// </summary>
    public void parse(ushort msgType = 0, ushort msgResult = 0, ByteArray msgBody = null)
    {
        _type = (short)msgType;
        _result = (short)msgResult;
        _body = msgBody;
    }

    /// <summary>
    /// Layout is type (short), result (short), body length (uint), body; for example, a 3-byte body
    /// gives 11 bytes.
    /// </summary>
    public byte[] generate(bool _compress = false)
    {
        ByteArray byteData = new ByteArray();
        byteData.endian = Endian.LITTLE_ENDIAN;
        byteData.WriteShort(_type);
        if (_compress)
        {
            // Compression is flagged by bit 2048 in the result field; for example, result 5 is
            // sent as 2053.
            byteData.WriteShort((short)((int)_result | 2048));
            _body.Compress();
            // The length is taken after compressing, so it counts the compressed bytes.
            byteData.WriteUnsignedInt(_body.Length);
        }
        else
        {
            byteData.WriteShort(_result);
            byteData.WriteUnsignedInt(_body.Length);
        }
        byteData.WriteBytes(_body.ToArray(), 0, (int)_body.Length);
        byteData.Position = 0;
        byte[] output = byteData.ToArray();
        return output;
    }

    public string tostring()
    {
        return "[DataPack type = 0x" + System.Convert.ToString(this.type(), 16) + " , body = " + _body.Length.ToString() + " bytes:" + _body.ToString();
    }
    public short type()
    {
        return _type;
    }
    public short result()
    {
        return _result;
    }
    public ByteArray body()
    {
        return _body;
    }
}
