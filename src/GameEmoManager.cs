/*
 * Manages the emoticon picker and the emoticons shown at table seats. typeClicked records a
 * category (0, 7 or 8), rebuilds the button grid for it and updates the tabs. For categories 7 and
 * 8 it shows a buy button or darkens the buttons unless checkBuyButton finds an owned, unexpired
 * item. emoClicked sends the chosen index and category over the socket. handleEmoData turns a
 * server reply into a GameEmoAnimation at the sender's seat, keeping at most one per seat in
 * emoTable until that animation's done callback reaches emoAnimationDone.
 */
using UnityEngine;
using System.Collections;

public class GameEmoManager : MonoBehaviour 
{
    public enum TYPE
    {
        NORMAL = 0,
        GOD_POKER = 7,
        SPECIAL = 8
    };

    public GameObject oneEmoButtonPerfab;
    public GameObject parentPanel;
    public GameObject emoSetSprite;
    public GameObject normalTypeSprite;
    public GameObject godPokerTypeSprite;
    public GameObject specialTypeSprite;
    public GameObject buyButton;
    public GameObject grid;
    public GameObject controlButton;

    public ArrayList emoButtonArrayList = new ArrayList();
	/// <summary>
	/// Grid origin and spacing. Awake overwrites them per platform, and the spacing fields are
	/// static, so every instance shares the last values set.
	/// </summary>
	private Vector3 startPos = new Vector3(-242f, 70f, 0f);
    public static int spaceWidth = 78;
    public static int spaceHeight = 67;
    public static int maxLineNum = 7;

    /// <summary>
    /// Number of buttons initEmoButton builds for categories 0, 7 and 8.
    /// </summary>
    public int normalEmoTotalCount = 27;
    public int godPokerlEmoTotalCount = 20;
    public int specialEmoTotalCount = 20;

	public UIAtlas normalAtlas;
	public UIAtlas mofaAtlas;
	public UIAtlas xuanwuAtlas;

	/// <summary>
	/// Maps a seat number, stored as a string, to the animation object currently playing at that
	/// seat.
	/// </summary>
	public Hashtable emoTable = new Hashtable();
	public GameObject emoAnimationPerfab;

    public int currentType;

    void Awake()
    {
        if (Base.IOS_IPHONE) {
            startPos = new Vector3(-242f, 70f, 0f);
            spaceWidth = 78;
            spaceHeight = 67;
            maxLineNum = 7;
        } else if (Base.IOS_IPAD || Base.PC) {
            startPos = new Vector3(-130, 130f, 0f);
            spaceWidth = 52;
            spaceHeight = 50;
            maxLineNum = 5;
        }
    }
    
    public bool checkBuyButton(int type)
    {
		// Returns true only if some item's pid equals the category and its deadline is later than
		// the hall's system time; an empty list gives false.
		if( GardeVio.PelteNo.HallInfo.instance.smileArr.size == 0 ){
			return false;
		}

		for( int i=0; i<GardeVio.PelteNo.HallInfo.instance.smileArr.size; i++ ){
			GardeVio.PelteNo.SmileObj smile = GardeVio.PelteNo.HallInfo.instance.smileArr[i];
			print("###ITME~TIME:deadline"+ smile.deadline + "SystemTime"+ GardeVio.PelteNo.HallInfo.instance.systime);
			if( (smile.pid == type) && (smile.deadline > GardeVio.PelteNo.HallInfo.instance.systime) ){
				return true;
			}
		}

		return false;
    }

    void Start()
    {
		// The atlases are loaded here so handleEmoData can assign them by category.
		normalAtlas = Resources.Load ("ExpressionNormalAtlas",typeof(UIAtlas)) as UIAtlas;
		mofaAtlas = Resources.Load ("ExpressionFace7Atlas",typeof(UIAtlas)) as UIAtlas;
		xuanwuAtlas = Resources.Load ("ExpressionFace8Atlas",typeof(UIAtlas)) as UIAtlas;
        // Builds the normal category first; on iPad and PC the panel then starts collapsed, with
        // no buy button.
        typeClicked(0);
		
        if (Base.IOS_IPAD || Base.PC) {
            buyButton.SetActive(false);
            controlButton.GetComponent<GameEmoPanelControlButton>().showPanel(false);
        }
    }

    public void initEmoButton(int type)
    {
        // Old buttons are destroyed immediately, before new ones are made, so the list only ever
        // holds the current category's buttons.
        foreach (GameObject emoButton in emoButtonArrayList)
        {
            DestroyImmediate(emoButton);
        }
        emoButtonArrayList.Clear();
        // A category other than 0, 7 or 8 leaves the count at 0 and the grid empty.
        int totalCount = 0;
        if (type == 0) {
            totalCount = normalEmoTotalCount;
            if (Base.IOS_IPAD || Base.PC) {
                emoSetSprite.GetComponent<UISprite>().spriteName = "emo1";
                emoSetSprite.transform.localPosition = new Vector3(emoSetSprite.transform.localPosition.x, 4.8f, emoSetSprite.transform.localPosition.z);
                emoSetSprite.transform.localScale = new Vector3(emoSetSprite.transform.localScale.x, 320, emoSetSprite.transform.localScale.z);
            }
        }
        else if (type == 7)
        {
            totalCount = godPokerlEmoTotalCount;
            if (Base.IOS_IPAD || Base.PC)
            {
                emoSetSprite.GetComponent<UISprite>().spriteName = "emo2";
                emoSetSprite.transform.localPosition = new Vector3(emoSetSprite.transform.localPosition.x, 47.9f, emoSetSprite.transform.localPosition.z);
                emoSetSprite.transform.localScale = new Vector3(emoSetSprite.transform.localScale.x, 212, emoSetSprite.transform.localScale.z);
            }
        }
        else if (type == 8) 
        {
            totalCount = specialEmoTotalCount;
            if (Base.IOS_IPAD || Base.PC)
            {
                emoSetSprite.GetComponent<UISprite>().spriteName = "emo3";
                emoSetSprite.transform.localPosition = new Vector3(emoSetSprite.transform.localPosition.x, 47.9f, emoSetSprite.transform.localPosition.z);
                emoSetSprite.transform.localScale = new Vector3(emoSetSprite.transform.localScale.x, 212, emoSetSprite.transform.localScale.z);
            }
        }

        for (int i = 0; i < totalCount; i++)
        {
            GameObject mPanel = Instantiate(oneEmoButtonPerfab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as GameObject;
            // Each button is parented to parentPanel first; on iPhone it is then moved into the
            // grid, which lays the buttons out.
            mPanel.transform.parent = parentPanel.transform;
            if (Base.IOS_IPHONE)
            {
                mPanel.transform.parent = grid.transform;

                mPanel.transform.localScale = new Vector3(1, 1, 0);
                mPanel.transform.localPosition = new Vector3(1, 1, -10);

				// This reads currentType rather than the type argument, so typeClicked must set
				// currentType first; category 7, index 3 gives sprite "7_3".
				BGTools.FindChild(mPanel, "Background").GetComponent<UISprite>().spriteName = ""+currentType + "_" + i;
				BGTools.FindChild(mPanel, "Background").GetComponent<UISprite>().MakePixelPerfect();
            }
            else if (Base.IOS_IPAD || Base.PC)
            {
                mPanel.transform.localScale = new Vector3(1, 1, 0);
                // Column and row come from the index. With 5 per line and spacing 52, index 7 sits
                // in column 2, row 1, giving x = -130 + 104 = -26, y = 130 - 52 = 78, z = -51.
                // Rows also step by spaceWidth.
                mPanel.transform.localPosition = new Vector3(startPos.x + (i % maxLineNum) * spaceWidth,
                                                            startPos.y - (i / maxLineNum) * (spaceWidth),
                                                            startPos.z - 51);
            }
            // GameEmoButton passes this index back to emoClicked.
            mPanel.GetComponent<GameEmoButton>().index = i;
            emoButtonArrayList.Add(mPanel);
        }
        if (Base.IOS_IPHONE)
        {
            // Asks UIGrid to place the new children.
            grid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    public void typeClicked(int type)
    {
        // Set before initEmoButton, which reads it for sprite names.
        currentType = type;
        initEmoButton(type);
        
        if (Base.IOS_IPAD || Base.PC)
        {
            normalTypeSprite.GetComponent<UISprite>().spriteName = "EmoTabActiveNo";
            godPokerTypeSprite.GetComponent<UISprite>().spriteName = "EmoTabActiveNo";
            specialTypeSprite.GetComponent<UISprite>().spriteName = "EmoTabActiveNo";

            if (type == 0)
            {
                normalTypeSprite.GetComponent<UISprite>().spriteName = "EmoTabActiveYes";
                // The active tab gets depth 100 against 50 for the others, so it draws on top.
                normalTypeSprite.GetComponent<UISprite>().depth = 100;
                godPokerTypeSprite.GetComponent<UISprite>().depth = 50;
                specialTypeSprite.GetComponent<UISprite>().depth = 50;
                buyButton.SetActive(false);
            }
            else if (type == 7)
            {
                godPokerTypeSprite.GetComponent<UISprite>().spriteName = "EmoTabActiveYes";
                normalTypeSprite.GetComponent<UISprite>().depth = 50;
                godPokerTypeSprite.GetComponent<UISprite>().depth = 100;
                specialTypeSprite.GetComponent<UISprite>().depth = 50;

                // The buy button shows when no unexpired item of this category is owned.
                if (!checkBuyButton(7))
                {
                    buyButton.SetActive(true);
                }
                else
                {
                    buyButton.SetActive(false);
                }
            }
            else if (type == 8)
            {
                specialTypeSprite.GetComponent<UISprite>().spriteName = "EmoTabActiveYes";
                normalTypeSprite.GetComponent<UISprite>().depth = 50;
                godPokerTypeSprite.GetComponent<UISprite>().depth = 50;
                specialTypeSprite.GetComponent<UISprite>().depth = 100;

                if (!checkBuyButton(8))
                {
                    buyButton.SetActive(true);
                }
                else
                {
                    buyButton.SetActive(false);
                }
            }
        }
        else if (Base.IOS_IPHONE) 
        {
            // On iPhone every selection highlight is cleared first, then the chosen tab's
            // highlight is shown; an unowned category gets darkened buttons instead of a buy
            // button.
            normalTypeSprite.GetComponent<GameIPHONEEMOTypeButton>().hideSelectSprte();
            godPokerTypeSprite.GetComponent<GameIPHONEEMOTypeButton>().hideSelectSprte();
            specialTypeSprite.GetComponent<GameIPHONEEMOTypeButton>().hideSelectSprte();

            if (type == 0)
            {
                normalTypeSprite.GetComponent<GameIPHONEEMOTypeButton>().showSelectSprite();
            }
            else if (type == 7)
            {
                godPokerTypeSprite.GetComponent<GameIPHONEEMOTypeButton>().showSelectSprite();
                if (!checkBuyButton(7))
                {
                    changeEmosToDark();
                }
            }
            else if (type == 8)
            {
                specialTypeSprite.GetComponent<GameIPHONEEMOTypeButton>().showSelectSprite();
                if (!checkBuyButton(8))
                {
                    changeEmosToDark();
                }
            }
        }
    }

    public void emoClicked(int emoIndex)
    {
        // This string is only printed; sendEmo carries the data. Index 3 in category 7 prints
        // "05SMIL037" plus a null character.
        string sendMessage = "05SMIL" + emoIndex.ToString("00") + currentType + "\0";
        print("Send Data:" + sendMessage);
        ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendEmo(currentType, emoIndex);
        
        if (Base.IOS_IPHONE) {
            // The emoticon has already been sent when this check runs, so the message appears
            // after sending.
            if (GamePlayerData.GetInstance().selfPlayer.pos == -1) {
                //自己不在桌上 弹出提示文字 
                GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("emoErrorStand",""));
            }
            
            //消失自己
            gameObject.SetActive(false);
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            // On iPad and PC, choosing an emoticon collapses the panel.
            controlButton.GetComponent<GameEmoPanelControlButton>().showPanel(false);
        }
    }

    public void handleEmoData(string emoDataStr) 
    {
        Hashtable emoData = MiniJSON.jsonDecode(emoDataStr) as Hashtable;
        // nState 0 means success; any other value produces a message only for the player's own
        // request.
        int state = int.Parse(emoData["nState"].ToString());

        //设置自己扣钱提示
        if (GamePlayerData.GetInstance().selfPlayer.username.Equals((string)emoData["username"]) && state!=0)
            {
                //自己的信息
                //弹窗提示不够钱
                if (Base.IOS_IPAD || Base.PC) {
                    GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("emoError",""));
                }
                else if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("emoError",""));
                }
                return;
            }

        //0表示成功
        if (state == 0)
        {
            //取得座位坐标
            int nSeat = int.Parse(emoData["nSeat"].ToString());

            //实例化预制体
            GameObject mPanel = Instantiate(emoAnimationPerfab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity) as GameObject;
            // The animation is placed under the table panel at the seat's configured position.
            mPanel.transform.parent = UnityEngine.GameObject.Find("TablePanel").transform;
            mPanel.transform.localScale = new Vector3(1, 1, 1);
            mPanel.transform.localPosition = GameConfigs.getSeatEmoPos(nSeat);

            //动画开始播放
            int emoType = int.Parse(emoData["nSmillieType"].ToString());
            int emoID = int.Parse(emoData["nSmillieID"].ToString());
            // Any other category keeps the prefab's atlas.
            if (emoType == 0)
            {
                mPanel.GetComponent<UISprite>().atlas = normalAtlas;
            }
            else if (emoType == 7)
            {
                mPanel.GetComponent<UISprite>().atlas = mofaAtlas;
            }
            else if (emoType == 8)
            {
                mPanel.GetComponent<UISprite>().atlas = xuanwuAtlas;
            }
            // This sets the field rather than namePrefix, so no rebuild runs now;
            // GameEmoAnimation.Start later builds the sorted frame list from this prefix and
            // atlas. ID 12 gives prefix "12_00".
            mPanel.GetComponent<GameEmoAnimation>().mPrefix = "" + emoID + "_00";
            mPanel.GetComponent<GameEmoAnimation>().initListener(this, nSeat);
            // A new emoticon at the same seat destroys the one still playing there.
            if (emoTable.ContainsKey(nSeat.ToString()))
            {
                DestroyImmediate((GameObject)emoTable[nSeat.ToString()]);
                emoTable.Remove(nSeat.ToString());
            }
            emoTable.Add(nSeat.ToString(), mPanel);
        }
    }

	public void emoAnimationDone(int index)
    {
        // The key check makes a call for a seat with no stored animation do nothing.
        if (emoTable.ContainsKey(index.ToString()))
        {
            DestroyImmediate((GameObject)emoTable[index.ToString()]);
            emoTable.Remove(index.ToString());
        }
    }

    public void showBuyButton()
    {
        // Sets the buy button for the current category; typeClicked then rebuilds the grid and
        // repeats the same decision, so reopening the panel refreshes ownership.
        if (Base.IOS_IPAD || Base.PC)
        {
            if (currentType == 0)
            {
                buyButton.SetActive(false);
            }
            else if (currentType == 7)
            {
                if (!checkBuyButton(7))
                {
                    buyButton.SetActive(true);
                }
                else
                {
                    buyButton.SetActive(false);
                }
            }
            else if (currentType == 8)
            {
                if (!checkBuyButton(8))
                {
                    buyButton.SetActive(true);
                }
                else
                {
                    buyButton.SetActive(false);
                }
            }
        }

        typeClicked(currentType);
    }

    public void changeEmosToDark() 
    {
        // Darkens each button of the current grid; a rebuild replaces them with undarkened ones.
        foreach (GameObject button in emoButtonArrayList)
        {
            button.GetComponent<GameEmoButton>().toDark();
        }
    }
}
