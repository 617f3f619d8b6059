/*
 * Splits a ByteStream into packets, each an 8-byte header of command, flag and body length
 * followed by the body. Call exists first: it only peeks, while next consumes header and body and
 * relies on both being complete.
 */
using UnityEngine;
using FluorineFx.AMF3;
using System;

public class NDataProtocol {

    public NDataProtocol()
    {
	}


    public static uint HEADER_SIZE = 8;
    public bool exists(ByteStream buffer)
    {
        if (buffer.available() < HEADER_SIZE)
        {
            return false;
        }
        //判断解压缩
        ByteArray t = buffer.read(HEADER_SIZE, false);
        // The peeked copy is decoded little-endian: cmd and flag as 16-bit values, then the 32-bit
        // body length.
        t.endian = Endian.LITTLE_ENDIAN;
        t.Position = 0;
        UInt16 cmd = t.ReadUnsignedShort();
        UInt16 flag = t.ReadUnsignedShort();
        uint len;
        if ((flag & 2048) == 2048)
        {
            len = t.ReadUnsignedInt();
        }
        else {
            len = t.ReadUnsignedInt();
        }
        
        // Example: with len 16 the stream needs 24 bytes; at 20 this returns false and nothing is
        // consumed.
        if (buffer.available() < HEADER_SIZE + len)
        {
            return false;
        }
        return true;
    }

    public IDataPack next(ByteStream buffer)
    {
        ByteArray t = buffer.read(HEADER_SIZE, true);

        UInt16 cmd = t.ReadUnsignedShort();
        UInt16 flag = t.ReadUnsignedShort();
        uint len;
        ByteArray tBytes;
        
        // Flag bit 2048 marks a compressed body; it is inflated and the bit cleared before
        // NDataPack.parse sees the flag.
        if ((flag & 2048) == 2048)
        {
            len = t.ReadUnsignedInt();
            tBytes = buffer.read(len);
            tBytes.Uncompress();
            flag = (UInt16)(flag ^ 2048);
        }
        else
        {
            len = t.ReadUnsignedInt();
            tBytes = buffer.read(len);
        }
        if(tBytes == null)
        {
            tBytes = new ByteArray();
        }
        NDataPack tPack = new NDataPack(0, 0, null);
        tPack.parse(cmd, flag, tBytes);

        return tPack;
    }
}
