/*
 * Pop-up card showing one player's profile, with item, mail, chat and friend buttons. newUserInfo
 * closes any open card, builds a new one at the last touch point and animates it to the centre,
 * then stores the uid or username before Start runs. Start dims the item buttons when the player
 * has no seat record and requests the avatar image and the user-info JSON. requestSuccessed fills
 * the labels and requestSuccessedTexture places the avatar. Item buttons call itemPressed, and
 * OnPress destroys the card.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class GameIPHONEPlayerInfoPanel : MonoBehaviour,BGIRequestResult {
	/// <summary>
	/// The one open card. createPanel sets it and OnPress clears it; requestSuccessed and the click
	/// handlers read identity fields through it.
	/// </summary>
	public static GameIPHONEPlayerInfoPanel insance =null;
	public UISysFontLabel winLabel ;
	public UISysFontLabel loseLabel ;
	public UISysFontLabel winPLabel ;
	public UISysFontLabel bossLabel ;
	public UISysFontLabel maxGoldLabel ;
	public UISprite vipSprite;
	public GameObject levelProgress ;
	public GameObject useItemButton ;
	public GameObject coverSprite ;
	public GameObject arrowSprite ;
	public GameObject itemInfoText ;
	public GameObject itemButton1 ;
	public GameObject itemButton2 ;
	public GameObject itemButton3 ;
	public GameObject itemButton4 ;
	public GameObject itemButton5 ;
	public GameObject itemButton6 ;
	public  UIButtonHelper addmail;
	public  UIButtonHelper addFriend ;
	public UIButtonHelper addChat ;
	public  UIButtonHelper useItem ;
	public GameObject headBg;
	private GameObject email;
	
	public GameObject vipFlag;
	
	/// <summary>
	/// Selected item, 1-based, since itemPressed reads itemsArrayList[index-1]. A value of -1 means
	/// nothing usable is selected.
	/// </summary>
	private int currentItemIndex = -1;

	private Player player;
	/// <summary>
	/// True when _username equals UserData.username. itemPressed then shows the massItem text, and
	/// OnUseItemClick sends sendMassItem instead of sendUseItem.
	/// </summary>
	private bool isSelf=false;
	/**存储的所有信息*/
	private Hashtable info;
	

	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag){

		print("########"+responeStr);
		Hashtable hash  = MiniJSON.jsonDecode(responeStr) as Hashtable;
		// Kept so OnFriendClick can pass the whole record to FPanelData.addFriend.
		info = hash;
		// A positive _addGolds from newUserInfo is shown instead of the server's golds.
		BGTools.FindChild(gameObject, "MoneyLabel").GetComponent<UILabel>().text= _addGolds>0?NumberUtil.formatLongNumber(_addGolds.ToString(),0):NumberUtil.formatLongNumber(hash["golds"].ToString(),0);
		BGTools.FindChild(gameObject, "PlayerLevelLabel").GetComponent<UISysFontLabel>().Text="Lv."+hash["level"].ToString();
		
		UISysFontLabel nicknameL = BGTools.FindChild(gameObject,"PlayerNameLabel").GetComponent<UISysFontLabel>();
		nicknameL.Text = hash["nickname"].ToString();
		if(player != null && player.star > 0){
			nicknameL.color = Color.red;
		}
		insance._nickname = hash["nickname"].ToString();
		insance._uid = int.Parse(hash["uid"].ToString());
		// A card opened by uid learns the username only here, so the avatar request that Start
		// skipped is sent now.
		if(insance._username == null && hash["username"] != null)
		{
			insance._username = hash["username"].ToString();
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl+_username, 1, 20, false,false);
		}
		
		//计算经验值
		string level = hash["level"].ToString();
		long exps = long.Parse(hash["exps"].ToString());
		// Without the level table, the percent label and progress bar are left unchanged.
		if(FPanelData.LevelsList != null)
		{
			Hashtable levelHt = FPanelData.LevelsList[level] as Hashtable;
			long expMin = System.Convert.ToInt64(levelHt["exps"]);
			long expMax = System.Convert.ToInt64(levelHt["up_exps"]);
			// Example: level exps 1000, up_exps 500 and exps 1200 give (1200-1000)/500 = 0.4. The
			// next line rounds to two decimals through a string, so 0.4567 becomes 0.46.
			float persent = (float)(exps-expMin)/expMax;
			persent = float.Parse(persent.ToString("0.00"));
			BGTools.FindChild(gameObject, "LevelLabel").GetComponent<UISysFontLabel>().Text= (persent*100)+ "%";
			levelProgress.GetComponent<UISlider>().sliderValue = persent;
		}
		int rounds = int.Parse(hash["rounds"].ToString());
		int wins = int.Parse(hash["wins"].ToString());
		int DaLians = wins;
		// Losses are rounds minus wins. For example, 50 rounds with 20 wins gives 30 losses and
		// "40.00%". Zero rounds shows 0.00% instead of dividing by zero.
		int wins2 = rounds - DaLians;
		winLabel.Text = NumberUtil.formatAddDou(hash["wins"].ToString());
		loseLabel.Text = wins2 + "";
		winPLabel.Text = (rounds > 0 ? ((float)DaLians / rounds) * 100 : 0f).ToString("0.00")+"%";
		bossLabel.Text = NumberUtil.formatAddDou(hash["bosses"].ToString());
		maxGoldLabel.Text = NumberUtil.formatAddDou(hash["maxgolds"].ToString());
		
		//vip判断
		int vipInfo=-1;
		vipInfo = System.Convert.ToInt32(hash["vip"]);
		// Any non-zero vip shows the flag. Awake hid it, so a zero leaves it hidden.
		if(vipInfo!=0)
		{
			NGUITools.SetActive(vipFlag,true);
		}
	}

	void BGIRequestResult.requestFail(int requestTag){
		print("Pic test fail:");
	}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {
		UITexture tex = NGUITools.AddWidget<UITexture>(gameObject);
		Vector3 pos = new Vector3(0,0,0);
		// On iPad or PC the avatar sits over headBg and draws one above it. On iPhone it goes to a
		// fixed point at depth 100. In both cases it is 90 units square and fades in from alpha 0
		// over one second.
		if(Base.IOS_IPAD||Base.PC)
		{
			pos = headBg.transform.localPosition;
		} 
		else if (Base.IOS_IPHONE) {
			pos = new Vector3(-214,106,0);
		}
		tex.gameObject.transform.localPosition = new Vector3(pos.x,pos.y,-20);
		tex.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		tex.material.mainTexture = texure;
		
		tex.transform.localScale = new Vector3(90,90,0);
		
		tex.material.mainTexture.filterMode=FilterMode.Point;
			
		tex.gameObject.transform.parent = gameObject.transform;
		if(Base.IOS_IPAD||Base.PC)
		{
			tex.depth = headBg.GetComponent<UISprite>().depth + 1;
		} else if (Base.IOS_IPHONE) {
			tex.depth = 100;
		}
		tex.alpha = 0;
		TweenAlpha.Begin(tex.gameObject, 1f, 1f);
	}
	
	/// <summary>
	/// Handlers are added on enable and removed on disable, so re-enabling does not subscribe them
	/// twice.
	/// </summary>
	void OnEnable() {
		addmail.clickListener += OnMailClick;
		addChat.clickListener += OnChatClick;
		addFriend.clickListener += OnFriendClick;
		useItem.clickListener += OnUseItemClick;
	}
	
	void OnDisable() {
		addmail.clickListener -= OnMailClick;
		addChat.clickListener -= OnChatClick;
		addFriend.clickListener -= OnFriendClick;
			useItem.clickListener -= OnUseItemClick;
			
		iTween.Resume(gameObject);
	}

	private long _addGolds = 0;
	
	public int _uid = 0;
	public string _username = null;
	public string _nickname = null;

	// Use this for initialization
	void Awake () {
		addmail.gameObject.SetActive(!Global.isBanker());
		addFriend.gameObject.SetActive(Global.isInGame());
		addChat.gameObject.SetActive(Global.isInGame() || Global.isInHall());
		
		NGUITools.SetActive(vipFlag,false);
	}

	/// <summary>
	/// Cached on the first createPanel, so later cards skip Resources.Load.
	/// </summary>
	static GameObject userinfopanelres = null;
	// Use this for initialization
	void Start () {
		useItemButton.SetActive(false);
		coverSprite.SetActive(false);
		arrowSprite.SetActive(false);
		itemInfoText.SetActive(false);
		if(_username == HallInfo.instance.player.username){
			addFriend.gameObject.SetActive(false);
		}

        player = GamePlayerData.GetInstance().getPlayer(_username);
        // With no player record or pos -1, all six item buttons are dimmed and set to index -1, so
        // they ignore presses.
        if (player == null || player.pos == -1)
        {
            //头顶交换百宝按键变灰
            itemButton1.GetComponent<GameIPHONEPayItemButton>().changeToDark();
            itemButton2.GetComponent<GameIPHONEPayItemButton>().changeToDark();
            itemButton3.GetComponent<GameIPHONEPayItemButton>().changeToDark();
            itemButton4.GetComponent<GameIPHONEPayItemButton>().changeToDark();
            itemButton5.GetComponent<GameIPHONEPayItemButton>().changeToDark();
            itemButton6.GetComponent<GameIPHONEPayItemButton>().changeToDark();
        }

        
		// The avatar is fetched here only when the username is known. User info is requested by
		// username when known and by uid otherwise.
		if (_username != null) {
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl+_username, 1, 20, false,false);
        print("头像地址:" + Configs.HttpServerAvatarUrl + _username);
		}
        if (_username != null) {
            if (FPanelData.isMyFriend(_username)) {
                addFriend.gameObject.SetActive(false);
            }
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=username&username=" + _username, 1, 20, false, false);
        } else {
            if (FPanelData.isMyFriend(_uid)) {
                addFriend.gameObject.SetActive(false);
            }
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=uid&uid="+_uid, 1, 20,false,false);
        }
		if(insance==null)
		{
			addChat.gameObject.SetActive(false);
		}


				if(UserData.username.Equals(_username))
		{
			isSelf=true;
		}
	}
	
	/// <summary>
	/// Destroys any mail panel this card opened before and builds the write-mail panel for the
	/// platform, prefilled with this player's username, uid and nickname. The card then closes.
	/// </summary>
	private void OnMailClick() {
		if(email!=null)
			Destroy (email);

        if (Base.IOS_IPHONE)
		{
			email= Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
			email.transform.parent = LoginSceneManager.rootPanel.transform;
			email.transform.localPosition = new Vector3(FPanelHelper.scrW(),0,-200);
		}
			else if (Base.IOS_IPAD||Base.PC)
		{
			email= Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
			email.transform.parent = GameObject.Find ("TablePanel").transform;
			email.transform.localPosition = new Vector3(0,0,-200);
		}
        email.transform.localScale = new Vector3(1, 1, 1);
		FPEmailStartDr fpe =email.GetComponent<FPEmailStartDr>();
			FPEmail fpEmail = new FPEmail();
			fpEmail.username = insance._username;
			fpEmail.fromid = ""+insance._uid;
			fpEmail.nickname = insance._nickname;
			fpEmail.title = insance._nickname;
			fpe.fpMail = fpEmail;
		fpe.fpanelType= FPEmailStartDr.FPanelType.WriteEmail;
		OnPress(true);
	}
	/// <summary>
	/// Only a non-friend triggers the socket friend request, the local add of the info record and
	/// the HTTP report. The card closes either way.
	/// </summary>
	private void OnFriendClick() {
        if (!FPanelData.isMyFriend(_username))
        {
			CyradorStat.setPoint("ClickAddGameFriend", "社交");
		ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendBeFriend(_username);
		FPanelData.addFriend(info);
        
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/main/purpose.php?ac=drop&cmd=addfriend&sk=" + UserData.sessionKey, 0, 20, false,false);
        }
		OnPress(true);
	}
	
	private void OnChatClick() {
		if(insance._nickname == string.Empty){
			return;
		}
        CyradorStat.setPoint("ClickChat", "社交");
		FloatChatManager floatChat = GameObject.Find("ChatPanel").GetComponent<FloatChatManager>();
		if(floatChat != null) {
			floatChat.setPrivateChat(_uid, _username, _nickname);
		}
		OnPress(true);
	}
	
	
	private void OnUseItemClick() {
		// Needs a usable selection. Self sends sendMassItem with the index, others get sendUseItem
		// aimed at this card's player. User info then reloads and the card closes.
		if(currentItemIndex == -1){
			return;
		}
        if (isSelf)
        {
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendMassItem(currentItemIndex);
        } else
        {
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendUseItem(currentItemIndex, _username);
        }
        Global.reloadUserInfo();
			OnPress(true);
	}
	
	/// <summary>
	/// Decrements nlevel, then uses integer division to group every four levels. Example: 10
	/// becomes 9, giving (8/4+1)*100*9 = 2700. 50 becomes 49, giving ((49-41)/4+2)*1000*49 =
	/// 196000. Input of 1 or less returns 0.
	/// </summary>
	private long getexp(long nlevel){
		long lastlevelexp = 0;
		
		nlevel --;
		
		if(nlevel>0)
		{
			if(nlevel<41)
			{
				lastlevelexp = ( (nlevel- 1) / 4 + 1) * 100 * nlevel;
			}else
			{
				lastlevelexp = ((nlevel - 40 - 1) / 4 + 2) * 1000 * nlevel;
			}
		}
		
		return lastlevelexp;
		
	} 
	
		
		
	/// <summary>
	/// Called by an item button's release with its 1-based index and x position. It blanks the
	/// stats labels, shows the item panel and tweens the arrow to that x over 0.25 s.
	/// </summary>
	public void itemPressed(int index, int toPos) {
		currentItemIndex = index;

		winLabel.Text = string.Empty;
		loseLabel.Text = string.Empty;
		winPLabel.Text = string.Empty;
		bossLabel.Text = string.Empty;
		maxGoldLabel.Text = string.Empty;
			
		//打开显示道具情况
		useItemButton.SetActive(true);
		coverSprite.SetActive(true);
		arrowSprite.SetActive(true);
		itemInfoText.SetActive(true);
		
		BGTools.FindChild(useItemButton, "Background").GetComponent<UISprite>().spriteName = "info_ok_a";
		//填入道具信息
        GameItemInfo gi =(GameItemInfo)UserData.itemsArrayList[index-1];
        // For self the text gets the massItem prefix and an " x13" suffix; for others it is the
        // purpose alone.
        itemInfoText.GetComponent<UISysFontLabel>().Text = (isSelf?LangPack.getLang("massItem",string.Empty):string.Empty)+gi.purpose+(isSelf?" x13":string.Empty);
        gi.checkType();
        // A chip item costing more than the own golds gets the info_ok_b sprite and index -1, so
        // the use button then does nothing.
        if (gi.type == GameItemInfo.Type.Chip && gi.chipPrice > GamePlayerData.GetInstance().selfPlayer.golds)
        {
            currentItemIndex = -1;
            BGTools.FindChild(useItemButton, "Background").GetComponent<UISprite>().spriteName = "info_ok_b";
        }

		TweenPosition itemArrowPosTween = arrowSprite.AddComponent("TweenPosition") as TweenPosition;
		itemArrowPosTween.duration = 0.25f;
		itemArrowPosTween.method = UITweener.Method.EaseIn;
			
		itemArrowPosTween.from = arrowSprite.transform.localPosition;
		itemArrowPosTween.to = new Vector3(toPos, arrowSprite.transform.localPosition.y, arrowSprite.transform.localPosition.z);
			
		itemArrowPosTween.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public static void newUserInfo(int uid,long nowGolds =0){
		createPanel();
		insance._uid = uid;
		insance._addGolds = nowGolds;
	}
	
	public static void newUserInfo(string username,long nowGolds =0){
		createPanel();
		insance._username = username;
		insance._addGolds = nowGolds;
	}

	/// <summary>
	/// Any press event, down or up, destroys the card. It does nothing once insance is null.
	/// </summary>
	public void OnPress(bool pres){
		if(insance!=null)
		{		
			iTween.Resume(gameObject);
			Destroy(gameObject);
			insance = null;
		}
	}
		
	/// <summary>
	/// Closes the open panel if there is one, then builds a new one.
	/// </summary>
	private static GameIPHONEPlayerInfoPanel createPanel(){
		if(insance!=null)insance.OnPress(true);
		if(userinfopanelres==null)
			userinfopanelres = Resources.Load("GameIPHONEPlayerInfo")as GameObject;

		// Instantiated at (0,0,-100), then reparented and repositioned below.
		insance = (Instantiate(userinfopanelres 
		                    ,new Vector3(0,0,-100),Quaternion.identity) as GameObject).GetComponent<GameIPHONEPlayerInfoPanel>();
		insance.name ="UserInfoP";
		
		Vector3 tager;
		Vector3 origin;
		
		if(Global.isInHall()){
		insance.transform.parent = LoginSceneManager.rootPanel.transform;
		
		// The start point is the last touch measured from the screen centre. A touch at (800, 600)
		// on a 1024x768 screen gives (288, 216). z is -100 in the hall and -200 elsewhere.
		tager = new Vector3(UICamera.lastTouchPosition.x-(Screen.width/2),
		                    UICamera.lastTouchPosition.y-(Screen.height/2),
		                    -100);
		origin  = new Vector3(0,0,-100);
		
		}else{
			insance.transform.parent = LoginSceneManager.rootPanel.transform;
			
			tager = new Vector3(UICamera.lastTouchPosition.x-(Screen.width/2),
			                    UICamera.lastTouchPosition.y-(Screen.height/2), 
			                    -200);
			origin  = new Vector3(0,0,-200);
		}
		// Starts at one-tenth scale and grows to full size while moving to origin in 0.2 s.
		insance.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		insance.transform.localPosition = tager;
		
		// isLocal is on only for the two iTween calls below, so the move uses coordinates relative
		// to the parent. It is reset to false afterwards.
		iTween.Defaults.isLocal = true;
		TweenAlpha insAni = TweenAlpha.Begin(insance.gameObject,1f,1);
		iTween.MoveTo(insance.gameObject,origin,0.2f);
		iTween.ScaleTo(insance.gameObject,new Vector3(1,1,1),0.2f);

		iTween.Defaults.isLocal = false;
		return insance;
		
	}
}
