using UnityEngine;

public class VitalBarDriver : MonoBehaviour {
	
	public VitalBar vbar;
	public string str;
	public int curValue;
	public int maxValue;
	private float tempTest;
	public bool isDisplayText = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		// Each click adds another curValue/maxValue, e.g. 25/100 gives 0.25, 0.5, 0.75. Nothing is
		// clamped here, and maxValue must be nonzero.
		tempTest += (float)curValue / (float)maxValue;
		vbar.UpdateDisplay(tempTest, isDisplayText);
	}
}
