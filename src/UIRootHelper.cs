/*
 * Sets UIRoot.manualHeight from the screen's aspect ratio, every frame in edit mode and at start
 * in play mode. In play mode, Awake counts as the first run, and the next Update logs the height
 * and disables the component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRootHelper : MonoBehaviour
{
	private int runOnceCount;

    
	void Start ()
    {
	
	}
	
	void Update ()
    {
		{
			GetComponent<UIRoot>().manualHeight = CountManualHeight();
		}
        if (Application.isPlaying)
        {
		    if (++runOnceCount == 2)
            {
		        Debug.LogWarning("height:" + GetComponent<UIRoot>().manualHeight);
		        enabled = false;
		    }
        }
	}
	
	void Awake ()
    {
		Update();
	}
	
	static public int CountManualHeight()
    {
		float scrscale = Screen.width * 1f / Screen.height;
		// An exact 1.5 ratio, such as 960x640, returns 640 before the platform checks run.
		if (scrscale == 1.5f)
        {
			return 640;
        }
		else if (Base.IOS_IPHONE)
        {
			return 640;
        }
		else if (Base.IOS_IPAD)
        {
			return 768;
        }
		else
		{
			float maxscrscale = 1.775f;
			float minscrscale = 4f / 3;
			int maxheight = 640;
			if (scrscale < maxscrscale)
			{
                // Other devices interpolate from 768 at 4:3 down to 640 at 1.775, for example
                // 16:10 (1.6) gives 768 minus 0.604 times 128, which rounds to 691. Ratios of
                // 1.775 or more keep 640.
                maxheight = Mathf.RoundToInt(768 - (scrscale - minscrscale) / (maxscrscale - minscrscale) * 128);
			}
			return maxheight;
		}
	}
}
