/*
 * Holds one array field, list, declared with NChatInfo elements; the constructor sets it to an
 * empty ArrayList, accessed through GET and SET.
 */
using System.Collections;
using FluorineFx;

public class NChatOnlineList : NDataObject
{
    public NChatOnlineList(UnityEngine.Object objectSrc = null)
        : base(null)
    {
		list = new ArrayList();
		structDefine.Add(new DataTypeDefine(DataType.DT_ARRAY, "list", DataType.DT_OBJECT, typeof(NChatInfo), null));
    }
 
	public ArrayList list
{
		get { return (ArrayList)GET("list", null); }
		set { SET("list", value); }		
	}
	
}
