// Stand-in for NGUI 2.x's input side: UICamera (which sends the touch messages), buttons, button
// messages, checkboxes, sliders, inputs and event listeners. UICamera.Click / Type / Check do what a
// touch on the object does, for the host and for tests.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Imitates NGUI's input components. UICamera's static helpers select an object and then send it
/// the OnPress, OnClick, OnInput and OnSelect messages that a touch would send. The button,
/// checkbox, slider, input and listener components react to those messages. Selection is shared
/// through UICamera.selectedObject, which UIInput reads to decide whether it takes typed text. No
/// real input is read here, whereas NGUI's UICamera raycasts from a camera to find the touched
/// collider.
/// </summary>
public class UICamera : MonoBehaviour
{
	static GameObject mSelected;
	static UICamera mCurrent;

	public KeyCode submitKey0 = KeyCode.Return;
	public KeyCode submitKey1 = KeyCode.None;

	public static Vector2 lastTouchPosition = Vector2.zero;
	public static GameObject hoveredObject;

	/// <summary>
	/// Here a UICamera is found or created on the first read, whereas in NGUI this names the camera
	/// sending the current event.
	/// </summary>
	public static UICamera current {
		get {
			if (mCurrent == null) mCurrent = Object.FindObjectOfType<UICamera>();
			if (mCurrent == null) {
				GameObject go = new GameObject("UICamera");
				Object.DontDestroyOnLoad(go);
				mCurrent = go.AddComponent<UICamera>();
			}
			return mCurrent;
		}
	}

	public static Camera currentCamera { get { return current.GetComponent<Camera>() ?? current.gameObject.AddComponent<Camera>(); } }

	/// <summary>The selected object: it gets OnSelect(false), the new one OnSelect(true).</summary>
	public static GameObject selectedObject {
		get { return mSelected; }
		set {
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Whether a touch reaches the object: active, and its collider (if any) enabled.</summary>
	public static bool Touchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		// An object without a collider counts as touchable here, whereas NGUI reaches objects only
		// through a collider raycast.
		return c == null || c.enabled;
	}

	/// <summary>A tap on the object, as a touch sends it: OnPress(true), OnPress(false), OnClick.</summary>
	public static bool Click(GameObject go)
	{
		if (!Touchable(go)) return false;
		selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Typing into an input and pressing return: selects it, sends the text, then the submit.</summary>
	public static bool Type(GameObject go, string text)
	{
		if (!Touchable(go)) return false;
		selectedObject = go;
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) input.text = "";
		go.SendMessage("OnInput", text, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnInput", "\n", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Checking a box: a tap on it when the state differs.</summary>
	public static bool Check(GameObject go, bool state)
	{
		UICheckbox cb = go == null ? null : go.GetComponent<UICheckbox>();
		if (cb == null || !Touchable(go)) return false;
		if (cb.isChecked != state) Click(go);
		return cb.isChecked == state;
	}
}

/// <summary>
/// This stub only remembers its target, whereas NGUI's version tweens the target's colour on hover
/// and press.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;

	protected virtual void Start() { if (tweenTarget == null) tweenTarget = gameObject; }
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;
	bool mEnabled = true;

	/// <summary>Whether the button takes touches: its collider's state when it has one.</summary>
	public bool isEnabled {
		get {
			Collider c = GetComponent<Collider>();
			return c != null ? c.enabled : mEnabled;
		}
		set {
			mEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	/// <summary>
	/// Only click, press and release are handled here, so the hover and double-click triggers never
	/// fire; NGUI sends them from OnHover and OnDoubleClick.
	/// </summary>
	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren) {
			foreach (Transform t in target.GetComponentsInChildren<Transform>(true))
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		} else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// These keep their settings only, whereas NGUI's versions offset, scale, play a sound or play an
/// animation in response to touches.
/// </summary>
public class UIButtonOffset : MonoBehaviour { public Vector3 pressed = new Vector3(2f, -2f); }
public class UIButtonScale : MonoBehaviour { public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f); }
public class UIButtonSound : MonoBehaviour { public float volume = 1f; }
public class UIButtonPlayAnimation : MonoBehaviour { public GameObject target; public string clipName; }

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public static UICheckbox current;
	public UISprite checkSprite;
	/// <summary>The state before its Start; a box that starts checked tells its receiver at Start.</summary>
	public bool startsChecked;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;
	bool mChecked;
	bool mStarted;

	public bool isChecked {
		get { return mStarted ? mChecked : startsChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Start()
	{
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted) {
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mChecked == state) return;
		if (radioButtonRoot != null && state) {
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		}
		mChecked = state;
		if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		current = this;
		if (onStateChange != null) onStateChange(state);
		GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
		current = null;
	}
}

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange(float val);

	public static UISlider current;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public OnValueChange onValueChange;
	public int numberOfSteps;
	[SerializeField] float rawValue = 1f;

	public float sliderValue {
		get {
			float v = rawValue;
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return v;
		}
		set {
			float v = Mathf.Clamp01(value);
			if (rawValue == v) return;
			rawValue = v;
			current = this;
			if (onValueChange != null) onValueChange(sliderValue);
			GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}
}

public class UIInput : MonoBehaviour
{
	public delegate char Validator(string currentText, char nextChar);
	public delegate void OnSubmit(string inputString);

	public static UIInput current;

	public UILabel label;
	public int maxChars;
	public string caratChar = "|";
	public Validator validator;
	public TouchScreenKeyboardType type = TouchScreenKeyboardType.Default;
	public bool isPassword;
	public bool autoCorrect;
	public bool useLabelTextAtStart;
	public Color activeColor = Color.white;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public OnSubmit onSubmit;

	protected string mText = "";
	protected string mDefaultText = "";
	protected Color mDefaultColor = Color.white;
	public float mPosition;
	protected UIWidget.Pivot mPivot = UIWidget.Pivot.Left;
	protected TouchScreenKeyboard mKeyboard;
	protected bool mDoInit = true;

	public virtual string defaultText {
		get { return mDefaultText; }
		set {
			if (label != null && label.text == mDefaultText) label.text = value;
			mDefaultText = value;
		}
	}

	public virtual string text {
		get {
			if (mDoInit) Init();
			return mText;
		}
		set {
			if (mDoInit) Init();
			mText = value ?? "";
			if (label != null) {
				label.text = string.IsNullOrEmpty(mText) ? mDefaultText : (selected ? mText + caratChar : mText);
				label.color = (selected || !string.IsNullOrEmpty(mText)) ? activeColor : mDefaultColor;
			}
		}
	}

	public bool selected {
		get { return UICamera.selectedObject == gameObject; }
		set {
			if (!value && UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
			else if (value) UICamera.selectedObject = gameObject;
		}
	}

	protected virtual void Init()
	{
		if (!mDoInit) return;
		mDoInit = false;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) {
			if (useLabelTextAtStart) mText = label.text;
			mDefaultText = label.text;
			mDefaultColor = label.color;
			mPivot = label.pivot;
			mPosition = label.cachedTransform.localPosition.x;
		} else enabled = false;
	}

	void Awake() { Init(); }

	protected virtual void OnSelect(bool isSelected)
	{
		if (mDoInit) Init();
		if (label == null || !enabled || !NGUITools.GetActive(gameObject)) return;
		if (isSelected) {
			mText = (!useLabelTextAtStart && label.text == mDefaultText) ? "" : label.text;
			label.color = activeColor;
			UpdateLabel();
		} else {
			if (string.IsNullOrEmpty(mText)) {
				label.text = mDefaultText;
				label.color = mDefaultColor;
			} else label.text = mText;
			RestoreLabel();
		}
	}

	void OnInput(string input)
	{
		if (mDoInit) Init();
		if (selected && enabled && NGUITools.GetActive(gameObject)) Append(input);
	}

	protected virtual void Append(string input)
	{
		foreach (char ch in input) {
			char c = ch;
			if (c == 8) {
				if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
			} else if (c == '\r' || c == '\n') {
				current = this;
				if (onSubmit != null) onSubmit(mText);
				if (eventReceiver == null) eventReceiver = gameObject;
				eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
				current = null;
				selected = false;
				return;
			} else if (c >= ' ') {
				if (validator != null) c = validator(mText, c);
				if (c == 0) continue;
				mText += c;
			}
			SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
		}
		UpdateLabel();
	}

	protected virtual void UpdateLabel()
	{
		if (mDoInit) Init();
		if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
		if (label != null) label.text = selected ? mText + caratChar : mText;
	}

	public virtual void RestoreLabel()
	{
		if (label == null) return;
		label.pivot = mPivot;
		Vector3 v = label.cachedTransform.localPosition;
		v.x = mPosition;
		label.cachedTransform.localPosition = v;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	/// <summary>
	/// Only click, press and select are forwarded here, whereas NGUI's listener also has hover,
	/// drag, drop, input, key, scroll and double-click delegates.
	/// </summary>
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}
