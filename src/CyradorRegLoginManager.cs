/*
 * Drives the account form, which switches between login and registration, checks the fields, sends
 * encrypted requests to the Cyrador server and handles the replies. GoLoginReg creates or reuses a
 * single static panel and sets DisplayType, which rearranges the fields and buttons for that mode.
 * Each submit handler disables its button until the matching callback enables it again. Successful
 * replies store the email, access token and account flag in PlayerPrefs through the static
 * properties, where CyradorHallNewAccountBtn and CyradorResetPass also read them.
 */
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

public class CyradorRegLoginManager : MonoBehaviour {
	public static string CyradorRestKey = "YOUR_REST_KEY";
	/// <summary>
	/// NONE is the empty value of lastType and means there is no earlier mode to return to on
	/// close.
	/// </summary>
	public enum formType{
		Login = 0,
		Register = 1,
		NONE = 3,
		LostEmail = 2
	}
	public CyradorRegFormInput email;
	public CyradorRegFormInput nickname;
	public CyradorRegFormInput pass;
	public UISysFontLabel notice;
	public UIButton ButtonGoLogin;
	public UIButton ButtonReg;
	public UIButton ButtonLogin;
	public GameObject lostPassword;
	public UISysFontLabel title;
	/// <summary>
	/// Only GoLoginReg sets this, on iPhone when the panel already exists; OnClose restores it once
	/// and then resets it to NONE.
	/// </summary>
	private formType lastType = formType.NONE;
	private formType _type = formType.Register;
	/// <summary>
	/// The password field's original position, saved on the first switch to Login, because Login
	/// moves the field into the nickname slot and Register must move it back.
	/// </summary>
	private Vector3? passHome;
	public formType DisplayType{
		get{ 
			return _type; 
		}
		set{
			if(value == formType.Login){
				Debug.LogWarning("login");
				notice.Text = Localization.instance.Get("cyradorLoginNotice");
				title.Text = Localization.instance.Get("cyradorLoginTitle");
				ButtonGoLogin.gameObject.SetActive(false);
				ButtonReg.gameObject.SetActive(false);
				ButtonLogin.gameObject.SetActive(true);
				nickname.gameObject.SetActive(false);
				if (passHome == null) passHome = pass.transform.localPosition;
				pass.transform.localPosition = nickname.transform.localPosition;
				nickname.gameObject.SetActive(false);
				lostPassword.SetActive(true);//找回密码按钮
			}else if(value == formType.Register){
				Debug.LogWarning("register");
				notice.Text = Localization.instance.Get("cyradorRegNotice");
				title.Text = Localization.instance.Get("cyradorRegTitle");
				ButtonGoLogin.gameObject.SetActive(true);
				ButtonReg.gameObject.SetActive(true);
				ButtonLogin.gameObject.SetActive(false);
				nickname.gameObject.SetActive(true);
				if (passHome != null) pass.transform.localPosition = passHome.Value;
				lostPassword.SetActive(false);//找回密码按钮
			}else if(value == formType.LostEmail){
			}
			// Every switch refills the email field from the stored address. LostEmail changes
			// nothing else but _type.
			email.input.text = emailAccount;
			_type = value;
		}
	}
	/// <summary>
	/// Kept in PlayerPrefs, so the value outlives the panel; it reads as an empty string when never
	/// set.
	/// </summary>
	public static string emailAccount{
		get{
			return PlayerPrefs.GetString("email", string.Empty);
		}
		set{
			PlayerPrefs.SetString("email", value);
		}
	}
	public static string cyradorAccess_token{
		get{
			return PlayerPrefs.GetString("happiaccesstoken", string.Empty);
		}
		set{
			PlayerPrefs.SetString("happiaccesstoken", value);
		}
	}
	/// <summary>
	/// Stored as 1 or 0, and any value above zero reads as true.
	/// </summary>
	public static bool isCyradorAcccountCreate{
		get{
			return PlayerPrefs.GetInt("happiaccount", 0) > 0;
		}
		set{
			PlayerPrefs.SetInt("happiaccount", value ? 1 : 0);
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows a message dialog parented to this panel at z -80; callback, when not null, is a method
	/// name passed with this object, as regsucc or CorrectEmail.
	/// </summary>
	void showAlert(string msg, string callback){
		if (this.gameObject == null) {
			return;
		}
		GameObject alert = FPAlertDialog.show(this.gameObject, callback, FPAlertDialog.AlertStyle.Message, 
		                                      msg, true);
		alert.transform.parent = this.transform;
		alert.transform.localPosition = new Vector3 (0, 0, -80);
		alert.transform.localScale = Vector3.one;
	}

	void OnGoLoginClick(){
		GoLoginReg (CyradorRegLoginManager.formType.Login);
	}
	void OnRegClick(){
		// The address is saved before any check, so even a rejected attempt updates the stored
		// email.
		emailAccount = email.input.text;
		string emailAcc = email.input.text;
		string name = nickname.input.text;
		string pwd = pass.input.text;
		if (string.IsNullOrEmpty (emailAcc)) {
			showAlert(Localization.instance.Get("emailempty"), null);
			return;
		}
		if (string.IsNullOrEmpty (name)) {
			showAlert(Localization.instance.Get("nameempty"), null);
			return;
		}
		if (string.IsNullOrEmpty (pwd)) {
			showAlert(Localization.instance.Get("passempty"), null);
			return;
		}
		// The fields are encrypted with CyradorRestKey into the query string, and the reply
		// arrives in OnRegBack.
		BGHttpRequest.simpleRequest (OnRegBack, BGHttpRequest.RequestType.TEXT, 
			Configs.CyradorUrl + "/api/user/register?" +
		                             StringTools.EncryptVars(DataUtil.Hash("email", emailAcc, 
		                               									"password", pwd, 
		                               									"nickname", name), CyradorRestKey), false, false);
		// Every path through OnRegBack enables the button again, so it blocks repeat submits only
		// while the request is pending.
		ButtonReg.isEnabled = false;
	}
	void OnRegBack(object data){
		if (data == null) {
			ButtonReg.isEnabled = true;
			showAlert (Localization.instance.Get ("regfailbyserver"), null);
			return;
		}
		Hashtable ret = MiniJSON.jsonDecode (data.ToString()) as Hashtable;
		if (ret == null) {
			ButtonReg.isEnabled = true;
			showAlert (Localization.instance.Get ("regfailbyserver"), null);
			return;
		}
		if (ret.ContainsKey ("error")) {
			ButtonReg.isEnabled = true;
			Hashtable error = ret["error"] as Hashtable;
			// Only error code 1 with a description shows the server's text; any other error just
			// re-enables the button without a message.
			if (error.ContainsKey("code") && System.Convert.ToInt32(error["code"]) == 1 && error.ContainsKey("description")) 
			{
                showAlert(error["description"].ToString(), null);
			}
			return;
		}
		if (!ret.ContainsKey ("status")) {
			ButtonReg.isEnabled = true;
			showAlert(Localization.instance.Get("regfailbyserver"), null);
			return;
		}
		// Status 1 is success, 2 asks for a corrected email and then focuses that field, and 3
		// shows its own message. Any other status only re-enables the button.
		if (ret ["status"].ToString () == "1") {
			isCyradorAcccountCreate = true;
			emailAccount = email.input.text;
			UserData.loginType = UserData.LoginType.GardeVio;
			showAlert(Localization.instance.Get("regstatus1"), "regsucc");
			// The token is read from data.access_token in the reply.
			cyradorAccess_token = (ret["data"] as Hashtable)["access_token"].ToString();
			if (CyradorHallNewAccountBtn.current != null) {
				Destroy(CyradorHallNewAccountBtn.current);
			}
		}else if(ret ["status"].ToString () == "2"){
			showAlert(Localization.instance.Get("regstatus2"), "CorrectEmail");
		}else if(ret ["status"].ToString () == "3"){
			showAlert(Localization.instance.Get("regstatus3"), null);
		}
		ButtonReg.isEnabled = true;
	}
	/// <summary>
	/// Runs from the success dialog, or directly after a login in the hall: destroys the login
	/// scene manager, clears its static reference and quits.
	/// </summary>
	void regsucc(){
		Destroy (LoginSceneManager.onlyone);
		LoginSceneManager.onlyone = null;
		QuitButtonScript.Quit();
	}
	void CorrectEmail(){
		UICamera.selectedObject = email.input.gameObject;
	}
	void OnLoginClick(){
		emailAccount = email.input.text;
		string emailAcc = email.input.text;
		string pwd = pass.input.text;
		if (string.IsNullOrEmpty (emailAcc)) {
			showAlert(Localization.instance.Get("emailempty"), null);
			return;
		}
		if (string.IsNullOrEmpty (pwd)) {
			showAlert(Localization.instance.Get("passempty"), null);
			return;
		}
		
		BGHttpRequest.simpleRequest (OnLoginBack, BGHttpRequest.RequestType.TEXT, 
		                             Configs.CyradorUrl + "/api/user/login?" +
		                             StringTools.EncryptVars(DataUtil.Hash("email", emailAcc, 
		                               									"password", pwd), CyradorRestKey), false, false);
		ButtonLogin.isEnabled = false;
	}
	/// <summary>
	/// Returns to the previous mode once if GoLoginReg recorded one; otherwise it leaves the panel.
	/// </summary>
	void OnClose(){
		if (lastType == formType.NONE) {
			FPanelHelper.goBackCurrent();
		} else {
			DisplayType = lastType;
			lastType = formType.NONE;
		}
	}
	void OnLoginBack(object data){
		if (data == null) {
			ButtonLogin.isEnabled = true;
			showAlert (Localization.instance.Get ("loginfailbyserver"), null);
			return;
		}
		Hashtable ret = MiniJSON.jsonDecode (data.ToString()) as Hashtable;
		if (ret == null || !ret.ContainsKey ("status")) {
			ButtonLogin.isEnabled = true;
			showAlert(Localization.instance.Get("loginfailbyserver"), null);
			return;
		}
		if (ret ["status"].ToString () == "1") {
			emailAccount = email.input.text;
			isCyradorAcccountCreate = true;
			if (CyradorHallNewAccountBtn.current != null) {
				Destroy(CyradorHallNewAccountBtn.current);
			}
			cyradorAccess_token = (ret["data"] as Hashtable)["access_token"].ToString();
			UserData.loginType = UserData.LoginType.GardeVio;
			// In the hall, regsucc clears LoginSceneManager.onlyone first, so the guest login
			// below runs only outside the hall.
			if(Global.isInHall()){
				regsucc();
			}
			if(LoginSceneManager.onlyone != null)
			{
				LoginSceneManager.onlyone.guestHttpLogin();
			}
		}else if(ret ["status"].ToString () == "0"){
			showAlert(Localization.instance.Get("loginfail"), null);
		}
		ButtonLogin.isEnabled = true;
	}

	/// <summary>
	/// 切换到重置密码子界面
	/// </summary>
	void OnLostClick(){
		// Opens the reset-password panel as a child of this form at z -100, in front of it.
		GameObject reset = (GameObject)Instantiate (Resources.Load ("Profabs/FunctionPanel-IOS/FPanel-RegLogin/FPanel-ResetEmail"));
		reset.transform.parent = transform;
		reset.transform.localScale = new Vector3 (1, 1, 1);
		reset.transform.localPosition=new Vector3(0,0,-100);
	}
	/// <summary>
	/// Any mode other than Login, including LostEmail and NONE, submits a registration.
	/// </summary>
	void GoSubmit(){
		if (_type == formType.Login) {
			OnLoginClick();
		}else{
			OnRegClick();
		}
	}

	void OnNickSubmit(){
		UICamera.selectedObject = pass.input.gameObject;
	}
	
	void OnPassSubmit(){
		GoSubmit ();
	}
	
	/// <summary>
	/// Return moves focus from email to nickname when it is visible, otherwise straight to the
	/// password; return there submits.
	/// </summary>
	void OnEmailSubmit(){
		if (nickname.gameObject.activeSelf) {
			UICamera.selectedObject = nickname.input.gameObject;
		}else{
			UICamera.selectedObject = pass.input.gameObject;
		}
	}
	
	/// <summary>
	/// The single shared panel instance; GoLoginReg reuses it while it exists.
	/// </summary>
	static GameObject friend;

	public static void GoLoginReg(formType tp){
		//对于应用类型根据不同的分辨率建立不同的预设体
		if (Base.IOS_IPHONE) {
			if (friend == null) {
				friend = FPanelHelper.createNewPanel ("Profabs/FunctionPanel-IOS/FPanel-RegLogin/FPanel-RegLogin");
			} else {
				// Reusing the panel records its current mode, so OnClose can switch back to it.
				friend.GetComponent<CyradorRegLoginManager>().lastType = friend.GetComponent<CyradorRegLoginManager>().DisplayType;
			}
			friend.GetComponent<CyradorRegLoginManager> ().DisplayType = tp;
		} else if (Base.IOS_IPAD || Base.PC) {
			if (friend == null) {
				friend = (GameObject)Instantiate (Resources.Load ("Profabs/FunctionPanel/FPanel-RegLogin/FPanel-RegLogin-ipad"));
				friend.transform.parent = LoginSceneManager.rootPanel.transform;
				friend.transform.localPosition = new Vector3 (0, 0, -250);
			}
			friend.GetComponent<CyradorRegLoginManager>().DisplayType = tp;
		}
		friend.transform.localScale = new Vector3 (1, 1, 1);
	}
}
