/*
 * Drives one occupied seat: setting playerInfo binds the player's level to the level property,
 * fills the nickname (red when star is positive) and hands the username to the background's click
 * script. Start requests the avatar by username; the texture callback adds a fading-in UITexture
 * sized and placed by device and banker role, and the first failure retries once. isBanker,
 * expandButtonClicked and toNoramlaStatus switch background sprites and which labels and interact
 * buttons show, while showBorder and showGoldChange draw win or loss rings and a fading coin
 * delta.
 */
using UnityEngine;
using System.Collections;

public class GameSitDownPlayerInfo : MonoBehaviour, BGIRequestResult {

	/// <summary>
	/// Backing field; assign through playerInfo so the binding moves from the old player to the new
	/// one.
	/// </summary>
	private GardeVio.PelteNo.Player PlayerInfo;

	public GardeVio.PelteNo.Player playerInfo {
		get {
			return this.PlayerInfo;
		}
		set {
			if (PlayerInfo != null) {	// 防止之前的Player未解除绑定
				obtarix.framework.data.binding.Binding.unbind(PlayerInfo, this);
			}
			this.PlayerInfo = value;
			// One-way binding between the player's level and this component's level property,
			// whose setter writes levelLabel.
			obtarix.framework.data.binding.Binding.bind(PlayerInfo, this, DataUtil.Hash (
	                "level", "level"
	            ), obtarix.framework.data.binding.BindingMode.ONE_WAY);
			// 设置昵称
			string nickName = WWW.UnEscapeURL(playerInfo.nickname);
			UISysFontLabel nickNameLabel =  nameLabel.GetComponent<UISysFontLabel>();
			nickNameLabel.Text =nickName;
			// Any positive star count turns the nickname red.
			if(playerInfo.star>0)
			{
				nickNameLabel.color = Color.red;
			}
            // The background's GameSitDownSpriteClick opens the user info panel for this username
            // on release.
            BGTools.FindChild(gameObject, "backgroundSprite").GetComponent<GameSitDownSpriteClick>().userName = playerInfo.username;
		}
	}

	public string headImageURL;

	/// <summary>
	/// 是否为庄家
	/// </summary>
	private bool IsBanker = false;

	/// <summary>
	/// 交互按钮
	/// </summary>
	public GameObject interact0;
	public GameObject interact1;
	public GameObject interact2;
	public GameObject interact3;
	public GameObject interact4;
	public GameObject interact5;

	/// <summary>
	/// 展开和OK按钮
	/// </summary>
	public GameObject expendButton;
	public GameObject okButton;

	/// <summary>
	/// 光圈
	/// </summary>
	public GameObject borderSprite;
	/// <summary>
	/// 倍数显示
	/// </summary>
	public GameObject doubleXSprite;
	/// <summary>
	/// Reassigned in showEffect from the child named effect.
	/// </summary>
	public GameObject effect;
	/// <summary>
	/// 金币
	/// </summary>
	public GameObject goldLabel;
	/// <summary>
	/// 等级
	/// </summary>
	public UILabel levelLabel;
	/// <summary>
	/// 金币变化
	/// </summary>
	public GameObject changeCoinLabel;
	/// <summary>
	/// 昵称
	/// </summary>
	public GameObject nameLabel;
	/// <summary>
	/// 头像
	/// </summary>
	private UITexture ut;
	/// <summary>
	/// 是否点击过二级按钮
	/// </summary>
	private bool isClickedExpendButton = false;
	/// <summary>
	/// 切换表情的按钮
	/// </summary>
	public GameObject expandButton;
	/// <summary>
	/// 模式触发区域
	/// </summary>
	public GameObject modeTouchArea;
    /// <summary>
    /// VIP标志
    /// </summary>
    public GameObject vipFlag;
    #region IBGIRequestResult实现
    /// <summary>
    /// Empty: the avatar arrives through requestSuccessedTexture instead.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
	}

	/// <summary>
	/// The first failure starts one new avatar request immediately; later failures are not retried.
	/// </summary>
	void BGIRequestResult.requestFail(int requestTag) {
		if (!headImageRetried) {
			headImageRetried = true;
			startDownloadHeadImage();
		}
	}

	/// <summary>
	/// Set on the first failure; nothing in this class clears it.
	/// </summary>
	private bool headImageRetried = false;

	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {
		// Each arriving texture adds a new UITexture child, drawn with an unlit transparent shader
		// at depth 101.
		ut = NGUITools.AddWidget<UITexture>(gameObject);
        ut.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        ut.material.mainTexture = texure;
		ut.depth = 101;
		Vector3 utLocalPos = ut.transform.localPosition;
		// Starts invisible and tweens to full alpha over one second.
		ut.alpha = 0;

		TweenAlpha.Begin(ut.gameObject, 1, 1);
		// Banker avatars are 70x70; on iPhone they sit at (-1.5, 6, -4), on iPad or PC only z
		// changes, to -6.
		if (isBanker) {
			ut.transform.localScale = new Vector3(70, 70, 0);
			if (Base.IOS_IPHONE) {	// iP
				utLocalPos.z = -4;
				ut.transform.localPosition = new Vector3(-1.5f, 6, utLocalPos.z);
			} else if (Base.IOS_IPAD || Base.PC) {	// iPad
				utLocalPos.z = -6;
				ut.transform.localPosition = utLocalPos;
			}
		} else {
			if (Base.IOS_IPAD || Base.PC) {
				// Z -16 when the interact menu is already open, matching what expandButtonClicked
				// sets, otherwise -6; size 50x50.
				if (isClickedExpendButton) {
					utLocalPos.z = -16;
				} else {
					utLocalPos.z = -6;
				}
				ut.transform.localPosition = utLocalPos;
				ut.transform.localScale = new Vector3(50, 50, 0);
			} else if (Base.IOS_IPHONE) {	// iP
                // iPhone non-banker uses the banker's iPhone position and size but z -5.
                utLocalPos.z = -5;
				ut.transform.localPosition = new Vector3(-1.5f, 6, utLocalPos.z);
				ut.transform.localScale = new Vector3(70, 70, 0);
			}
		}
        // The VIP flag appears only once an avatar has loaded; banker seats scale it to 70x70.
        if(playerInfo.vip != 0)
            {
                NGUITools.SetActive(vipFlag, true);
                if(isBanker)
                    vipFlag.transform.localScale = new Vector3(70,70,0);
            }
	}
	#endregion

	/// <summary>
	/// 设置玩家等级
	/// </summary>
	/// <value>The level.</value>
	public int level {
		// Write-only; skipped when no level label is wired.
		set {
			if (levelLabel != null) {
				levelLabel.text = value.ToString();
			}
		}
	}

	/// <summary>
	/// 是否为庄家
	/// </summary>
	/// <value>The is banker.</value>
	public bool isBanker {
		get {
			return IsBanker;
		}
		set {
			// Setting reapplies background and label layout at once through checkIsBanker.
			IsBanker = value;
			checkIsBanker();
		}
	}
    /// <summary>
    /// 设置钱
    /// </summary>
	public void setGold() {
		// Formats goldStr with formatLongNumber, passing 6 as its second argument, and prefixes "$
		// ".
		goldLabel.GetComponent<UILabel>().text = "$ " + NumberUtil.formatLongNumber(playerInfo.goldStr, 6);
	}
	#region 初始化
	/// <summary>
	/// Hides ring, multiplier, effect and coin delta up front; the mode touch area starts shown
	/// only on iPhone.
	/// </summary>
	private void Awake() {
		borderSprite.SetActive(false);
		doubleXSprite.SetActive(false);
		effect.SetActive(false);
		if (Base.IOS_IPAD || Base.PC) {
			modeTouchArea.SetActive(false);
		} else if (Base.IOS_IPHONE) {
			modeTouchArea.SetActive(true);
		}
		changeCoinLabel.SetActive(false);

        // 用户头像点击事件
        UISprite bg = BGTools.FindChild(gameObject, "backgroundSprite").GetComponent<UISprite>();
        // Background click opens the detailed info panel with username and golds through
        // OnBackGroundClick.
        UIButtonHelper bhnode = bg.gameObject.AddComponent<UIButtonHelper>();
        bhnode.clickListener += OnBackGroundClick;

        // Stays hidden until an avatar arrives and the player has a nonzero vip.
        NGUITools.SetActive(vipFlag, false);
    }

	/// <summary>
	/// Start runs after Awake, so playerInfo must be set before then: both the avatar URL and the
	/// self check read it.
	/// </summary>
	private void Start() {
		startDownloadHeadImage();
		if (Base.IOS_IPAD || Base.PC) {
			if (playerInfo.username.Equals(UserData.username)) {	// 自己操作不显示切换表情按钮
				expandButton.SetActive(false);
			}
			okButton.SetActive(false);
		}
	}
	#endregion

    /// <summary>
    /// 点击显示玩家详细信息
    /// </summary>
    private void OnBackGroundClick()
    {
        UserInfoPanel.newUserInfo(playerInfo.username,playerInfo.golds);
    }

    /// <summary>
    /// 显示开关
    /// </summary>
	public void showEffect() {
		// Looks the effect child up again by name, shows it, and endEffect hides it after 2.5
		// seconds.
		effect = BGTools.FindChild(gameObject, "effect");
		effect.SetActive(true);
		effect.GetComponent<GameSitDownEffect>().showEffect();
		StartCoroutine("endEffect");
	}

	public void changeExpendPos(int pos) {
		if (Base.IOS_IPAD || Base.PC) {	// iPad
			// Only seat positions 4 and 5 on iPad or PC move the expand and interact buttons to
			// left-side positions from GameConfigs; other positions keep their layout.
			if (pos == 4 || pos == 5) {
				expendButton.transform.localPosition 	= GameConfigs.gameSitDownExpendButtonLeftPos;
				interact0.transform.localPosition 		= GameConfigs.gameSitDownIn0ButtonLeftPos;
				interact1.transform.localPosition 		= GameConfigs.gameSitDownIn1ButtonLeftPos;
				interact2.transform.localPosition 		= GameConfigs.gameSitDownIn2ButtonLeftPos;
				interact3.transform.localPosition 		= GameConfigs.gameSitDownIn3ButtonLeftPos;
				interact4.transform.localPosition 		= GameConfigs.gameSitDownIn4ButtonLeftPos;
				interact5.transform.localPosition 		= GameConfigs.gameSitDownIn5ButtonLeftPos;
			}
		}
	}

    /// <summary>
    /// 结束动画效果
    /// </summary>
	public IEnumerator endEffect() {
		yield return new WaitForSeconds(2.5f);
		effect.SetActive(false);
	}

    /// <summary>
    /// 开始下载头部图片
    /// </summary>
    public void startDownloadHeadImage()
    {
        // Tag 1 and 20.0 are passed through; the URL is the avatar base URL plus the username, and
        // results come back through the BGIRequestResult methods above.
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl+playerInfo.username, 1, 20.0f);
    }
	#region 庄家和玩家方法封装
    /// <summary>
    /// 检查当前玩家是否是庄家
    /// </summary>
	public void checkIsBanker() {
		UISprite backGround = BGTools.FindChild(gameObject, "backgroundSprite").GetComponent<UISprite>();
		// Banker gets the banker sprite at pixel size; on iPad or PC the gold and name labels move
		// to y -55 and 51.5.
		if (IsBanker) {
			backGround.spriteName = bankerBacngroundName;
			backGround.MakePixelPerfect();
			// 调整头像位置
			if (Base.IOS_IPAD || Base.PC) {
				goldLabel.transform.localPosition = new Vector3(goldLabel.transform.localPosition.x, -55.0f, goldLabel.transform.localPosition.z);
				nameLabel.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x, 51.5f, nameLabel.transform.localPosition.z);
			}
		} else {
			backGround.spriteName = notBankerBacngroundName;
			backGround.MakePixelPerfect();
		}
	}

    /// <summary>
    /// 展开按钮点击
    /// </summary>
	public void expandButtonClicked() {
		// Opens the interact menu: shows all six buttons, hides gold, name and expand button,
		// swaps to the interact background and pushes the avatar to z -16.
		interact0.SetActive(true);
		interact1.SetActive(true);
		interact2.SetActive(true);
		interact3.SetActive(true);
		interact4.SetActive(true);
		interact5.SetActive(true);
		// Remembered so an avatar that loads later is also placed at z -16.
		isClickedExpendButton = true;
		goldLabel.SetActive(false);
		expandButton.SetActive(false);
		UISprite backGround = BGTools.FindChild(gameObject, "backgroundSprite").GetComponent<UISprite>();
		backGround.spriteName = interactBacngroundName;
		backGround.MakePixelPerfect();
		nameLabel.SetActive(false);
		modeTouchArea.SetActive(true);
		if (ut != null) {
			ut.transform.localPosition = new Vector3(ut.transform.localPosition.x, ut.transform.localPosition.y, -16);
		}
	}

    /// <summary>
    /// 恢复到普通状态
    /// </summary>
	public void toNoramlaStatus() {
		// Restores the background first; interact buttons, OK button and touch area are collapsed
		// only on iPad or PC, while gold and name labels return on every device.
		checkIsBanker();
		isClickedExpendButton = false;
		if (Base.IOS_IPAD || Base.PC) {
			interact0.SetActive(false);
			interact1.SetActive(false);
			interact2.SetActive(false);
			interact3.SetActive(false);
			interact4.SetActive(false);
			interact5.SetActive(false);
			okButton.SetActive(false);
			expandButton.SetActive(true);
			modeTouchArea.SetActive(false);
		}
		goldLabel.SetActive(true);
		nameLabel.SetActive(true);
		if (ut != null) {
			// Avatar returns to z -6.
			ut.transform.localPosition = new Vector3(ut.transform.localPosition.x, ut.transform.localPosition.y, -6);
		}
	}
	#endregion
	#region 玩家光环和金币增减动画
    /// <summary>
    /// 显示光圈
    /// </summary>
    /// <param name="isWin">是否在本次投注中赢钱</param>
    /// <param name="doubleXNum">本次投注倍数</param>
    /// <param name="coinsChange">赢取的筹码</param>
	public void showBorder(bool isWin, int doubleXNum, long coinsChange) {
		// Ring and multiplier appear only when GameConfigs.HasEffect is 1; the coin delta is shown
		// either way.
		if (GameConfigs.HasEffect == 1) {
			if (isWin) {
				// Sprite name built from the multiplier, e.g. 2 gives gameScene_x2_small.
				doubleXSprite.GetComponent<UISprite>().spriteName = "gameScene_x" + doubleXNum + "_small";
				borderSprite.GetComponent<UISprite>().spriteName = "gameScene_winPlayer_border";
				doubleXSprite.SetActive(true);
			} else {
				borderSprite.GetComponent<UISprite>().spriteName = "gameScene_losePlayer_border";
			}
			borderSprite.SetActive(true);
			nameLabel.SetActive(false);
		}
		this.showGoldChange(coinsChange);
	}

    /// <summary>
    /// 显示金币增减动画
    /// </summary>
    /// <param name="changeNum">变化的金币数量</param>
	public void showGoldChange(long changeNum) {
		changeCoinLabel.SetActive(true);
		// Positives get a plus, negatives keep their minus, zero shows empty text: 500 shows +500,
		// -300 shows -300.
		if (changeNum > 0) {
			changeCoinLabel.GetComponent<UILabel>().text = "+" + changeNum;
		} else if (changeNum < 0) {
			changeCoinLabel.GetComponent<UILabel>().text = "" + changeNum;
		} else {
			changeCoinLabel.GetComponent<UILabel>().text = "";
		}

		// 淡出动画
		TweenAlpha tween = changeCoinLabel.AddComponent("TweenAlpha") as TweenAlpha;
		tween.duration = 1.4f;
		tween.method = UITweener.Method.EaseIn;
		tween.from = 1;
		tween.to = 0;
		tween.enabled = true;
	}


    /// <summary>
    /// 清空金币显示
    /// </summary>
	public void cleanGoldChangeText() {
		// Hides the delta by zero alpha; the label object stays active.
		changeCoinLabel.GetComponent<UILabel>().alpha = 0;
	}

    /// <summary>
    /// 隐藏光圈
    /// </summary>
	public void hideBorder() {
		// Undoes showBorder, including showing the name label it hid.
		borderSprite.SetActive(false);
		doubleXSprite.SetActive(false);
		nameLabel.SetActive(true);
	}
	#endregion
	#region 玩家交互按钮显示和隐藏

    /// <summary>
    /// 显示所有交互按钮
    /// </summary>
	public void showAllInteractButtons() {
		// Shows the six buttons only; unlike expandButtonClicked it leaves labels, background and
		// isClickedExpendButton unchanged.
		interact0.SetActive(true);
		interact1.SetActive(true);
		interact2.SetActive(true);
		interact3.SetActive(true);
		interact4.SetActive(true);
		interact5.SetActive(true);
	}
	#endregion

	#region 背景
	/// <summary>
	/// Sprite names used by checkIsBanker and expandButtonClicked; public, so the inspector can
	/// override them.
	/// </summary>
	public string bankerBacngroundName = "gameScene_banker_background";
	public string notBankerBacngroundName = "gameScene_notbanker_background";
	public string interactBacngroundName = "gameScene_interact_background";

	#endregion

    /// <summary>
    /// 显示信息
    /// </summary>
    public void showInfo()
    {
        // Opens the iPhone info panel by username with 0 as the second argument.
        GameIPHONEPlayerInfoPanel.newUserInfo(playerInfo.username, 0);
    }

}
