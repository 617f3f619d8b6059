/*
 * Spins the loading icon about its z axis at step degrees per second, with isDelta picking the
 * direction; e.g. 500 at 60 fps turns about 8.3 degrees per frame.
 */
using UnityEngine;

public class LoadingDr : MonoBehaviour {
	
	public GameObject loading_icon;
	
	public bool isDelta = false;
	public float step = 500;
	
	
	private void Start () {
	}
	
	private void Update () {
		if (isDelta)
		{
			loading_icon.transform.Rotate(new Vector3(0,0,-step * Time.deltaTime));
		}
		else
		{
			Debug.Log(step * Time.deltaTime);
			loading_icon.transform.Rotate(new Vector3(0, 0, step * Time.deltaTime));
		}
	}
}
