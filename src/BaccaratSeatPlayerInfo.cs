/*
 * Drives one seat's player panel at a baccarat table. Assigning playerInfo binds the level, shows
 * the nickname and starts an HTTP head-image download; the texture callback builds a fading
 * UITexture, and a failure retries once. Awake finds the child widgets and records their starting
 * positions, and the banker and expand layouts offset from those positions. On iPad and PC, the
 * expand button reveals six interact buttons. Picking one stores currentItemIndex and shows the
 * pay button, which sends the item use over the socket and returns the seat to normal through
 * toNormal.
 */
using UnityEngine;
using obtarix.framework.data.binding;
using System.Collections;

public class BaccaratSeatPlayerInfo : MonoBehaviour,BGIRequestResult
{
	public const string bankerBacngroundName = "gameScene_banker_background";
	public const string notBankerBacngroundName = "gameScene_notbanker_background";
	public const string interactBackgroundName = "gameScene_interact_background";
	public const string brightLampBackgroundName = "GameScene_PAD_LightBorder";
	private GameObject border;
	private GameObject nameLabel;
	private GameObject effect;
	private GameObject goldLabel;
	private UILabel levelLabel;
	private GameObject expandButton;
	private GameObject payItemButton;
	private GameObject backgroundSprite;
	private GameObject anotherAreaTouch;
	private GameObject headAreaTouch;
	private GameObject brightLampborder;
	private GameObject interactButton1;
	private GameObject interactButton2;
	private GameObject interactButton3;
	private GameObject interactButton4;	
	private GameObject interactButton5;
	private GameObject interactButton6;
	private GameObject levelBackgroundObj;
	private GameObject levelLabelObj;
	
	
	/// <summary>
	/// Starting local positions, captured in Awake. Banker and expand layouts compute offsets from
	/// these, so toggling repeatedly sets the same positions each time instead of drifting.
	/// </summary>
	private Vector3 oldGoldLabelPos = new Vector3(1,1,1);
	private Vector3 oldNamberLabelPos = new Vector3(1,1,1);
	private Vector3 oldExpandButtonPos = new Vector3(1,1,1);
	private Vector3 oldLevelBackgroundObjPos = new Vector3(1,1,1);
	private Vector3 oldLevelLabelObjPos = new Vector3(1,1,1);
	
	/// <summary>
	/// The interact item chosen by interactButtonClick (1 to 6), or -1 before any pick.
	/// OnPayItemButtonClick sends this value.
	/// </summary>
	private int currentItemIndex = -1;
	
	
	private GardeVio.PelteNo.Player PlayerInfo;
	
	/// <summary>
	/// Head image widget created by requestSuccessedTexture. Each later success destroys it and
	/// builds a new one.
	/// </summary>
	private UITexture ut;
	/// <summary>
	/// Reset when a new player is assigned, so each player gets at most one retry in requestFail.
	/// </summary>
	private bool headImageRetried;
	

	public GameObject vipFlag;
	public GameObject chipPrefab;
	public GameObject jackpotEffect;
	public string headImageURL;
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		
	}
	/// <summary>
	/// The first failure for a player starts the same head image download again.
	/// </summary>
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(!headImageRetried){
			headImageRetried = true;
			startDownloadHeadImage();	// 下载头像
		}

	}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
		// Destroys the previous widget together with the material created for it, so reloading a
		// head image doesn't stack widgets on the seat.
		if(ut != null){
			Destroy(ut.material);
			Destroy(ut.gameObject);
		}
		ut = NGUITools.AddWidget<UITexture>(gameObject);
		ut.material = new Material (Shader.Find ("Unlit/Transparent Colored"));
		ut.material.mainTexture = texure;
		ut.depth = 101;
		Vector3 pos = ut.transform.localPosition;
		// The widget starts fully transparent, and TweenAlpha raises it to 1 over one second.
		ut.alpha = 0.0f;
		TweenAlpha.Begin (ut.gameObject, 1.0f, 1.0f);
		// On iPad and PC a banker head is 60 units and other heads are 50, both at z -10. iPhone
		// uses 66 and moves the head down 2 units. On any other platform the default scale is
		// kept.
		if(Base.IOS_IPAD || Base.PC){
			if (isBanker) {
				ut.transform.localScale = new Vector3 (60f, 60f, 0);
				ut.transform.localPosition = new Vector3 (pos.x, pos.y, -10f);
			} else {
				ut.transform.localPosition = new Vector3 (pos.x, pos.y, -10f);
				ut.transform.localScale = new Vector3 (50f, 50f, 0);
			}
		}else if(Base.IOS_IPHONE){
			ut.transform.localPosition = new Vector3 (pos.x,pos.y-2f,-1f);
			ut.transform.localScale = new Vector3 (66,66,0);
		}


		// The VIP flag is turned on only here, after the head image arrives; Awake hides it.
		if(playerInfo.vip != 0){
			NGUITools.SetActive(vipFlag,true);
		}
	}
	
	
	/**
	 * 是否为庄家
	 */
	private bool IsBanker;
	
	public GardeVio.PelteNo.Player playerInfo
	{
		get
		{
			return PlayerInfo;
		}
		set
		{
			// Unbinds the previous player first, so its level changes stop writing into this seat.
			if(PlayerInfo != null)
				Binding.unbind(PlayerInfo,this);
			
			PlayerInfo = value;
			// One-way binding of the player's "level" onto this object's level setter, which
			// writes the value into levelLabel.
			Binding.bind(PlayerInfo,this,DataUtil.Hash("level","level"), BindingMode.ONE_WAY);
			// The nickname is URL-unescaped before display, so for example "%20" becomes a space.
			string name = WWW.UnEscapeURL(playerInfo.nickname);
		
			UISysFontLabel nickname = nameLabel.GetComponent<UISysFontLabel>();
			nickname.Text = name;
			
			//如果是VIP 改颜色
			if(PlayerInfo.star > 0){
				nickname.color = Color.red;
			}
			if(Base.IOS_IPAD || Base.PC){
				// On the local user's own seat the expand button is hidden, so no interact items
				// can be opened on it.
				if(playerInfo.username.Equals(UserData.username)){
					expandButton.SetActive(false);
				}
			}
						
			headImageRetried = false;
			startDownloadHeadImage();
		}
	}
	/// <summary>
	/// Requests the avatar at Configs.HttpServerAvatarUrl plus the username with tag 1. The result
	/// comes back through requestSuccessedTexture or requestFail.
	/// </summary>
	public void startDownloadHeadImage(){
			//显示头像
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl + playerInfo.username, 1, 20f, false, false);
	}
	public int level
	{
		set
		{
			// Skipped while levelLabel is unassigned, for example if the binding fires before
			// Awake has found it.
			if(levelLabel != null)
			{
				levelLabel.text = value.ToString();
			}
		}
	}
	public bool isBanker
	{
		get
		{
			return IsBanker;
		}
		set
		{
			IsBanker = value;
			// Setting the flag reapplies the background and the banker label offsets immediately.
			checkIsBanker();
		}
	}
	/**更新gold*/
	public void updateGold()
	{
		goldLabel.GetComponent<UILabel>().text = "$ " + NumberUtil.formatLongNumber(playerInfo.goldStr,6);
		// The lamp border lights once winInfo reaches BrightLampWinNum; an equal count already
		// lights it.
		if(playerInfo.winInfo >= BaccaratGameConfigs.BrightLampWinNum)
		{
			brightLampborder.SetActive(true);
		}
		else
		{
			brightLampborder.SetActive(false);
		}
	}
	
	/// <summary>
	/// Listeners added here are removed in OnDisable under the same platform check, so enable and
	/// disable cycles don't register a handler twice.
	/// </summary>
	void OnEnable()
	{
		//只有IPAD或者PC才用这个
		if(Base.IOS_IPAD || Base.PC){
			expandButton.GetComponent<UIButtonHelper>().clickListener += OnExpandButtonClick;
			payItemButton.GetComponent<UIButtonHelper>().clickListener += OnPayItemButtonClick;
			anotherAreaTouch.GetComponent<UIButtonHelper>().clickListener += OnAnotherAreaClick;
		}
		
		headAreaTouch.GetComponent<UIButtonHelper>().clickListener += OnHeadAreaClick;
		
	}

	private SocketHandler socketHandler;
	
	void OnDisable()
	{
		if(Base.IOS_IPAD || Base.PC){
			expandButton.GetComponent<UIButtonHelper>().clickListener -= OnExpandButtonClick;
			payItemButton.GetComponent<UIButtonHelper>().clickListener -= OnPayItemButtonClick;
			anotherAreaTouch.GetComponent<UIButtonHelper>().clickListener -= OnAnotherAreaClick;
		}
		
		headAreaTouch.GetComponent<UIButtonHelper>().clickListener -= OnHeadAreaClick;
	}

	/// <summary>
	/// 点击ExpandButton 展开互动道具.
	/// </summary>
	public void OnExpandButtonClick()
	{
		//只有IPAD或者PC才用这个
		if(Base.IOS_IPAD || Base.PC){
			interactButton1.SetActive(true);
			interactButton2.SetActive(true);
			interactButton3.SetActive(true);
			interactButton4.SetActive(true);
			interactButton5.SetActive(true);
			interactButton6.SetActive(true);
			anotherAreaTouch.SetActive(true);
			expandButton.SetActive(false);
			
			nameLabel.SetActive(false);
			
			goldLabel.SetActive(false);
			
			// While expanded, a banker seat moves its level badge by (-5, +5) from the starting
			// position. toNormal then calls checkIsBanker, which puts back the (-10, +10) banker
			// offset.
			if(isBanker)
			{
				levelLabelObj.transform.localPosition = new Vector3(oldLevelLabelObjPos.x - 5,oldLevelLabelObjPos.y+5,oldLevelLabelObjPos.z);
				levelBackgroundObj.transform.localPosition = new Vector3(oldLevelBackgroundObjPos.x-5,oldLevelBackgroundObjPos.y+5,oldLevelBackgroundObjPos.z);
			}
			backgroundSprite.GetComponent<UISprite>().spriteName = interactBackgroundName;
			backgroundSprite.GetComponent<UISprite>().MakePixelPerfect();
		}
	}

	/// <summary>
	/// Raises the pay item button click event.
	/// </summary>
	public void OnPayItemButtonClick()
	{
		//只有IPAD或者PC才用这个
		if(Base.IOS_IPAD || Base.PC){
			// Looks up the socket handler on each click and sends currentItemIndex with this
			// seat's username as the target, then collapses the panel.
			socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
			socketHandler.sendUseItem(currentItemIndex,playerInfo.username);
			toNormal();
		}
	}

	/// <summary>
	/// 点击其他区域.
	/// </summary>
	public void OnAnotherAreaClick()
	{
		//只有IPAD或者PC才用这个
		if(Base.IOS_IPAD || Base.PC){
			toNormal();
			// The outside-click catcher stays hidden until the next expand.
			anotherAreaTouch.SetActive(false);
		}
	}
	
	public void OnHeadAreaClick()
	{
		//IPhone用的是CommonIPHONEPlayerInfoPanel
		//IPad用的是UserInfoPanel
		//PC用的是UserInfoPanel
		if(Base.IOS_IPHONE)
		{
			if(playerInfo.username != null)
			{
				CommonIPHONEPlayerInfoPanel.newUserInfo(playerInfo.username,0);
			}
		}else if(Base.IOS_IPAD || Base.PC){
			if(playerInfo != null && playerInfo.username != null){
				UserInfoPanel.newUserInfo(playerInfo.username,0);
			}
			
		}
		
	}
	/// <summary>
	/// 按钮被点击后隐藏掉点击的按钮
	/// </summary>
	/// <param name="index">Index.</param>
	private void hideInteract(int index)
	{
		// Shows all six buttons first, so only the newly clicked one is hidden. For example,
		// clicking 3 after 1 brings 1 back. An index outside 1 to 6 leaves all six visible.
		interactButton1.SetActive(true);
		interactButton2.SetActive(true);
		interactButton3.SetActive(true);
		interactButton4.SetActive(true);
		interactButton5.SetActive(true);
		interactButton6.SetActive(true);

		switch(index)
		{
		case 1:
			interactButton1.SetActive(false);
			break;
		case 2:
			interactButton2.SetActive(false);
			break;
		case 3:
			interactButton3.SetActive(false);
			break;
		case 4:
			interactButton4.SetActive(false);
			break;
		case 5:
			interactButton5.SetActive(false);
			break;
		case 6:
			interactButton6.SetActive(false);
			break;
		}
	}
	/// <summary>
	/// 互动按钮被点击表演动画
	/// </summary>
	/// <param name="index">Index.</param>
	public void interactButtonClick(int index)
	{
		currentItemIndex = index;
		payItemButton.SetActive(true);
		
		// Hides headAreaTouch so a head tap can't open the user panel while an item is waiting to
		// be paid. toNormal shows it again.
		headAreaTouch.SetActive(false);
		
		payItemButton.GetComponent<BaccaratPayItemButton>().itemClicked(index);
		hideInteract(index);
	}
	public void ShowJackpotEffect(string username)
	{
		// Only plays for the seat whose player matches the username and is seated, meaning
		// seatIndex is not -1.
		if (username.Equals (playerInfo.username) && playerInfo.seatIndex != -1) {
			// The bound is drawn again on every pass, so the number of chips ends up between 20
			// and 49.
			for(int i = 0;i < Random.Range(20,50);i++){
				GameObject chip = Instantiate (chipPrefab)as GameObject;
				NGUITools.SetActive(chip,true);
				chip.name = "jackpot_effect";
				// The integer Random.Range(1, 6) returns 1 to 5, which picks one of five chip
				// sprites.
				chip.GetComponent<UISprite> ().spriteName = "gameScene_chip" + Random.Range (1, 6) + "_icon";
				chip.transform.parent = this.gameObject.transform;
				float x = 0;
				float y = 0;
				Vector3 v = Vector3.zero;
				if(Base.IOS_IPHONE){
					chip.transform.localScale = new Vector3 (20f, 20f, -5);
					// On iPhone and iPad, x lies between a random negative bound and a random
					// positive bound within -50 to 50, and y is 10 to 34. On PC neither branch
					// runs, so the chip starts at (0, 0) and tweens to the origin.
					x = Random.Range (Random.Range (-50, 0), Random.Range (0, 50));
					y = Random.Range (10, 35);
					v = new Vector3(6,-50,0);
				}else if(Base.IOS_IPAD){
					chip.transform.localScale = new Vector3 (20f, 20f, -5);
					x = Random.Range (Random.Range (-50, 0), Random.Range (0, 50));
					y = Random.Range (10, 35);
					v = new Vector3(6,-50,0);
				}
				chip.transform.localPosition = new Vector3(x, y, -5);
				// Each chip destroys itself through Onfinished when its tween ends.
				TweenPosition.Begin (chip, Random.Range (0.3f, 1.2f), v).onFinished = Onfinished;
				NGUITools.SetActive (jackpotEffect, true);
				// An Invoke is queued for each chip, and each one hides jackpotEffect two seconds
				// after it was queued.
				Invoke ("HideJackpotEffect",2f);
			}
		}
	}
	private void Onfinished(UITweener tweener)
	{
		Destroy(tweener.gameObject);
	}
	private void HideJackpotEffect()
	{
		NGUITools.SetActive (jackpotEffect, false);
	}
	void Awake()
	{
		
		border = BGTools.FindChild(gameObject,"border");
		nameLabel = BGTools.FindChild(gameObject,"nameLabel");
		goldLabel = BGTools.FindChild(gameObject,"chipLabel");
		levelLabelObj = BGTools.FindChild(gameObject,"levelLabel");
		levelLabel = BGTools.FindChild(gameObject,"levelLabel").GetComponent<UILabel>();
		levelBackgroundObj = BGTools.FindChild(gameObject,"levelIcon");
		// vipFlag and jackpotEffect are inspector references. They stay hidden until a head image
		// loads or a jackpot plays.
		NGUITools.SetActive(vipFlag,false);
		NGUITools.SetActive(jackpotEffect,false);
		
		backgroundSprite = BGTools.FindChild(gameObject,"background");
		
		headAreaTouch = BGTools.FindChild(gameObject,"headAreaTouch");
		effect = BGTools.FindChild(gameObject,"effect");
		
		if(Base.IOS_IPAD || Base.PC){
			interactButton1 = BGTools.FindChild(gameObject,"interactButton1");
			interactButton2 = BGTools.FindChild(gameObject,"interactButton2");
			interactButton3 = BGTools.FindChild(gameObject,"interactButton3");
			interactButton4 = BGTools.FindChild(gameObject,"interactButton4");
			interactButton5 = BGTools.FindChild(gameObject,"interactButton5");
			interactButton6 = BGTools.FindChild(gameObject,"interactButton6");
			
			expandButton = BGTools.FindChild(gameObject,"expandButton");
			payItemButton = BGTools.FindChild(gameObject,"payItemButton");
			
			anotherAreaTouch = BGTools.FindChild(gameObject,"anotherAreaTouch");
			
			// Gives each interact button its index 1 to 6, which interactButtonClick and
			// hideInteract rely on.
			interactButton1.GetComponent<BaccaratInteractButton>().index = 1;
			interactButton2.GetComponent<BaccaratInteractButton>().index = 2;
			interactButton3.GetComponent<BaccaratInteractButton>().index = 3;
			interactButton4.GetComponent<BaccaratInteractButton>().index = 4;
			interactButton5.GetComponent<BaccaratInteractButton>().index = 5;
			interactButton6.GetComponent<BaccaratInteractButton>().index = 6;
			
			interactButton1.SetActive(false);
			interactButton2.SetActive(false);
			interactButton3.SetActive(false);
			interactButton4.SetActive(false);
			interactButton5.SetActive(false);
			interactButton6.SetActive(false);
			
			payItemButton.SetActive(false);
			
			anotherAreaTouch.SetActive(false);
			
			oldExpandButtonPos = expandButton.transform.localPosition;
		}
		//如果只是IPHONE并且没有设置观察模式就隐藏等级
		else if(!UserData.configs.ContainsKey("iphoneShowLevel")){
			// On iPhone without the iphoneShowLevel config key, the level label and badge are
			// hidden.
			levelLabel.active = false;
			levelBackgroundObj.active = false;
		}
		
		brightLampborder = BGTools.FindChild(gameObject,"brightLampborder");
		
		
		
		brightLampborder.SetActive(false);
		effect.SetActive(false);
		border.SetActive(false);
		
		levelBackgroundObj = BGTools.FindChild(gameObject,"levelIcon");
		levelLabelObj = BGTools.FindChild(gameObject,"levelLabel");
		
		// Recorded after all lookups; these are the bases for every later position offset.
		oldGoldLabelPos = goldLabel.transform.localPosition;
		oldNamberLabelPos = nameLabel.transform.localPosition;
		oldLevelBackgroundObjPos = levelBackgroundObj.transform.localPosition;
		oldLevelLabelObjPos = levelLabelObj.transform.localPosition;
	}

	/// <summary>
	/// 展开区别修改位置
	/// </summary>
	private void checkIsBanker()
	{
		if(IsBanker)
		{
			backgroundSprite.GetComponent<UISprite>().spriteName = bankerBacngroundName;
			backgroundSprite.GetComponent<UISprite>().MakePixelPerfect();
			
			if(Base.IOS_IPAD || Base.PC){
				// Banker layout on iPad and PC: gold moves down 5, name up 5, expand button right
				// 6, and level badge by (-10, +10), each measured from the Awake positions. The
				// non-banker branch only swaps the background and leaves positions as they are.
				goldLabel.transform.localPosition = new Vector3(oldGoldLabelPos.x,oldGoldLabelPos.y - 5,oldGoldLabelPos.z);
				nameLabel.transform.localPosition = new Vector3(oldNamberLabelPos.x,oldNamberLabelPos.y + 5,oldNamberLabelPos.z);
				expandButton.transform.localPosition = new Vector3(oldExpandButtonPos.x + 6,oldExpandButtonPos.y,oldExpandButtonPos.z);
				levelBackgroundObj.transform.localPosition = new Vector3(oldLevelBackgroundObjPos.x-10,oldLevelBackgroundObjPos.y+10,oldLevelBackgroundObjPos.z);
				levelLabelObj.transform.localPosition = new Vector3(oldLevelLabelObjPos.x - 10,oldLevelLabelObjPos.y+10,oldLevelLabelObjPos.z);
			}
		}
		else
		{
			backgroundSprite.GetComponent<UISprite>().spriteName = notBankerBacngroundName;
			backgroundSprite.GetComponent<UISprite>().MakePixelPerfect();
		}
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		
	}
	
	public void toNormal()
	{
		//只有IPAD或者PC才用这个
		if(Base.IOS_IPAD || Base.PC){
			payItemButton.SetActive(false);
			headAreaTouch.SetActive(true);
			interactButton1.SetActive(false);
			interactButton2.SetActive(false);
			interactButton3.SetActive(false);
			interactButton4.SetActive(false);
			interactButton5.SetActive(false);
			interactButton6.SetActive(false);
			// Replaces the interact background set on expand with the banker or non-banker sprite.
			checkIsBanker();
			expandButton.SetActive(true);
			nameLabel.SetActive(true);
			goldLabel.SetActive(true);
		}
	}
	
	
	public void showEffect()
	{
		// Finds effect again before showing it. The endEffect coroutine hides it after 2.5
		// seconds.
		effect = BGTools.FindChild(gameObject,"effect");
		effect.SetActive(true);
		effect.GetComponent<GameSitDownEffect>().showEffect();
		StartCoroutine("endEffect");
	}
	
	public IEnumerator endEffect()
	{
		yield return new WaitForSeconds(2.5f);
		effect.SetActive(false);
	}
	
	public void showBorder()
	{
		border.SetActive(true);
	}
	public void hideBorder()
	{
		border.SetActive(false);
	}
	
	public void showBorder(bool isWin,long coinsChange)
	{
		if(isWin)
		{
			// isWin alone chooses between the win and lose border sprites.
			border.GetComponent<UISprite>().spriteName = "gameScene_winPlayer_border";
		}
		else
		{
			border.GetComponent<UISprite>().spriteName = "gameScene_losePlayer_border";
		}
		border.SetActive(true);
	}
}
