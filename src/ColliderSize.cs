/*
 * At Awake, resizes the object's BoxCollider, if it has one, to the screen's pixel width and
 * height.
 */
using UnityEngine;
public class ColliderSize : MonoBehaviour
{
	void Awake()
	{
		BoxCollider box = gameObject.GetComponent<BoxCollider>();
		if(box != null)
		{
			box.size = new Vector3(Screen.width,Screen.height,1);
		}
	}
}
