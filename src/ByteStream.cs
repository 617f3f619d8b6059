/*
 * Byte buffer over a FluorineFx ByteArray where writes append at the end while reads consume from
 * the current position, so incoming data can be queued and parsed piecemeal. Callers peek with
 * move=false and consume with the default move=true.
 */
using UnityEngine;
using FluorineFx.AMF3;

public class ByteStream
{
    protected ByteArray bytes;//数据

	public ByteStream(ByteArray baseBytes = null)
	{
        if (baseBytes != null)
        {
            bytes = baseBytes;
        }
        else
        {
            bytes = new ByteArray();
        }
        init();
	}

    protected void init() { }

    public ByteArray read(uint count, bool move = true)
    {
        uint pos = bytes.Position;
        ByteArray re = new ByteArray();
        // Clamps to what is left, so asking for 10 with 4 remaining returns those 4, and with
        // nothing remaining an empty array comes back.
        if (bytes.BytesAvailable < count) { count = bytes.BytesAvailable; }

        if (count <= 0) { return re; }
        bytes.ReadBytes(re, 0, count);

        if (!move) { bytes.Position = pos; }

        return re;
    }

    public ByteArray readOver(bool move = true)
    {
        return read(bytes.Length - bytes.Position, move);
    }

    public void write(byte[] byteArray, int offset = 0, int count = int.MaxValue)
    {
        if (count > byteArray.Length - offset) { count = byteArray.Length - offset; }
        uint pos = bytes.Position;

        // Jumping to the end and then restoring the old position keeps unread data readable after
        // the append.
        bytes.Position = bytes.Length;
        bytes.WriteBytes(byteArray, offset, count);
        bytes.Position = pos;

    }

    public void clean()
    {
        bytes = new ByteArray();
        init();
    }

    public uint length()
    {
        return bytes.Length;
    }

    public uint available()
    {
        return bytes.BytesAvailable;
    }

}
