/*
 * Holds one array field, list, declared with NRoomInfo elements and started empty; its property
 * reads and writes it through GET and SET.
 */
using System.Collections;
using FluorineFx;

public class NRoomList : NDataObject
{
    public NRoomList(UnityEngine.Object objectSrc = null)
        : base(null)
    {
		list = new ArrayList();
		structDefine.Add(new DataTypeDefine(DataType.DT_ARRAY, "list", DataType.DT_OBJECT, typeof(NRoomInfo), null));
    }
 
	public ArrayList list
{
		get { return (ArrayList)GET("list", null); }
		set { SET("list", value); }		
	}
	
}
