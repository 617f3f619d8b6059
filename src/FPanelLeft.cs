using UnityEngine;

public class FPanelLeft : MonoBehaviour {
    public FPanelLeftDriver _currentOne = null;

    public FPanelLeft() {
    }

    public FPanelLeftDriver CurrentOne
    {
        get { return _currentOne; }
        set { this._currentOne = value; }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
