/*
 * Setting emailRecItemTarget stores the object and also pushes it into the FPRecieverListDriver
 * target on EmailRecItem.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class EmailRecItemDriver : MonoBehaviour {
	public GameObject EmailRecItem;

	public GameObject _emailRecItemTarget;
	public GameObject emailRecItemTarget {
		get{ return _emailRecItemTarget; }
		set{ _emailRecItemTarget = value; EmailRecItem.GetComponent<FPRecieverListDriver>().target = _emailRecItemTarget; }
	}
}
