/*
 * Shrinks proBar's x scale by 4 per OnGUI call, from 636 down to 212, looping.
 */
using UnityEngine;
public class FPProDr : MonoBehaviour {
	public GameObject proBar;
	private float ScalX=636;

	void OnGUI(){
		ScalX-=4;
		proBar.transform.localScale=new Vector3(ScalX,3,1);
        if(ScalX == 212)
        {
            ScalX = 636;
        }
	}
	
}
