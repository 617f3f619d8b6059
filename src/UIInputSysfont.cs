using UnityEngine;

public class UIInputSysfont: UIInput
{
	public UISysFontLabel syslabel;
	
	public override string text
	{
        get
        {
            if (mDoInit) Init();
            return mText;
        }
        set
        {
            if (mDoInit) Init();

            mText = value;

            if (syslabel != null)
            {
                if (string.IsNullOrEmpty(value)) value = mDefaultText;
                syslabel.Text = (selected ? value + caratChar : value);
                syslabel.color = (selected || value != mDefaultText) ? activeColor : mDefaultColor;
            }
        }
	}

	public override string defaultText
	{
		get
        {
			return mDefaultText;
        }
		set
        {
			if (syslabel.Text == mDefaultText)
            {
				syslabel.Text = value;
            }
            mDefaultText = value;
        }
	}
	
	protected override void Init ()
    {
		if (mDoInit)
        {
            mDoInit = false;
			if (syslabel == null)
            {
				syslabel = GetComponentInChildren<UISysFontLabel>();
            }
            if (syslabel != null)
            {
                if (useLabelTextAtStart) mText = syslabel.Text;
                mDefaultText = syslabel.Text;
                mDefaultColor = syslabel.color;
                mPivot = syslabel.pivot;
                mPosition = syslabel.cachedTransform.localPosition.x;
            }
            else
            {
                enabled = false;
            }
        }
	}
	
	protected override void OnSelect (bool isSelected)
    {
		if (mDoInit)
        {
            Init();
        }
        if (syslabel != null && enabled && NGUITools.GetActive(gameObject))
        {
            if (isSelected)
            {
                mText = (!useLabelTextAtStart &&
                    syslabel.Text == mDefaultText) ? string.Empty : syslabel.Text;
                syslabel.color = activeColor;

#if UNITY_3_4 || UNITY_3_5 || UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_5 || UNITY_4_6 || UNITY_4_7
                if (Application.platform == RuntimePlatform.IPhonePlayer ||
                    Application.platform == RuntimePlatform.MetroPlayerARM ||
                    Application.platform == RuntimePlatform.MetroPlayerX64 ||
                    Application.platform == RuntimePlatform.MetroPlayerX86 ||
                    Application.platform == RuntimePlatform.WP8Player)
                {
                    if (isPassword) 
                    {
                        mKeyboard = TouchScreenKeyboard.Open(mText, TouchScreenKeyboardType.Default, false, false, true);
                    }
                    else
                    {
                        mKeyboard = TouchScreenKeyboard.Open(mText, type, autoCorrect);
                    }
                }
                else
                {
                    Input.imeCompositionMode = IMECompositionMode.On;
                    Transform t = syslabel.cachedTransform;
                    Vector3 worldPos = syslabel.pivotOffset;
                    worldPos.y += syslabel.relativeSize.y;
                    worldPos = t.TransformPoint(worldPos);
                    Input.compositionCursorPos = UICamera.currentCamera.WorldToScreenPoint(worldPos);
                }
#endif

                UpdateLabel();
            }
            else
            {
                if (mKeyboard != null)
                {
                    mKeyboard.active = false;
                }

                if (string.IsNullOrEmpty(mText))
                {
                    syslabel.Text = mDefaultText;
                    syslabel.color = mDefaultColor;
                }
                else
                {
                    syslabel.Text = mText;
                }

#if UNITY_3_4 || UNITY_3_5 || UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_5 || UNITY_4_6 || UNITY_4_7
                Input.imeCompositionMode = IMECompositionMode.Auto;
#endif

                RestoreLabel();
            }
        }
	}
	
	/// <summary>
	/// Append the specified text to the end of the current.
	/// </summary>
	
	protected override void Append (string input)
    {
		for (int i = 0, imax = input.Length; i < imax; ++i)
		{
			char c = input[i];
			
			if (c == 8)  // Backspace
			{
				if (mText.Length > 0)
                {
                    mText = mText.Substring(0, mText.Length - 1);
					SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
                }
			}
			else if (c == '\r' || c == '\n')
			{
				if (UICamera.current.submitKey0 == KeyCode.Return ||
					UICamera.current.submitKey1 == KeyCode.Return)
				{
					if (!syslabel.IsMultiLine || (!Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl)))
					{
						{
							UIInput.current = this;
						}
						if (onSubmit != null) 
                        {
							onSubmit(mText);
                        }
                        if (eventReceiver == null)
                        {
                            eventReceiver = gameObject;
                        }
                        eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
						{
							UIInput.current = null;
						}
						selected = false;
						return;
					}
				}
				if (validator != null)
				{
					c = validator(mText, c);
				}
				if (c == 0) continue;
				if (c == '\n' || c == '\r')
				{
					if (syslabel.IsMultiLine) mText += "\n";
				}
				else
				{
					mText += c;
				}
				SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
			}
			else if (c >= ' ')
			{
				if (validator != null)
				{
					c = validator(mText, c);
				}
				if (c == 0)
                    continue;
				mText += c;
				SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
			}
		}
		UpdateLabel();
	}
	
	protected override void UpdateLabel ()
    {
        if (mDoInit)
        {
            Init();
        }
		if (maxChars > 0 && mText.Length > maxChars)
        {
			mText = mText.Substring(0, maxChars);
		}
        string val = selected ? mText + Input.compositionString + caratChar : mText;
		syslabel.Text = val;
    }
	
	public override void RestoreLabel ()
    {
		if (syslabel != null)
		{
			syslabel.pivot = mPivot;
			Vector3 v = syslabel.cachedTransform.localPosition;
			v.x = mPosition;
			syslabel.cachedTransform.localPosition = v;
		}
	}
}
