/*
 * Defines a chat login record with fields uid, username, nickname and pkey in structDefine; each
 * property stores its value through SET under the matching key.
 */
using FluorineFx;

public class ChatLogin : NDataObject
{
    public ChatLogin(System.Object objectSrc = null)
        : base(null)
    {
		structDefine.Add(new DataTypeDefine(DataType.DT_INT, "uid", DataType.DT_NONE, null, null));
		structDefine.Add(new DataTypeDefine(DataType.DT_STRING, "username", DataType.DT_NONE, null, null));
		structDefine.Add(new DataTypeDefine(DataType.DT_STRING, "nickname", DataType.DT_NONE, null, null));
		structDefine.Add(new DataTypeDefine(DataType.DT_STRING, "pkey", DataType.DT_NONE, null, null));
    }
	/// <summary>
	/// Properties here are write-only; no getter reads a field back.
	/// </summary>
	public string pkey
{
		set { SET("pkey", value); }		
	}
	public int uid
{
		set { SET("uid", value); }		
	}
	public string username
{
		set { SET("username", value); }		
	}
	public string nickname
{
		set { SET("nickname", value); }		
	}
}
