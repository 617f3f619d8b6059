using UnityEngine;

/// <summary>
/// Click handlers are looked up by method name, so renaming them detaches the buttons.
/// </summary>
public class FPanelMain : MonoBehaviour {

    public FPanelMain() {
    }

    void FPanel_use_btOnClick() {
        Debug.Log("FPanel_use_btOnClick");
    }

    void FPanel_send_btOnClick() {
        Debug.Log("FPanel_send_btOnClick");
    }

    void FPanel_close_btOnClick() {
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
