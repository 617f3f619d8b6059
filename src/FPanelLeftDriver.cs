/*
 * Tracks which left-panel button is selected: on release, a driver copies the previously selected
 * driver's first animation target into its own second animation, then registers itself as the
 * shared FPanelLeft's current one.
 */
using UnityEngine;

public class FPanelLeftDriver : MonoBehaviour {
    public FPanelLeft fPanelLeft = null;
    public UIButtonPlayAnimation[] uiAnimal = null;
    public UICheckbox uiCBox = null;

    public FPanelLeftDriver() {
    }

    public UIButtonPlayAnimation[] UiAnimal { 
        get { return uiAnimal; }
        set { this.uiAnimal = value; }
    }

    public void Awake() {
        // Collects every UIButtonPlayAnimation on this GameObject; OnPress reads indexes 0 and 1,
        // so at least two are expected.
        uiAnimal = GetComponents<UIButtonPlayAnimation>();
        if (uiAnimal == null) {
            LogI("uiAnimal is null!");
        } else {
            LogI("uiAnimal is not null!"+uiAnimal.Length);
        }
    }


    void OnPress(bool pressed) {
        if (pressed) {
            return;
        }
        
        // Runs on release only, and expects CurrentOne to be set whenever it differs from this.
        if (fPanelLeft.CurrentOne != this) {

            uiAnimal[1].target = fPanelLeft.CurrentOne.uiAnimal[0].target;

            LogI("not equal object!");
        } else {
            LogI("equal object!");
        }
        fPanelLeft.CurrentOne = this;
    }

    public void OnHover() {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LogI(string message) {
        Debug.Log(message);
    }

    public void LogW(string message) {
        Debug.LogWarning(message);
    }

    public void LogE(string message) {
        Debug.LogError(message);
    }
}
