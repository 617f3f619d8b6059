/*
 * On click, destroys whatever object is assigned to destroyObj.
 */
using UnityEngine;

public class FPEmailSiderDriver : MonoBehaviour {
	public GameObject destroyObj;
	public void OnClick () {
		Destroy(destroyObj);
	}
}
