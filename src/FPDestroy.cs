/*
 * Clicking destroys targetObj immediately rather than at frame end.
 */
using UnityEngine;

public class FPDestroy : MonoBehaviour {

	public GameObject targetObj;
	void OnClick(){
		DestroyImmediate(targetObj);
	}
}
