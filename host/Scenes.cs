// The scene table: for each scene name the code loads, the root objects that the scene's own
// scripts and the user's actions need, named as the code finds them, with the inspector fields set
// that the code reads. No art and no layout beyond names; the panels' prefabs are in Panels.cs.
using System;
using UnityEngine;
using GardeVio.PelteNo;

public static partial class Scenes
{
	/// <summary>True for the phone layout (the 960x640 scenes).</summary>
	public static bool phone;

	public static string FirstScene { get { return phone ? "Login960x640" : "Login"; } }

	/// <summary>phone: an Android phone (960x640); tablet: an Android tablet (1024x768); pc: Windows.</summary>
	public static bool SetPlatform(string name)
	{
		switch (name) {
			case "phone": Application.platform = RuntimePlatform.Android; Screen.width = 960; Screen.height = 640; break;
			case "tablet": Application.platform = RuntimePlatform.Android; Screen.width = 1024; Screen.height = 768; break;
			case "pc": Application.platform = RuntimePlatform.WindowsPlayer; Screen.width = 1024; Screen.height = 768; break;
			default: return false;
		}
		phone = name == "phone";
		return true;
	}

	/// <summary>Builds the named scene (Engine.sceneLoader).</summary>
	public static void Load(string name)
	{
		Panels();
		switch (name.Replace("960x640", "")) {
			case "Login": Login(); break;
			case "LoginProgress": LoginProgress(); break;
			case "HallScene": Hall(); break;
			case "GameScene":
				RoomInfo room = HallInfo.instance.currentRoomInfo;
				if (room != null && room.type == BaccaratRoomType) Baccarat(); else PaiGow();
				break;
			case "empty": break;
			default: Debug.LogError("no scene " + name); break;
		}
	}

	/// <summary>The rooms whose index (RoomInfo.type) is 2 are Baccarat tables; the others Pai Gow.</summary>
	public const int BaccaratRoomType = 2;

	// ---- building blocks ----

	/// <summary>A new object under parent (or a root).</summary>
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}

	/// <summary>A new object with a component of type T.</summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A touchable object (a collider) with a label child, and its script T.</summary>
	public static T Button<T>(string name, GameObject parent, string text = null) where T : Component
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		Add<UILabel>("Label", go).text = text ?? name;
		Add<UISprite>("Background", go);
		return go.AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel l = Add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	/// <summary>The UI root every scene has: "UI Root" / Camera / "Anchor" / "Panel".</summary>
	public static GameObject UIRoot(out GameObject anchor)
	{
		GameObject root = Obj("UI Root");
		root.AddComponent<UIRoot>().manualHeight = phone ? 640 : 768;
		GameObject cam = Obj("Camera", root);
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		anchor = Obj("Anchor", cam);
		GameObject panel = Obj("Panel", anchor);
		panel.AddComponent<UIPanel>();
		return panel;
	}

	// ---- Login and LoginProgress ----

	static void Login()
	{
		GameObject anchor;
		GameObject panel = UIRoot(out anchor);
		Add<LoginSceneManager>("Login");

		GameObject buttons = Obj("LoginButtons", panel);
		GameObject guest = Button<GuestButtonScript>("GuestButton", buttons, "Guest").gameObject;
		GameObject facebook = Button<FacebookButtonScript>("FacebookButton", buttons, "Facebook").gameObject;
		GameObject sina = Button<SinaButtonScript>("SinaButton", buttons, "Sina Weibo").gameObject;
		GameObject tencent = Button<TencentButtonScript>("TencentButton", buttons, "Tencent Weibo").gameObject;
		GameObject account = Button<CyradorHallNewAccountBtn>("AccountButton", buttons, "Account").gameObject;
		account.GetComponent<CyradorHallNewAccountBtn>().loginType = CyradorRegLoginManager.formType.Login;
		LoginHelpBtnClick help = Button<LoginHelpBtnClick>("HelpButton", buttons, "Help");
		help.rootTrans = panel.transform;
		help.helpPrefab = (GameObject)Resources.Load(HelpPath);
		HallsSettingDr settingsButton = Button<HallsSettingDr>("SettingsButton", buttons, "Settings");
		settingsButton.rootTrans = panel.transform;
		settingsButton.settingPrefab = (GameObject)Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-Setting");
		GameObject settings = settingsButton.gameObject;
		Button<LocalButtonClick>("LocalButton", buttons, "Local");
		Label("VersionLabel", panel).gameObject.AddComponent<VerBundle>();
		if (phone) {
			LocaleManager locale = buttons.AddComponent<LocaleManager>();
			locale.facebookButton = facebook;
			locale.tencentWeiBoButton = tencent;
			locale.sinaWeiBoButton = sina;
			locale.guestButton = guest;
			locale.line = Obj("Line", buttons);
			locale.cyradorLoginButton = account;
			locale.helpButton = help.gameObject;
			locale.settingsButton = settings;
		} else {
			IpadlocaleManager locale = buttons.AddComponent<IpadlocaleManager>();
			locale.facebookButton = facebook;
			locale.tencentWeiBoButton = tencent;
			locale.sinaWeiBoButton = sina;
			locale.cyradorLoginButton = account;
			locale.guestButton = guest;
		}
	}

	static void LoginProgress()
	{
		GameObject anchor;
		GameObject panel = UIRoot(out anchor);
		UISlider bar = Add<UISlider>("ProgressBar", panel);
		bar.sliderValue = 0f;
		Add<LoadingDr>("Loading", panel).loading_icon = Obj("LoadingIcon", panel);
		Button<LoginCancel>("CancelButton", panel, "Cancel");
	}
}
