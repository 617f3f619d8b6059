/*
 * On click, tweens floatPanel with a 0.2-second ease-in to (0, 0, -170) when isShow is true, or
 * else to y = Screen.height + 50. It also enables the closePopListTouchArea collider only when
 * showing and hides the showPopWindowButton background then.
 */
using UnityEngine;

public class BaccaratIPHONEShowBoardButton : MonoBehaviour
{

    public bool isShow;
    public GameObject floatPanel;

    public void OnClick()
    {
        TweenPosition tpos = floatPanel.AddComponent("TweenPosition") as TweenPosition;
        tpos.from = floatPanel.transform.localPosition;
        tpos.to = isShow ? new Vector3(0, 0, -170) : new Vector3(0, Screen.height + 50, -170);

        GameObject.Find("closePopListTouchArea").GetComponent<BoxCollider>().enabled = isShow;
        BGTools.FindChild(GameObject.Find("showPopWindowButton"),"Background").GetComponent<UISprite>().enabled = !isShow;
        tpos.duration = 0.2f;
        tpos.method = UITweener.Method.EaseIn;
        tpos.enabled = true;

    }

    
}
