/*
 * Logs a click counter and destroys the object named Label1 on each click.
 */
using UnityEngine;

public class LoginHomeFb : MonoBehaviour {
    private int count = 0;

    public LoginHomeFb() {
    }

	// Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {
        // count rises by two per click, once for each log.
        NGUIDebug.Log("OnClick facebook Button! count=" + count++);
        Debug.Log("OnClick facebook Button! count=" + count++);
		//第一种方式找到控件消失
		Destroy(GameObject.Find("Label1"));
    }
}
