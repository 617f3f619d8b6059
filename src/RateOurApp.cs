/*
 * Asks the user to rate the app. Awake wires the OK and cancel buttons and requests a sign from
 * the server; until a reply holding a "sign" key arrives, Update writes five random digits to the
 * label every frame, and a null reply closes the prompt at once. OK passes the configured rateurl
 * to ExternalInterface before closing, and cancel just closes.
 */
using System.Collections;
using UnityEngine;

public class RateOurApp : MonoBehaviour
{
    private bool result = false;
    public GameObject ok;
    public GameObject cancel;
    public UILabel sign;
    void Awake()
    {
        Hide3dTableForPad(true);
        UIEventListener.Get(ok).onClick=OnOK;
        UIEventListener.Get(cancel).onClick=OnCancel;
        BGHttpRequest.simpleRequest(requestSuccess, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/mobile/rateapp.php?sk=" + UserData.sessionKey, false, false);
        Debug.Log(Configs.HttpServerUrl + "/mobile/rateapp.php");
    }


    void Hide3dTableForPad(bool isHide)
    {
    }

    void requestSuccess(object data)
    {
        if (data == null) { OnCancel(null); return; }
        Hashtable json = MiniJSON.jsonDecode(data.ToString()) as Hashtable;
        if (json != null)
        {
            if (json.Contains("sign"))
            {
                result = true;
                sign.text = json["sign"].ToString();
            }
        }
    }
    void OnOK(GameObject go)
    {
        ExternalInterface.callExtern(224, null, UserData.configs["rateurl"].ToString());
        Hide3dTableForPad(false);
        Destroy(this.gameObject);
    }
    void OnCancel(GameObject go)
    {
        Hide3dTableForPad(false);
        Destroy(this.gameObject);
    }
    void Start()
    {
        DepthManager.SET_FLOAT(gameObject, false);
    }
    void OnDestroy()
    {
        DepthManager.DEL_FLOAT(gameObject);
    }
    void Update()
    {
        if (!result)
        {
            string s = string.Empty;
            for (int i = 0; i < 5; i++)
            {
                // Integer Random.Range excludes its upper bound, so each digit is 0 to 8.
                s += Random.Range(0, 9).ToString();
            }
            sign.text = s;
        }
    }
}
