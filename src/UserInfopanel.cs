/*
 * Shows a popup with one player's profile. newUserInfo builds it through createPanel, which closes
 * any earlier panel tracked in the static insance, then sets _uid or _username before Start runs.
 * Start sends an avatar image request and a profile text request through BGHttpRequest.
 * requestSuccessed fills the labels, level progress and VIP flag from the JSON reply, and
 * requestSuccessedTexture fades in the avatar. The mail, friend and chat buttons each do their
 * action and then call OnPress(true), which destroys the panel and clears insance.
 */
using UnityEngine;
using System.Collections;
using System;
using GardeVio.PelteNo;
public class UserInfoPanel : MonoBehaviour,BGIRequestResult 
{
	public  UILabel winLabel;
	public UILabel loseLabel;
	public  UILabel winPLabel;
	public  UILabel bossLabel;
	public  UILabel maxbossLabel;
	public  UILabel maxGoldLabel;
	public  UISprite vipSprite;
	public GameObject levelProgress;
	/// <summary>
	/// The last decoded profile, passed to FPanelData.addFriend when the friend button is clicked.
	/// </summary>
	private Hashtable info;
	public UIButtonHelper addmail;
	public UIButtonHelper addFriend;
	public UIButtonHelper addChat;

	public GameObject headBg;
	public GameObject vipFlag;
	
	
	void BGIRequestResult.requestSuccessed (string responeStr,int requestTag)
	{
		print("########"+responeStr);
		// A reply that does not decode to a Hashtable returns early and leaves the labels
		// unchanged.
		Hashtable tempT = MiniJSON.jsonDecode(responeStr) as Hashtable; 
		if(tempT==null) {
			
			return ;
		}
		 info = tempT;
		// A nonzero _addGolds from newUserInfo is shown instead of the server's golds.
		BGTools.FindChild(gameObject,"MoneyLabel").GetComponent<UILabel>().text = _addGolds>0? NumberUtil.formatLongNumber(_addGolds.ToString()):NumberUtil.formatLongNumber(tempT ["golds"].ToString());
		BGTools.FindChild(gameObject,"PlayerLevelLabel").GetComponent<UISysFontLabel>().Text="Lv."+tempT ["level"];
		BGTools.FindChild(gameObject,"PlayerNameLabel").GetComponent<SysFontText>().Text= tempT ["nickname"].ToString();
		insance._nickname = tempT ["nickname"].ToString();
		insance._uid = int.Parse(tempT ["uid"].ToString());
		// This runs only when the panel was opened by uid; the username learned here triggers the
		// avatar request that Start could not send.
		if(insance._username == null && tempT["username"] != null)
		{
			insance._username = tempT["username"].ToString();
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.IMAGE,Configs.HttpServerAvatarUrl+_username,1,20);
		}
		string level = tempT["level"].ToString();
		
		long exps= long.Parse(tempT ["exps"].ToString());
		// The progress bar is filled only once the level table is loaded.
		if(FPanelData.LevelsList!=null){
			Hashtable levelInfo = FPanelData.LevelsList[level] as Hashtable;
			long upexp= Convert.ToInt64(levelInfo["exps"]);
			long upupexp = Convert.ToInt64(levelInfo["up_exps"]);
			// Example: exps 1500, level exps 1000 and up_exps 2000 give 0.25, shown as "25%".
			float  persent = (float)(exps-upexp) / (float)upupexp;
			
			// Rounds to two decimals by going through a formatted string.
			float pe = float.Parse(persent.ToString("0.00"));
			
			BGTools.FindChild(gameObject,"LevelLabel").GetComponent<UISysFontLabel>().Text=(pe*100)+"%";
			levelProgress.GetComponent<UISlider>().sliderValue = pe;
		}
		int rounds = int.Parse(tempT["rounds"].ToString());
		int wins =int.Parse (tempT ["wins"].ToString());
		int losed = wins;
		int winp = rounds-losed;
		
		winLabel.Text= NumberUtil.formatAddDou(tempT ["wins"].ToString());
		
		loseLabel.Text=winp+"";
		
		// Zero rounds shows 0.00% rather than dividing by zero; wins 30 of 40 rounds give 75.00%.
		winPLabel.Text= (rounds>0?(float)losed/(float)rounds*100:0f).ToString("0.00")+"%";
		
		bossLabel.Text= NumberUtil.formatAddDou(tempT ["bosses"].ToString());
		
		maxbossLabel.Text= NumberUtil.formatAddDou(tempT ["upbosses"].ToString());
		maxGoldLabel.Text= NumberUtil.formatAddDou(tempT ["maxgolds"].ToString());
		// A nonzero vip shows the flag that Awake hid.
		int vip=	System.Convert.ToInt32( tempT["vip"]);
		
		if(vip!=0)
		{
			NGUITools.SetActive(vipFlag,true);
			vipSprite.spriteName="VIP";
		}
	}
	
	private long _addGolds=0;
	
	void BGIRequestResult.requestFail (int requestTag)
	{
		print("Pic test fail:");
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure,int requestTag)
	{
		UITexture mTexture = (UITexture)NGUITools.AddWidget<UITexture>(gameObject);
		
		Vector3 veT = headBg.transform.localPosition;
		// The avatar sits on headBg's floored x and y, at z -20.
		mTexture.gameObject.transform.localPosition = new Vector3(Mathf.Floor(veT.x),Mathf.Floor(veT.y),-20);
		mTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		((UITexture)mTexture).material.mainTexture = texure;
		mTexture.transform.localScale =  new Vector3(50,50,0);
		
		//这个很重要 意味着这个图片跟随父对象的坐标和旋转方向
		mTexture.gameObject.transform.parent = gameObject.transform;
		//图层初始化 赋值
		
		mTexture.depth = headBg.GetComponent<UISprite>().depth+1;
		// Starts invisible, and the tween below fades it to alpha 1 over one second.
		mTexture.alpha =0;
		//获得 这个图片的fade效果
		TweenAlpha tweenx = TweenAlpha.Begin(mTexture.gameObject,1f,1);
	}
	
	
	void OnEnable()
	{
		// Subscriptions are paired with the removals in OnDisable so that destroyed panels leave
		// no handlers on the buttons.
		addmail.clickListener+=OnMailClick;
		addChat.clickListener+=OnChatClick;
		addFriend.clickListener +=OnFriendClick;
	}
	
	void OnDisable()
	{
		addmail.clickListener-=OnMailClick;
		addChat.clickListener-=OnChatClick;
		addFriend.clickListener-=OnFriendClick;
		iTween.Resume(gameObject);
	}
	
	void Awake()
	{
		// Awake runs during Instantiate, before newUserInfo sets _uid or _username, so only global
		// game state decides these buttons.
		addmail.gameObject.SetActive(!Global.isBanker());
		addFriend.gameObject.SetActive(Global.isInGame());
		addChat.gameObject.SetActive(Global.isInGame()||Global.isInHall());
		NGUITools.SetActive(vipFlag,false);
	}
	
	// Use this for initialization
	void Start () {
		
		// The local player's own profile gets no add-friend button.
		if(_username == GardeVio.PelteNo.HallInfo.instance.player.username)
		{
			addFriend.gameObject.SetActive(false);
		}
		
		if(_username!=null)
		{
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.IMAGE,Configs.HttpServerAvatarUrl+_username,1,20);
		
		print("头像地址:"+Configs.HttpServerAvatarUrl+_username);
		}
		if(_username!=null)
		{
			if(FPanelData.isMyFriend(_username))
			{
				addFriend.gameObject.SetActive(false);
				
			}
			// With a username the profile is queried by username; otherwise it is queried by _uid
			// below.
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Configs.UserInfo+"?type=username&username="+_username,1,20);
			
		}else
		{
			if(FPanelData.isMyFriend(_uid))
			{
				addFriend.gameObject.SetActive(false);
				
			}
			
			
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Configs.UserInfo+"?type=uid&uid="+_uid,1,20);
		}
		
		// Chat is hidden when there is no current panel to take the nickname from.
		if(insance==null)
		{
			addChat.gameObject.SetActive(false);
		}
	}
	
	private void OnMailClick()
	{
		CyradorStat.setPoint("ClickSendMail","社交");
		GameObject fpemail =null;
		
		// The iPhone prefab starts at x 1024 in the root panel, while iPad and PC use the origin.
		if(Base.IOS_IPHONE)
		{
			fpemail = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
			fpemail.transform.parent=LoginSceneManager.rootPanel.transform;
			fpemail.transform.localPosition=new Vector3(1024,0,-200f);
		}else if(Base.IOS_IPAD||Base.PC)
		{
			fpemail = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
			fpemail.transform.parent=LoginSceneManager.rootPanel.transform;
			fpemail.transform.localPosition=new Vector3(0,0,-200f);
		}
		
		fpemail.transform.localScale=new Vector3(1f,1f,1f);
		FPEmailStartDr fpstart = fpemail.GetComponent<FPEmailStartDr>();
		
		// The mail draft is addressed to the player in the current panel.
		FPEmail fpmail  = new FPEmail();
		fpmail.username=insance._username;
		fpmail.fromid=insance._uid+"";
		fpmail.nickname=insance._nickname;
		fpmail.title=insance._nickname;
		fpstart.fpMail = fpmail;
		fpstart.fpanelType=FPEmailStartDr.FPanelType.WriteEmail;
		OnPress(true);
		
	}
	
	private void OnFriendClick()
	{
		// An existing friend just closes the panel.
		if (FPanelData.isMyFriend(_username)) {
			OnPress(true);
			return;
		}
		CyradorStat.setPoint("ClickAddGameFriend","社交");
		// The friend request goes out on the socket, the profile is added locally, and an HTTP
		// notice is sent with tag 0.
		ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendBeFriend(_username);
		FPanelData.addFriend(info);
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Configs.HttpServerUrl+"/main/purpose.php?ac=drop&cmd=addfriend&sk="+UserData.sessionKey,0,20);
		
		OnPress(true);
	}
	
	private void OnChatClick() {
		// Chat is refused until a nickname has been set on the current panel.
		if(insance._nickname==string.Empty)
		{
			return;
		}
		if(Global.isInGame())
		{
			GameObject.Find("Input").GetComponent<ChangeSend>(). changeButton(true);
		}
		GameObject sputton= GameObject.Find("ChatSendButton");
		CyradorStat.setPoint("ClickChat","社交");
		// Puts the send button and input into private-chat mode before the panel closes.
		sputton.GetComponent<SendButtonScript>().IsPrivateChat = true;
		GameObject.Find("Input").GetComponent<InputPrivate>().PrivateChat();
		sputton.GetComponent<SendButtonScript>().instance();
		
		OnPress( true );
		
	}
	
	/// <summary>
	/// Example: nlevel 5 gives n 4 and (3/4+1)*100*4 = 400; nlevel 45 gives n 44 and
	/// (3/4+2)*1000*44 = 88000; nlevel 1 or below gives 0.
	/// </summary>
	private long getexp( int nlevel)
	{
		long dexp=0;
		nlevel--;
		if( nlevel>0)
		{
			if( nlevel<41)
			{
				dexp=((nlevel-1)/4+1)*100L*nlevel;
			}else
			{
				dexp=((nlevel-40-1)/4+2)*1000L*nlevel;
			}
		}
		return dexp;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Holds the single open panel; createPanel and OnPress keep it to one at a time.
	/// </summary>
	public static UserInfoPanel insance=null;
	
	/// <summary>
	/// If a panel is already open, it is closed first and a new one shows this user.
	/// The fields are set before Start reads them.
	/// </summary>
	static public void  newUserInfo(int uid,long nowGolds=0)
	{
		createPanel();
		insance._uid = uid;
		insance._addGolds = nowGolds;
	}
	
	static public void  newUserInfo(string username,long nowGolds=0)
	{
		createPanel();
		insance._username = username;
		insance._addGolds = nowGolds;
	}
	
	/// 零时自用
	public int _uid;
	
	public string _username;
	
	public string _nickname;
	
	/// <summary>
	/// The pres argument is ignored, so any call closes the panel.
	/// </summary>
	void  OnPress (bool pres)
	{
		
		if (insance!=null)
		{
			iTween.Resume(gameObject);
			// Destroy takes effect at the end of the frame, but insance is cleared at once so that
			// a new panel can replace it.
			Destroy(gameObject);
			insance=null;
		}
	}
	
	
	
	/// <summary>
	/// Holds the prefab, loaded once and reused for every panel.
	/// </summary>
	private static GameObject userinfopanelres = null;
	
	
	static UserInfoPanel createPanel()
	{
		
		
		if(insance!=null)
		{
			insance.OnPress(true);
		}
		if(userinfopanelres == null)
		{
			userinfopanelres = Resources.Load ("UserInfo") as GameObject;
		}
		
		insance =(( GameObject )  Instantiate(userinfopanelres,new Vector3(0,0,-100),Quaternion.identity)).GetComponent<UserInfoPanel>();
		insance.name = "UserInfoP";
		Vector3 sre;
		Vector3 tre;
		if(Global.isInHall())
		{
			
			// In the hall with one room, the panel goes on the root panel; otherwise it goes under
			// TablePanel and takes its layer.
			if(GardeVio.PelteNo.HallInfo.instance.roomlist.Count==1)
			{
				insance.transform.parent=LoginSceneManager.rootPanel.transform;
				// Converts the last touch to centered coordinates: a touch at (800,600) on a
				// 1024x768 screen starts the panel at (288,216).
				sre = new Vector3(UICamera.lastTouchPosition.x-Screen.width/2,UICamera.lastTouchPosition.y-Screen.height/2,-100);
				tre =new Vector3(0,0,-100);
			}else
			{
			insance.transform.parent=GameObject.Find("TablePanel").transform;
			NGUITools.SetLayer( insance.gameObject , insance.transform.parent.gameObject.layer );
			sre =new Vector3(UICamera.lastTouchPosition.x-Screen.width/2,UICamera.lastTouchPosition.y-Screen.height/2,60);
			tre =new Vector3(0,-30,50);
			}
			
		}else
		{
			insance.transform.parent=LoginSceneManager.rootPanel.transform;
			sre = new Vector3(UICamera.lastTouchPosition.x-Screen.width/2,UICamera.lastTouchPosition.y-Screen.height/2,-200);
			tre =new Vector3(0,0,-200);
		}
		
		// The panel grows from 0.1 scale at the touch point to full size at tre over 0.4 s, while
		// its alpha goes from 0 to 1 over one second.
		insance.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		insance.transform.localPosition=new Vector3(sre.x,sre.y,sre.z);
		
		// Local mode is switched on so that MoveTo uses local coordinates, then restored for other
		// iTween callers.
		iTween.Defaults.isLocal=true;
		TweenAlpha tweenalpha = TweenAlpha.Begin(insance.gameObject,1f,1,0);
		
		iTween.MoveTo( insance.gameObject, tre, 0.4f);
		iTween.ScaleTo(insance.gameObject,new Vector3(1,1,1),0.4f);
		iTween.Defaults.isLocal=false;
		
		return insance;
		
	}
}
