/*
 * Holds a chat notification as a string msg plus an ASObject named other, declared in structDefine
 * and accessed by key through GET and SET.
 */
using FluorineFx;

public class NChatNotify : NDataObject
{
    public NChatNotify(UnityEngine.Object objectSrc = null)
        : base(null)
    {
		structDefine.Add(new DataTypeDefine(DataType.DT_STRING, "msg", DataType.DT_NONE, null, null));
		structDefine.Add(new DataTypeDefine(DataType.DT_ASOBJECT, "other", DataType.DT_NONE, null, null));
        // Starts other as an empty ASObject.
        other = new ASObject();
    }
	public string msg
{
		get { return (string)GET("msg", string.Empty); }
		set { SET("msg", value); }		
	}
	public ASObject other
{
		get { return (ASObject)GET("other", null); }
		set { SET("other", value); }		
	}

}
