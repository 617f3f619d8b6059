/*
 * When clicked, immediately destroys this object's parent, removing the whole container it sits
 * in.
 */
using UnityEngine;

public class FPAlertClose : MonoBehaviour {
	
	void OnClick()
	{
		DestroyImmediate(transform.parent.gameObject);
	}
}
