/*
 * On click, hides the inbox list and shows the message reader.
 */
using UnityEngine;

public class FPLookEmailDriver : MonoBehaviour {
    public GameObject LookEmailObj;
    public GameObject InboxList;

    public void OnClick()
    {
        InboxList.SetActive(false);
        LookEmailObj.SetActive(true);
    }
}
