/*
 * Shows a player profile popup. A static newUserInfo call closes any open panel, instantiates a
 * new one that zooms in from the last touch, and stores the uid or username; Start then requests
 * user info by username if given, else by uid. requestSuccessed fills money, level progress and
 * win statistics from the JSON reply, and requestSuccessedTexture adds the avatar. The buttons act
 * on the shown player and close the panel through OnPress.
 */
using System;
using System.Collections;

using UnityEngine;


public class CommonIPHONEPlayerInfoPanel : MonoBehaviour, BGIRequestResult
{
	#region BGIRequestResult members

	public void requestSuccessed(string responeStr, int requestTag)
	{
		// The decoded reply is kept in info so OnFriendClick can pass it to FPanelData.addFriend.
		Hashtable info = MiniJSON.jsonDecode(responeStr) as Hashtable;
        this.info = info;
		// A nonzero _addGolds from newUserInfo is shown instead of the server's golds.
		BGTools.FindChild(gameObject, "MoneyLabel").GetComponent<UILabel>().text = _addGolds > 0? NumberUtil.formatLongNumber(_addGolds.ToString(),0): NumberUtil.formatLongNumber(info["golds"].ToString(),0);
		BGTools.FindChild(gameObject, "PlayerLevelLabel").GetComponent<UILabel>().text = "Lv." + info["level"];
		UISysFontLabel nameLabel = BGTools.FindChild(gameObject, "PlayerNameLabel").GetComponent<UISysFontLabel>();
		nameLabel.Text = info["nickname"].ToString();
		if (player != null && player.star > 0) {
			nameLabel.color = Color.red;
		} 
		insance._nickname = info["nickname"].ToString();
        insance._uid = int.Parse(info["uid"].ToString());
        // A panel opened by uid learns the username only here, so the avatar request Start skipped
        // is sent now.
        if (insance._username == null && info["username"] != null)
        {
            insance._username = info["username"].ToString();
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl + _username, 1, 20f, false, false);
        }
		String mLevel = info["level"].ToString();
		long m_exps = long.Parse(info["exps"].ToString());
		if(FPanelData.LevelsList!=null)
		{
			Hashtable sub = FPanelData.LevelsList[mLevel] as Hashtable;
			long nexps = System.Convert.ToInt64(sub["exps"]);
			long nup_exps = System.Convert.ToInt64(sub["up_exps"]);
			
			// Progress inside the current level is (exps - level's exps) / up_exps, e.g. exps
			// 1500, level start 1000, up_exps 2000 gives 0.25.
			float f = (float)(m_exps-nexps)/(float)nup_exps;
			// Formatting to two decimals and parsing back rounds the value, so the label reads
			// like 25%.
			f = float.Parse(f.ToString("0.00"));
			BGTools.FindChild(gameObject, "LevelLabel").GetComponent<UILabel>().text = f*100+"%";
			levelProgress.GetComponent<UISlider>().sliderValue = f;
		}

		int nrounds = int.Parse(info["rounds"].ToString());
		int nwins = int.Parse(info["wins"].ToString());
		// nloses holds the win count, so the second label shows rounds minus wins: 40 rounds and
		// 10 wins give 30 and 25.00%, and zero rounds gives 0.00%.
		int nloses = nwins;
		int nothers = nrounds-nloses;
		this.winLabel.text = NumberUtil.formatAddDou(info["wins"].ToString());
		this.loseLabel.text = string.Empty+nothers;
		this.winPLabel.text= (nrounds>0?(float)nloses/(float)nrounds*100:0f).ToString("0.00")+"%";
		this.bossLabel.text =  NumberUtil.formatAddDou(info["bosses"].ToString()); 
		this.maxGoldLabel.text = NumberUtil.formatAddDou(info["maxgolds"].ToString());
		int isvip = System.Convert.ToInt32(info["vip"]);
		if(isvip!=0)
		{
			   NGUITools.SetActive(vipFlag,true);
		}


	}

    

	public void requestFail(int requestTag)
	{
		print("Pic test fail:");
	}

	public void requestSuccessedTexture(Texture texure, int requestTag)
	{

		// Each image reply adds a new UITexture child: on iPad or PC it sits on headBg one depth
		// above it, on iPhone at a fixed spot with depth 100, otherwise at the origin.
		UITexture tex = NGUITools.AddWidget<UITexture>(this.gameObject);

		Vector3 v3 = new Vector3(0,0,0);

		if (Base.IOS_IPAD || Base.PC)
		{
			v3 = headBg.transform.localPosition;
		}
		else if (Base.IOS_IPHONE)
		{
			v3 = new Vector3(-214,106,0);
		}

		tex.gameObject.transform.localPosition = new Vector3(v3.x, v3.y,-20);
		tex.material = new Material(Shader.Find("Unlit/Transparent Colored")); 
		tex.material.mainTexture = texure;
		tex.transform.localScale = new Vector3(90,90,0);
		tex.gameObject.transform.parent = base.gameObject.transform;
		if (Base.IOS_IPAD || Base.PC)
		{
			tex.depth = headBg.GetComponent<UISprite>().depth + 1;
		}
		else if (Base.IOS_IPHONE)
		{
			tex.depth = 100;
		}
		tex.alpha = 0;
		TweenAlpha.Begin(tex.gameObject, 1.0f, 1.0f);
	}

	#endregion

    #region Mine Methods



    void OnEnable()
	{	
		// Handlers are attached while enabled and removed on disable, so each enable adds them
		// once.
		addmail.clickListener+=OnMailClick;
		addChat.clickListener+=OnChatClick;
		addFriend.clickListener+=OnFriendClick;
		useItem.clickListener+=OnUseItemClick;
	}
	void OnDisable()
	{	
		addmail.clickListener-=OnMailClick;
		addChat.clickListener-=OnChatClick;
		addFriend.clickListener-=OnFriendClick;
		useItem.clickListener-=OnUseItemClick;
		iTween.Resume(gameObject);
	}

	void Awake()
	{
		// Visibility here depends only on game state: mail is hidden for the banker, friend shows
		// only in game, and chat shows in game or hall.
		this.addmail.gameObject.SetActive(!Global.isBanker());
		this.addFriend.gameObject.SetActive(Global.isInGame());
		this.addChat.gameObject.SetActive(Global.isInGame() || Global.isInHall());

        NGUITools.SetActive(vipFlag, false);
	}

	void Start()
	{
		useItemButton.SetActive(false);
		coverSprite.SetActive(false);
		arrowSprite.SetActive(false);
		itemInfoText.SetActive(false);
		if(_username == GardeVio.PelteNo.HallInfo.instance.player.username)
		{
			this.addFriend.gameObject.SetActive(false);
		}
		player = GamePlayerData.GetInstance().getPlayer(_username);
		// With no GamePlayerData entry for the username, or a pos of -1, all six item buttons are
		// darkened.
		if(player==null || player.pos==-1)
		{
			itemButton1.GetComponent<GameIPHONEPayItemButton>().changeToDark();
			itemButton2.GetComponent<GameIPHONEPayItemButton>().changeToDark();
			itemButton3.GetComponent<GameIPHONEPayItemButton>().changeToDark();
			itemButton4.GetComponent<GameIPHONEPayItemButton>().changeToDark();
			itemButton5.GetComponent<GameIPHONEPayItemButton>().changeToDark();
			itemButton6.GetComponent<GameIPHONEPayItemButton>().changeToDark();
		}
		// The avatar is fetched here only when a username is known; uid-only panels fetch it once
		// the info reply names the user.
		if (_username != null) {
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl + _username, 1, 20f, false, false);
		print("头像地址:"+Configs.HttpServerAvatarUrl + _username);
		}
		// Info is requested by username when given, else by uid; a known friend hides add-friend
		// either way.
		if(_username != null)
		{
			if(FPanelData.isMyFriend(_username))
			{
				this.addFriend.gameObject.SetActive(false);
			}
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=username&username=" + _username, 1, 20f, false, false);
		}
		else
		{
			if(FPanelData.isMyFriend(_uid))
			{
				this.addFriend.gameObject.SetActive(false);
			}
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=uid&uid=" + _uid, 1, 20f, false, false);
		}
		if(insance==null)
		{
			this.addChat.gameObject.SetActive(false);
		}
		if(UserData.username.Equals(_username))
		{
			isSelf=true;
		}
	}

	void OnMailClick()
	{
		if (email != null)
		{
			Destroy(email);
		}

		// iPhone loads the IOS email prefab under rootPanel at x = FPanelHelper.scrW(); iPad and
		// PC load the other prefab under TablePanel at the center.
		if (Base.IOS_IPHONE)
		{
			email = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
			email.transform.parent = LoginSceneManager.rootPanel.transform;
			email.transform.localPosition = new Vector3(FPanelHelper.scrW(),0,-200);

		}

		else if (Base.IOS_IPAD || Base.PC)
		{
			email = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
			email.transform.parent = GameObject.Find("TablePanel").transform;
			email.transform.localPosition = new Vector3(0,0,-200);
		}

		email.transform.localScale = new Vector3(1,1,1);
		FPEmailStartDr email_=email.GetComponent<FPEmailStartDr>();
		FPEmail mail = new FPEmail();
        mail.username = insance._username;
		mail.fromid = insance._uid+string.Empty;
        mail.nickname = insance._nickname;
        mail.title = insance._nickname;
		email_.fpMail = mail;
        email_.fpanelType = FPEmailStartDr.FPanelType.WriteEmail;
		OnPress(true);
	}
	void OnFriendClick()
	{
		if(FPanelData.isMyFriend(_username))
		{
		}
		else
		{
            HappiStat.setPoint("ClickAddGameFriend", "社交");
			// Sends the friend request over the socket, adds the cached info to the local friend
			// list, then reports the action over HTTP.
			ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendBeFriend(_username);
			FPanelData.addFriend(info);
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/main/purpose.php?ac=drop&cmd=addfriend&sk=" + UserData.sessionKey, 0, 20f, false, false);
		}		
		OnPress(true);
	}
	void OnChatClick()
	{
        // An empty nickname returns without closing the panel.
        if (insance._nickname == string.Empty)
        {
            return;
        }

        HappiStat.setPoint("ClickChat", "社交");

		FloatChatManager fc = GameObject.Find("ChatPanel").GetComponent<FloatChatManager>();
		if(fc!=null)
		{
            fc.setPrivateChat(_uid, this._username, this._nickname);
		}
		OnPress(true);
	}
	void OnUseItemClick()
	{
		// -1 means nothing is selected, or itemPressed found the item unaffordable; the click is
		// then ignored and the panel stays open.
		if(currentItemIndex==-1)
		{
			return;
		}
		// On one's own profile the item is mass-used, otherwise it is used on the shown player;
		// user info is reloaded after either.
		if(isSelf)
		{
			ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendMassItem(currentItemIndex);
		}
		else
		{
			ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendUseItem(currentItemIndex,_username);
		}


        Global.reloadUserInfo();
		OnPress(true);
	}
	/// <summary>
	/// Uses integer division with n = level - 1: n up to 40 gives ((n-1)/4 + 1) * 100 * n, larger n
	/// gives ((n-41)/4 + 2) * 1000 * n, and level 1 or less gives 0. Level 6 gives 2 * 100 * 5 =
	/// 1000.
	/// </summary>
	long getexp(int nlevel)
	{
		long exps = 0;
		nlevel--;
		if(nlevel>0)
		{
			if(nlevel<41)
			{
				exps =(int)((nlevel-1)/4+1)*100L*nlevel;
			}
			else
			{
				exps =(int)((nlevel-40-1)/4+2)*1000L*nlevel;
			}
		}
		return exps;
	}

	/// <summary>
	/// Takes a 1-based item index and the arrow's target x, clears the stat labels, shows the
	/// item-use controls and the item text, then slides the arrow to toPos over 0.25 s.
	/// </summary>
	public void itemPressed(int index,int toPos)
	{
		currentItemIndex = index;
		
		this.winLabel.text = string.Empty;  
		this.loseLabel.text = string.Empty;
		this.winPLabel.text= string.Empty;
		this.bossLabel.text = string.Empty;
		this.maxGoldLabel.text = string.Empty;
		
		useItemButton.SetActive(true);
		coverSprite.SetActive(true);
		arrowSprite.SetActive(true);
		itemInfoText.SetActive(true);
		BGTools.FindChild(useItemButton, "Background").GetComponent<UISprite>().spriteName="btn_ok_a";
		//use item
		GameItemInfo item = (GameItemInfo)( UserData.itemsArrayList[index-1]);
		itemInfoText.GetComponent<UILabel>().text = (isSelf? "[FF0000]"+LangPack.getLang("massItem",string.Empty)+"[-]" : string.Empty) +item.purpose + (isSelf? "[FF0000] x14[-]":string.Empty);
		item.checkType();
		// A type 0 item priced above the viewer's golds cancels the selection and shows btn_ok_b,
		// so OnUseItemClick ignores the next click.
		if(item.type==0)
		{
			if(item.chipPrice>GamePlayerData.GetInstance().selfPlayer.golds)
			{
				currentItemIndex = -1;
				BGTools.FindChild(useItemButton, "Background").GetComponent<UISprite>().spriteName="btn_ok_b";
			}
		}
		TweenPosition tp = arrowSprite.AddComponent("TweenPosition") as TweenPosition;
		tp.duration = 0.25f;
		tp.method = UITweener.Method.EaseIn;
		tp.from = arrowSprite.transform.localPosition;
		tp.to = new Vector3(toPos,arrowSprite.transform.localPosition.y,arrowSprite.transform.localPosition.z);
		tp.enabled = true;
	}
	void Update()
	{
        
	}

    #endregion


    public UILabel winLabel;

    public UILabel loseLabel;

    public UILabel winPLabel;

    public UILabel bossLabel;

    public UILabel maxGoldLabel;

    public UISprite vipSprite;

    public GameObject levelProgress;

    public GameObject useItemButton;

    public GameObject coverSprite;

    public GameObject arrowSprite;

    public GameObject itemInfoText;

    public GameObject itemButton1;

    public GameObject itemButton2;

    public GameObject itemButton3;

    public GameObject itemButton4;

    public GameObject itemButton5;

    public GameObject itemButton6;

    public UIButtonHelper addmail;

    public UIButtonHelper addFriend;

    public UIButtonHelper addChat;

    public UIButtonHelper useItem;

    public GameObject headBg;

    GameObject email = null;

    private static GameObject userinfopanelres = null;

    /// <summary>
    /// The open panel; createPanel closes any previous one before replacing it, and OnPress clears
    /// it.
    /// </summary>
    public static CommonIPHONEPlayerInfoPanel insance = null;

    private bool isSelf=false;

    private int currentItemIndex = -1;

    GardeVio.PelteNo.Player player = null;

    public GameObject vipFlag = null;


    System.Collections.Hashtable info = null;



    long _addGolds=0;
    public int _uid = 0;
    public string _username = null;
    public string _nickname = null;
    /// <summary>
    /// Fields set after createPanel still reach Start, which Unity calls later than the Awake run
    /// inside Instantiate. If a panel already exists, it is closed first.
    /// </summary>
    public static void newUserInfo(int uid, long nowGolds = 0)
    {
        createPanel();
        insance._uid = uid;
        insance._addGolds = nowGolds;
    }
    /// <summary>
    /// Same as the uid overload, keyed by username, which also lets Start request the avatar at
    /// once.
    /// </summary>
    public static void newUserInfo(string username,long nowGolds = 0)
    {
        createPanel();
        insance._username = username;
        insance._addGolds = nowGolds;
    }

    public void OnPress(bool pres)
    {
        // Closes whenever a panel is registered, whatever pres is; the button handlers call it
        // with true after acting.
        if (insance != null)
        {
            iTween.Resume(gameObject);
            Destroy(this.gameObject);
            insance = null;
        }
    }

    private static CommonIPHONEPlayerInfoPanel createPanel()
    {
        if (insance != null)
        {
            insance.OnPress(true);
        }

        if (userinfopanelres == null)
        {
            userinfopanelres = Resources.Load("CommonIPHONEPlayerInfoPanel") as GameObject;
        }

        insance = (Instantiate(userinfopanelres, new Vector3(0, 0, -100), Quaternion.identity) as GameObject).GetComponent<CommonIPHONEPlayerInfoPanel>();
        insance.name = "UserInfoP";

        Vector3 vFrom, vTo;
        // Both branches parent to rootPanel; only z differs, -100 in the hall and -200 elsewhere.
        if (Global.isInHall())
        {
            insance.transform.parent = LoginSceneManager.rootPanel.transform;
            // Starts at the last touch in center-based coordinates: a touch at (100, 200) on a 640
            // by 960 screen gives (-220, -280).
            vFrom = new Vector3(UICamera.lastTouchPosition.x - Screen.width / 2, UICamera.lastTouchPosition.y - Screen.height / 2, -100);
            vTo = new Vector3(0, 0, -100);
        }
		else
        {
            insance.transform.parent = LoginSceneManager.rootPanel.transform;
            vFrom = new Vector3(UICamera.lastTouchPosition.x - Screen.width / 2, UICamera.lastTouchPosition.y - Screen.height / 2, -200);            
            vTo = new Vector3(0, 0, -200);
        }
		
        // Grows from 0.1 to full scale and moves to the center over 0.2 s; iTween's isLocal
        // default is turned on only for these calls and reset afterwards.
        insance.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        insance.transform.localPosition = vFrom;

        iTween.Defaults.isLocal = true;
        TweenAlpha ta = TweenAlpha.Begin(insance.gameObject, 1, 1, 0);
        iTween.MoveTo(insance.gameObject, vTo, 0.2f);

        iTween.ScaleTo(insance.gameObject, new Vector3(1, 1, 1),0.2f);

        iTween.Defaults.isLocal = false;

        return insance;
    }
}
