using UnityEngine;

/// <summary>
/// UI vital bar, including Health bar, Mana bar, Ex bar, lens bar
/// </summary>
public class VitalBar : MonoBehaviour 
{
	/// <summary>
	/// The _ label.
	/// </summary>
	public UILabel _Label;
	/// <summary>
	/// The slider of NGUI.
	/// </summary>
	UISlider _slider;
	
	public VitalBar () 
	{
	}
    
    /// <summary>
    /// Without a UISlider on this object, later updates change only the text.
    /// </summary>
    void Awake()
    {

        _slider = GetComponent<UISlider>();
        if(_slider == null)
        {
            return;
        }
    }

	// Use this for initialization
	void Start () 
    {
		// Starts the bar empty and leaves the label text untouched.
		UpdateDisplay(0f, false);
	}

	/// <summary>
    /// Updates the display.
    /// </summary>
    /// <param name='x'>
    /// target value X.
    /// </param>
    public void UpdateDisplay(float x)
    {

        // Clamps to the slider's 0 to 1 range; for example 1.4 becomes 1 and -0.2 becomes 0.
        if(x < 0f)
        {
            x = 0f;
        }
        else if(x > 1f)
        {
            x = 1f;
        }
        
        if (_slider != null)
        {
            _slider.sliderValue = x;
        }
        else
        {
        }
    }
	
	
	public void UpdateDisplay(float x, bool isDisplayText)
	{
        UpdateDisplay(x);


        // Clamped again locally because the call above does not change this copy of x.
        if(x < 0f)
        {
            x = 0f;
        }
        else if(x > 1f)
        {
            x = 1f;
        }
        
        if(isDisplayText && _Label != null)
		{
			// Shown as whole percent truncated, e.g. 0.456 gives "45/100".
			_Label.text = ((int) (x * 100f)) + "/100";
		}
	 }

    /// <summary>
    /// Updates the display.
    /// </summary>
    /// <param name='x'>
    /// X.
    /// </param>
    /// <param name='isDisplayText'>
    /// Is display text.
    /// </param>
    /// <param name='str'>
    /// String.
    /// </param>
    public void UpdateDisplay(float x, bool isDisplayText, string str)
    {
        UpdateDisplay(x);

        if (x < 0f)
        {
            x = 0f;
        }
        else if (x > 1f)
        {
            x = 1f;
        }

        // An empty string keeps the previous label text instead of blanking it.
        if (isDisplayText && str != string.Empty && _Label != null)
        {
            _Label.text = str;
        }
    }
    
    void OnSliderChange()
    {
    }
    
    
}
