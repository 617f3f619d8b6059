using UnityEngine;

public class UIButtonHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public event OnClickHelperHandler clickListener;
	/// <summary>
	/// NGUI sends OnClick here. It is passed on to subscribers only when there are any.
	/// </summary>
	void OnClick(){
		if ( clickListener != null )
		{
			clickListener();
		}
	}
}
