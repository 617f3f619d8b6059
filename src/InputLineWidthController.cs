using UnityEngine;

/// <summary>
/// Makes the list's label wrap at the list's own maximum width.
/// </summary>
public class InputLineWidthController : MonoBehaviour 
{
    public UITextList _uiTextList;

    public InputLineWidthController () {
    }

    void Awake () {
        
    }

    // Use this for initialization
    void Start () {
        if (_uiTextList != null) {
            // Narrowed to int because lineWidth is integral; any fractional width is dropped.
            _uiTextList.textLabel.lineWidth = (int) _uiTextList.maxWidth;
        }
    }
	
    // Update is called once per frame
    void Update () {
	
    }
}
