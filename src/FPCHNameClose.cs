/*
 * Destroys this object's grandparent, and everything under it, when a press begins.
 */
using UnityEngine;

public class FPCHNameClose : MonoBehaviour {

	void OnPress(bool press){
		// Only the press-down call (true) destroys it; the release call does nothing.
		if(press) DestroyImmediate(transform.parent.parent.gameObject); 
	}
}
