/*
 * Describes a room with roomid, tableid and onlinenum fields declared in structDefine, each
 * property mapping to its key through GET and SET.
 */
using FluorineFx;

public class NRoomInfo : NDataObject
{
    public NRoomInfo(UnityEngine.Object objectSrc = null)
        : base(null)
    {
		structDefine.Add(new DataTypeDefine(DataType.DT_STRING, "roomid", DataType.DT_NONE, null, null));
		structDefine.Add(new DataTypeDefine(DataType.DT_INT, "tableid", DataType.DT_NONE, null, null));
		structDefine.Add(new DataTypeDefine(DataType.DT_INT, "onlinenum", DataType.DT_NONE, null, null));
    }
 
	public string roomid
{
		get { return (string)GET("roomid", string.Empty); }
		set { SET("roomid", value); }		
	}
	public int tableid
{
		get { return (int)GET("tableid", 0); }
		set { SET("tableid", value); }		
	}
	public uint onlinenum
{
		// Convert.ToUInt32 turns the stored value into a uint; a negative stored value such as -1
		// throws OverflowException.
		get { return System.Convert.ToUInt32(GET("onlinenum", 0)); }
		set { SET("onlinenum", value); }		
	}
	
}
