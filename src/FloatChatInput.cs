/*
 * Shows an optional "to nickname" prefix in NameFont and moves the ChatFont input text so it
 * starts after that prefix. PrivateChat sets the prefix and schedules CorrectPosition with delay
 * 3; a click on the input repositions the text again.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class FloatChatInput : MonoBehaviour {
	
	public UISysFontLabel NameFont;
	public UILabel ChatFont;

	// Use this for initialization
	string name;
	void Start () {
	}
	
	public void PrivateChat (string _nickname) {
		if(_nickname != null && _nickname != string.Empty){
			// A null or empty nickname clears the prefix.
			name = string.Format(LangPack.getLang("chat_tosome","你對{0}說:"), _nickname);
		}
		else{
			name = string.Empty;
		}
		NameFont.Text = name;
		FrameDelayCall.Add(new FrameDelayCall.DelayCall (CorrectPosition), 3, this, false);
	}
	
	void OnClick() {
		CorrectPosition();
	}
	
	void CorrectPosition() {
		// The prefix label's x scale is used as its width. The text starts 9 units past it, and
		// the line width is 400 minus it.
		if(NameFont.GetType().Name == typeof(UISysFontLabel).Name) {
			UISysFontLabel SysLabel = NameFont as UISysFontLabel;
			ChatFont.cachedTransform.localPosition = new Vector3(SysLabel.transform.localScale.x+9, 0, -2);
			ChatFont.transform.localPosition = new Vector3(SysLabel.transform.localScale.x+9, 0, -2);
			ChatFont.lineWidth = (int)(400 - SysLabel.transform.localScale.x);
			GetComponent<UIInput>().mPosition = ChatFont.transform.localPosition.x;
			print(ChatFont.cachedTransform.localPosition.ToString());
			print(SysLabel.transform.localScale.ToString());
		}
		else {
			// Estimates the prefix width by counting characters: 20 for each one in the CJK range
			// and 10 for any other. For example, "你對Bob說:" has 3 CJK characters and 4 others, so x
			// = 60 + 40 = 100.
			Match m = Regex.Match(name, "[\u4e00-\u9fa5]");
			int c=0;
			while (m.Success) {
				c++;
				m = m.NextMatch();
			}
			int x = c * 20 + (name.Length-c)*10;
			ChatFont.transform.localPosition = new Vector3(x, 0, -2);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
