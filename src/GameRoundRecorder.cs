/*
 * Keeps the round history for a banker-style table with four betting areas and shows it through
 * NGUI labels and win/lose icons. Start builds the labels, and the JSON handlers then update
 * shared state: per-area win and lose counts, the row of icons for each area, the banker chip
 * total, and the player's per-area winnings. handleRoomInfo loads a full snapshot.
 * handleCurrentGroupInfo adds one round from the currentGroupInfo string, which is filled in from
 * outside. Both end by recomputing the per-area percentages. cleanAllData and resetBankerScoreShow
 * clear the history when a banker's run ends.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Collections;

public class GameRoundRecorder : MonoBehaviour
{
    public const float columnStep = 1f;//列距
    public const float rowStep = 1f;   //行距
    /// <summary>
    /// Banker's running chip total. handleRoomInfo sets it from "nBosschips", handleSeatReuslt adds
    /// each round's sum to it, and resetBankerScoreShow sets it back to zero.
    /// </summary>
    private int bankerTotal = 0;
    private int currentIndex = 0;
    GameObject bankerScoreLabel;
    public GameObject partBankerLabel;
    GameObject bankerWinCountLabel;
    public GameObject areaWinPercentLabelPerfab;
    public GameObject gameNormalFontLabelPerfab;
    public GameObject gameNormalWhiteFontLabelPerfab;
    public GameObject gameNormalYellowFontLabelPerfab;
    public GameObject iphoneRecordPanel;
    public GameObject winAndLoseIconPref;
    public GameObject panel;
    public string currentGroupInfo;
    private long eastWinPercentage = 100;
    private long wastWinPercentage = 100;
    private long southWinPercentage = 100;
    private long northWinPercentage = 100;
    /// <summary>
    /// Win and lose counts for each area, indexed 0 to 3 in the order of the server's "betinfo"
    /// entries; areaWin[0] + areaLose[0] is used as the number of recorded rounds.
    /// </summary>
    int[] areaWin = new int[4];
    int[] areaLose = new int[4];
    /// <summary>
    /// Stays -1 until room or round data arrives, and calculateWinPercentage does nothing while it
    /// is -1.
    /// </summary>
    int currentGroup = -1;
    /// <summary>
    /// Each list holds one area's icons in display order, so index 0 is the oldest icon, at the
    /// leftmost slot.
    /// </summary>
    ArrayList eastIcons = new ArrayList();
    ArrayList westIcons = new ArrayList();
    ArrayList sorthIcons = new ArrayList();
    ArrayList northIcons = new ArrayList();
    ArrayList accountloseLabelArray = new ArrayList();
    ArrayList accountwinLabelArray = new ArrayList();
    /// <summary>
    /// Five slots: indices 0 to 3 hold the player's running result in each area, and index 4 holds
    /// the sum over all areas.
    /// </summary>
    List<long> mineTotalRecorder = new List<long>();
    /// <summary>
    /// The four percentage labels, in the order east, west, south, north, as
    /// updateAreaWinPercentLabels writes them.
    /// </summary>
    ArrayList areaWinPercentLabelArray = new ArrayList();
    public Vector2 startPos = new Vector2(0, 0);
    ArrayList areaPointsArray = new ArrayList();

    void Start()
    {

        // The labels must exist before any handler runs; cleanAllData and the result handlers
        // index these arrays directly and would throw on an empty list.
        initLabels();
        initAreaWinPercentLabels();
        // handleMineResult reads and writes mineTotalRecorder by index, so all five slots are
        // filled with zero here.
        for (int i = 0; i < 5; i++)
        {
            this.mineTotalRecorder.Add(0);
        }
    }


    /// <summary>
    /// Has no body; calling it has no effect.
    /// </summary>
    public void handleData(string data)
    {
    }

    private void changeIcon(GameObject icon, bool isWin)
    {
        // Only the sprite name changes, so the same icon object can be switched between win and
        // lose.
        if (isWin)
        {
            icon.GetComponent<UISprite>().spriteName = "gameScene_win_icon";
        }
        else
        {
            icon.GetComponent<UISprite>().spriteName = "gameScene_lose_icon";
        }

    }



    public void cleanAllData()
    {
        // Destroys every icon and zeroes all counts. It leaves bankerTotal and mineTotalRecorder
        // unchanged.
        currentIndex = 0;
        foreach (GameObject g in eastIcons)
        {
            GameObject.Destroy(g);
        }
        foreach (GameObject g in westIcons)
        {
            GameObject.Destroy(g);
        }
        foreach (GameObject g in sorthIcons)
        {
            GameObject.Destroy(g);
        }
        foreach (GameObject g in northIcons)
        {
            GameObject.Destroy(g);
        }
        eastIcons.Clear();
        westIcons.Clear();
        sorthIcons.Clear();
        northIcons.Clear();
        for (int i = 0; i < 4; i++)
        {
            areaWin[i] = 0;
            areaLose[i] = 0;
        }
        // The counts were just zeroed, so currentGroup becomes 0 and the round-count label below
        // shows "0".
        currentGroup = areaWin[0] + areaLose[0];
        // Resetting to 100 restores the start-up values; the percentage labels are blanked just
        // below.
        eastWinPercentage = 100;
        wastWinPercentage = 100;
        southWinPercentage = 100;
        northWinPercentage = 100;
        (areaWinPercentLabelArray[0] as GameObject).GetComponent<UILabel>().text = string.Empty;
        (areaWinPercentLabelArray[1] as GameObject).GetComponent<UILabel>().text = string.Empty;
        (areaWinPercentLabelArray[2] as GameObject).GetComponent<UILabel>().text = string.Empty;
        (areaWinPercentLabelArray[3] as GameObject).GetComponent<UILabel>().text = string.Empty;
        bankerWinCountLabel.GetComponent<UILabel>().text = string.Empty + this.currentGroup;

    }

    private void initAreaWinPercentLabels()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject areaWinPercentLabel = Instantiate(
                                this.areaWinPercentLabelPerfab,
                             new Vector3(0, 0, 0),
                                Quaternion.identity) as GameObject;
            areaWinPercentLabel.transform.parent = panel.transform;
            // On platforms that are neither iPad/PC nor iPhone, a label keeps the prefab's scale
            // and sits at the origin.
            if (Base.IOS_IPAD || Base.PC)
            {
                areaWinPercentLabel.transform.localScale = new Vector3(11f, 11f, 1f);
                // 37 * i is integer math before the division by 2f, so rows are 18.5 apart. For
                // example, i = 1 gives 147.1 - 18.5 + 4 = 132.6.
                areaWinPercentLabel.transform.transform.localPosition = new Vector3(-99.6f, 147.1f - 37 * i / 2f + 4f, -2f);
            }
            else
                if (Base.IOS_IPHONE)
                {
                    areaWinPercentLabel.transform.localScale = new Vector3(14f, 14f, 1f);
                    // Rows are 20 apart on iPhone: i = 0 gives y = 145, and i = 1 gives y = 125.
                    areaWinPercentLabel.transform.transform.localPosition = new Vector3(-116f, (157 - 20 * i - 12), 0f);
                }
            areaWinPercentLabel.GetComponent<UILabel>().text = string.Empty;
            areaWinPercentLabelArray.Add(areaWinPercentLabel);

        }
    }

    private void updateAreaWinPercentLabels()
    {
        // Uses only the east value as the gate; when it exceeds 100, all four labels are left
        // unchanged.
        if (eastWinPercentage > 100)
        {
            return;
        }
        string operatorStr = string.Empty;
        // The text prefix appears only on iPad/PC; iPhone labels show just the number and "%".
        if (Base.IOS_IPAD || Base.PC)
        {
            operatorStr = "勝率";
        }
        (areaWinPercentLabelArray[0] as GameObject).GetComponent<UILabel>().text = operatorStr + eastWinPercentage + "%";
        (areaWinPercentLabelArray[1] as GameObject).GetComponent<UILabel>().text = operatorStr + wastWinPercentage + "%";
        (areaWinPercentLabelArray[2] as GameObject).GetComponent<UILabel>().text = operatorStr + southWinPercentage + "%";
        (areaWinPercentLabelArray[3] as GameObject).GetComponent<UILabel>().text = operatorStr + northWinPercentage + "%";
    }
    //1 for win ,0 for lose
    private void createIcon(int areaIndex, int countIndex, int isWin)
    {
        // A result of -1 means there is no result, so no icon is created or tracked.
        if (isWin == -1)
        { return; }
        // The slot's x position is the area's base x plus countIndex * winLoseInterval, and z =
        // -0.5 places the icon in front of the panel.
        GameObject icon = Instantiate(
              winAndLoseIconPref,
          new Vector3(0, 0, 0),
             Quaternion.identity) as GameObject;
        icon.transform.parent = panel.transform;
        // If areaIndex matches none of the four GameConfigs area codes, the icon is still created
        // and parented, but it stays at the origin and is not added to any list.
        if (areaIndex == GameConfigs.EAST)
        {//1东
            icon.transform.localPosition = new Vector3(GameConfigs.eastWinLoseIconPos.x + countIndex * GameConfigs.winLoseInterval, GameConfigs.eastWinLoseIconPos.y, -0.5f);
            eastIcons.Add(icon);
        }
        else if (areaIndex == GameConfigs.SORTH)
        {
            icon.transform.localPosition = new Vector3(GameConfigs.sorthWinLoseIconPos.x + countIndex * GameConfigs.winLoseInterval, GameConfigs.sorthWinLoseIconPos.y, -0.5f);
            sorthIcons.Add(icon);
        }
        else if (areaIndex == GameConfigs.WEST)
        {
            icon.transform.localPosition = new Vector3(GameConfigs.westWinLoseIconPos.x + countIndex * GameConfigs.winLoseInterval, GameConfigs.westWinLoseIconPos.y, -0.5f);
            westIcons.Add(icon);
        }
        else if (areaIndex == GameConfigs.NORTH)
        {
            icon.transform.localPosition = new Vector3(GameConfigs.northWinLoseIconPos.x + countIndex * GameConfigs.winLoseInterval, GameConfigs.northWinLoseIconPos.y, -0.5f);
            northIcons.Add(icon);
        }
        // Only 1 gives a win sprite; any other value except -1 gives a lose sprite.
        if (isWin == 1)
        {
            this.changeIcon(icon, true);
        }
        else
        {//otherwise, lose
            this.changeIcon(icon, false);
        }
        if (Base.IOS_IPAD || Base.PC)
        {
            icon.transform.localScale = new Vector3(14f, 14f, 1f);
        }
        else if (Base.IOS_IPHONE)
        {
            icon.transform.localScale = new Vector3(21f, 17f, 1f);
        }
    }

    /// <summary>
    /// Has no body; calling it has no effect.
    /// </summary>
    public void initPoints()
    {
    }

    public void initLabels()
    {
        bankerScoreLabel = Instantiate(
            this.gameNormalFontLabelPerfab,
            new Vector3(0, 0, 0),
            Quaternion.identity) as GameObject;
        bankerScoreLabel.transform.parent = panel.transform;
        if (Base.IOS_IPAD || Base.PC)
        {
            bankerScoreLabel.transform.localScale = new Vector3(20f, 20f, 1f);
            // Depth decides which NGUI widgets draw on top. The iPad/PC and iPhone layouts use
            // different values.
            bankerScoreLabel.GetComponent<UILabel>().depth = 100; 
        }
        else
            if (Base.IOS_IPHONE)
            {
                bankerScoreLabel.transform.localScale = new Vector3(24f, 24f, 1f);
                bankerScoreLabel.GetComponent<UILabel>().depth = 1;
            }
        bankerScoreLabel.transform.localPosition = GameConfigs.bankerScoreLabelPos;
        bankerScoreLabel.GetComponent<UILabel>().text = "$" + "0";

        bankerWinCountLabel = Instantiate(
       this.gameNormalWhiteFontLabelPerfab,
       new Vector3(0, 0, 0),
       Quaternion.identity) as GameObject;
        bankerWinCountLabel.transform.parent = panel.transform;
        if (Base.IOS_IPAD || Base.PC)
        {
            bankerWinCountLabel.transform.localScale = new Vector3(20f, 20f, 1f);
            bankerWinCountLabel.GetComponent<UILabel>().depth = 100;
        }
        else
            if (Base.IOS_IPHONE)
            {
                bankerWinCountLabel.transform.localScale = new Vector3(24f, 24f, 1f);
                bankerWinCountLabel.GetComponent<UILabel>().depth = 1;
            }
        bankerWinCountLabel.transform.localPosition = GameConfigs.bankerWinCountLabelPos;
        // The round counter starts at "1". handleRoomInfo and handleCurrentGroupInfo later
        // overwrite it with "nRounds".
        bankerWinCountLabel.GetComponent<UILabel>().text = "1";
        // Builds five pairs of labels, one per area plus a total at index 4. Each pair has a
        // yellow label for a positive result and a white label for zero or a loss, and both sit at
        // the same position.
        for (int i = 0; i < 5; i++)
        {
            GameObject label = (GameObject)Instantiate(this.gameNormalYellowFontLabelPerfab, new Vector3(0, 0, 0), Quaternion.identity);
            GameObject loseLabel = (GameObject)Instantiate(this.gameNormalWhiteFontLabelPerfab, new Vector3(0, 0, 0), Quaternion.identity);
            if (Base.IOS_IPAD || Base.PC)
            {
                label.transform.parent = panel.transform;
                loseLabel.transform.parent = panel.transform;
                label.transform.localScale = new Vector3(20f, 20f, 1f);
                loseLabel.transform.localScale = new Vector3(20f, 20f, 1f);
            }
            else
                if (Base.IOS_IPHONE)
                {
                    // On iPhone the account labels go under the separate record panel. On other
                    // platforms they stay unparented with the prefab scale.
                    label.transform.parent = iphoneRecordPanel.transform;
                    loseLabel.transform.parent = iphoneRecordPanel.transform;
                    label.transform.localScale = new Vector3(30f, 30f, 1f);
                    loseLabel.transform.localScale = new Vector3(30f, 30f, 1f);
                }
            switch (i)
            {

                case 0:
                    label.transform.localPosition = GameConfigs.eastAccountLabelPos;
                    loseLabel.transform.localPosition = GameConfigs.eastAccountLabelPos;
                    break;
                case 1:
                    label.transform.localPosition = GameConfigs.sorthAccountLabelPos;
                    loseLabel.transform.localPosition = GameConfigs.sorthAccountLabelPos;
                    break;
                case 2:
                    label.transform.localPosition = GameConfigs.westAccountLabelPos;
                    loseLabel.transform.localPosition = GameConfigs.westAccountLabelPos;
                    break;
                case 3:
                    label.transform.localPosition = GameConfigs.northAccountLabelPos;
                    loseLabel.transform.localPosition = GameConfigs.northAccountLabelPos;
                    break;
                case 4:
                    label.transform.localPosition = GameConfigs.totalAccountLabelPos;
                    loseLabel.transform.localPosition = GameConfigs.totalAccountLabelPos;
                    break;
            }
            loseLabel.GetComponent<UILabel>().text = "$" + "0";
            label.GetComponent<UILabel>().text = "$" + "0";
            // Only the white label is visible at first, so each slot shows "$0" until
            // handleMineResult runs.
            label.SetActive(false);
            accountloseLabelArray.Add(loseLabel);
            accountwinLabelArray.Add(label);
        }
    }

    public void handleRoomInfo(string roomInfoStr)
    {
        print(roomInfoStr);
        // Expects "betinfo" to hold four entries, each with an "info" list of at least six results
        // plus "win" and "lose" counts.
        Hashtable json = (MiniJSON.jsonDecode(roomInfoStr) as Hashtable);
        ArrayList betinfo = (ArrayList)json["betinfo"];
        // Fills slots 0 to 5 of each area from that area's "info" list. Any -1 entry leaves its
        // slot empty, as createIcon skips it.
        for (int i = 0; i < 6; i++)
        {//east

            this.createIcon(1, i, Convert.ToInt32((((Hashtable)betinfo[0])["info"] as ArrayList)[i]));
            //sorth
            this.createIcon(2, i, Convert.ToInt32((((Hashtable)betinfo[1])["info"] as ArrayList)[i]));
            //west
            this.createIcon(3, i, Convert.ToInt32((((Hashtable)betinfo[2])["info"] as ArrayList)[i]));
            //north
            this.createIcon(4, i, Convert.ToInt32((((Hashtable)betinfo[3])["info"] as ArrayList)[i]));
        }

        for (int i = 0; i < 4; i++)
        {
            areaWin[i] = Convert.ToInt32(((Hashtable)betinfo[i])["win"]);
            areaLose[i] = Convert.ToInt32(((Hashtable)betinfo[i])["lose"]);
        }
        // The number of recorded rounds is taken from the first area's win and lose counts.
        currentGroup = areaWin[0] + areaLose[0];
        // Any failure in parsing "nBosschips" or "nRounds" is swallowed. The labels then keep
        // their old text, and the percentages are still recalculated below.
        try
        {
            this.bankerTotal = int.Parse((string)json["nBosschips"]);
            bankerScoreLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou((string)json["nBosschips"]);
            if (GameBePartBtn.onlyOne != null && GameBePartBtn.onlyOne.Statue == 2 && partBankerLabel != null)
            {
                // In part-banker state (Statue 2), the label shows the part-banker chips plus the
                // banker total.
                long totalScore = GameBePartBtn.onlyOne.GetChips() + this.bankerTotal;

                this.partBankerLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(totalScore.ToString(), 7);
            }
            this.bankerWinCountLabel.GetComponent<UILabel>().text = string.Empty + Convert.ToInt32(json["nRounds"]);
        }
        catch (Exception)
        {
        }
        //算出区域勝率
        this.calculateWinPercentage();
    }

    public void handleCurrentGroupInfo()
    {
        // currentGroupInfo is set to null at the end, so a second call for the same round returns
        // here and does not count the round twice.
        if (currentGroupInfo == null || currentGroupInfo.Equals(string.Empty))
        {
            return;
        }

        Hashtable json = (MiniJSON.jsonDecode(currentGroupInfo) as Hashtable);
        print(currentGroupInfo);
        for (int i = 0; i < 4; i++)
        {
            // An entry of 1 counts as a win for that area; any other value counts as a loss.
            if (Convert.ToInt32(((ArrayList)json["betinfo"])[i]) == 1)
            {
                this.areaWin[i]++;
            }
            else
            {
                this.areaLose[i]++;
            }
        }
        this.currentGroup = areaWin[0] + areaLose[0];
        bankerWinCountLabel.GetComponent<UILabel>().text = string.Empty + Convert.ToInt32(json["nRounds"]);

        // 统计庄家数量为二十时上传。
        if(GamePlayerData.GetInstance().isSelfBanker() && Convert.ToInt32(json["nRounds"]) == 20)
        {
            GardeVio.Social.FeedRequest.seedFeed(FeedNO.FEED_BANKER_TWENTY,null,string.Empty);
        }

        // Once a seventh round arrives, the row scrolls. For example, with six icons at slots 0 to
        // 5, a new icon is placed at slot 7. The oldest icon is destroyed, and the remaining icons
        // are laid out again at slots 0 to 5.
        if (currentGroup > 6)
        {
            //east
            this.createIcon(1, 7, Convert.ToInt32(((ArrayList)json["betinfo"])[0]));
            //sorth
            this.createIcon(2, 7, Convert.ToInt32(((ArrayList)json["betinfo"])[1]));
            //west
            this.createIcon(3, 7, Convert.ToInt32(((ArrayList)json["betinfo"])[2]));
            //north
            this.createIcon(4, 7, Convert.ToInt32(((ArrayList)json["betinfo"])[3]));

            // DestroyImmediate removes each icon at once, before its list entry is dropped and the
            // row is laid out again.
            GameObject.DestroyImmediate(eastIcons[0] as GameObject);
            eastIcons.RemoveAt(0);
            GameObject.DestroyImmediate(sorthIcons[0] as GameObject);
            sorthIcons.RemoveAt(0);
            GameObject.DestroyImmediate(westIcons[0] as GameObject);
            westIcons.RemoveAt(0);
            GameObject.DestroyImmediate(northIcons[0] as GameObject);
            northIcons.RemoveAt(0);
            // The count is taken from northIcons, so all four lists are expected to stay the same
            // length.
            for (int i = 0; i < northIcons.Count; i++)
            {
                (eastIcons[i] as GameObject).transform.localPosition = new Vector3(GameConfigs.eastWinLoseIconPos.x + i * GameConfigs.winLoseInterval, GameConfigs.eastWinLoseIconPos.y, -0.5f);
                (sorthIcons[i] as GameObject).transform.localPosition = new Vector3(GameConfigs.sorthWinLoseIconPos.x + i * GameConfigs.winLoseInterval, GameConfigs.sorthWinLoseIconPos.y, -0.5f);
                (westIcons[i] as GameObject).transform.localPosition = new Vector3(GameConfigs.westWinLoseIconPos.x + i * GameConfigs.winLoseInterval, GameConfigs.westWinLoseIconPos.y, -0.5f);
                (northIcons[i] as GameObject).transform.localPosition = new Vector3(GameConfigs.northWinLoseIconPos.x + i * GameConfigs.winLoseInterval, GameConfigs.northWinLoseIconPos.y, -0.5f);

            }
        }
        else
        {
            //east
            this.createIcon(1, currentGroup - 1, Convert.ToInt32(((ArrayList)json["betinfo"])[0]));
            //sorth
            this.createIcon(2, currentGroup - 1, Convert.ToInt32(((ArrayList)json["betinfo"])[1]));
            //west
            this.createIcon(3, currentGroup - 1, Convert.ToInt32(((ArrayList)json["betinfo"])[2]));
            //north
            this.createIcon(4, currentGroup - 1, Convert.ToInt32(((ArrayList)json["betinfo"])[3]));
        }
        // After the icons are placed, currentGroup takes the server's round count rather than the
        // local win and lose sum.
        currentGroup = Convert.ToInt32(json["nRounds"]);
        //算出区域勝率
        this.calculateWinPercentage();
        // When the round count reaches the channel's maxBanker, the history and banker display are
        // reset; resetBankerScoreShow also runs cleanAllData again.
        if (Convert.ToInt32(json["nRounds"]) == RoomData.currentChannelInfo.maxBanker)
        {
            //到达最大庄也需要对应处理
            this.cleanAllData();
            this.resetBankerScoreShow();
        }
        currentGroupInfo = null;
    }

    private void calculateWinPercentage()
    {
        if (currentGroup != -1)
        {
            // Skips the update on a fresh table, where there are no rounds and currentGroup is 0,
            // so the labels stay blank after cleanAllData.
            if (areaWin[0] + areaLose[0] == 0 && currentGroup == 0)//新局
            {
                return;
            }
            // Percentages are truncated toward zero. For example, 3 wins and 1 loss give 3 / 4 *
            // 100 = 75; 2 wins and 1 loss give 66.
            this.eastWinPercentage = (int)((float)areaWin[0] / (float)(areaWin[0] + areaLose[0]) * 100);
            this.wastWinPercentage = (int)((float)areaWin[1] / (float)(areaWin[1] + areaLose[1]) * 100);
            this.southWinPercentage = (int)((float)areaWin[2] / (float)(areaWin[2] + areaLose[2]) * 100);
            this.northWinPercentage = (int)((float)areaWin[3] / (float)(areaWin[3] + areaLose[3]) * 100);
            updateAreaWinPercentLabels();
        }
    }

    /// <summary>
    /// Drops the first entry of each icon list without destroying its GameObject, and throws if a
    /// list is empty.
    /// </summary>
    private void rePosIcons()
    {
        eastIcons.RemoveAt(0);
        sorthIcons.RemoveAt(0);
        westIcons.RemoveAt(0);
        northIcons.RemoveAt(0);

    }

    public void handleSeatReuslt(ArrayList jsonData)
    {
        int _total = 0;
        // The loop runs only for i = 0, so only jsonData[0] is summed.
        for (int i = 0; i < 1; i++)
        {
            ArrayList win = jsonData[i] as ArrayList;

            for (int j = 0; j < win.Count; j++)
            {
                // Each entry is parsed from its string form. For example, entries 100 and -30 give
                // _total = 70, and a bankerTotal of 500 becomes 570.
                _total += int.Parse(win[j].ToString());
            }
        }
        this.bankerTotal += _total;

        this.bankerScoreLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(this.bankerTotal.ToString());
        if (GameBePartBtn.onlyOne != null && GameBePartBtn.onlyOne.Statue == 2 && partBankerLabel != null)
        {
            // Unlike handleRoomInfo, this adds only the current call's sum to the part-banker
            // chips, not bankerTotal.
            long totalScore = GameBePartBtn.onlyOne.GetChips() + _total;

            this.partBankerLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(totalScore.ToString(), 7);

        }
    }

    public void handleMineResult(ArrayList jsonData)
    {
        // Entry i updates area slot i and the total in slot 4, so jsonData may hold at most four
        // entries.
        for (int i = 0; i < jsonData.Count; i++)
        {
            this.mineTotalRecorder[i] = this.mineTotalRecorder[i] + int.Parse(jsonData[i].ToString());
            this.mineTotalRecorder[4] = this.mineTotalRecorder[4] + int.Parse(jsonData[i].ToString());
            // The yellow label is shown only for a positive running total; a total of zero counts
            // as a loss. For example, 100 shows the yellow "$100", while -50 or 0 shows the white
            // label.
            if (this.mineTotalRecorder[i] > 0)
            {
                (accountwinLabelArray[i] as GameObject).SetActive(true);
                (accountloseLabelArray[i] as GameObject).SetActive(false);
                (accountwinLabelArray[i] as GameObject).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(this.mineTotalRecorder[i].ToString(), 6);
            }
            else
            {
                (accountloseLabelArray[i] as GameObject).SetActive(true);
                (accountwinLabelArray[i] as GameObject).SetActive(false);
                (accountloseLabelArray[i] as GameObject).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(this.mineTotalRecorder[i].ToString(), 6);
            }

            // The feed is analysed only when the player is not banker. Area i uses
            // pokerDataForFeed[i + 1], so entry 0 is not read here.
            if (!GamePlayerData.GetInstance().isSelfBanker() && base.gameObject.GetComponent<GamePokersManager>().pokerDataForFeed != null)
            {
                bool iswin = false;
                // Win or loss for the feed comes from this round's value, not the running total.
                if (int.Parse(jsonData[i].ToString()) > 0)//区域胜利
                {
                    iswin = true;
                }
                GamePokerType.analyzeFeed((ArrayList)base.gameObject.GetComponent<GamePokersManager>().pokerDataForFeed[i + 1], iswin);

            }

        }
        // Slot 4 now holds the sum of every area result so far and is shown with the same
        // positive-or-not rule.
        if (this.mineTotalRecorder[4] > 0)
        {
            (accountwinLabelArray[4] as GameObject).SetActive(true);
            (accountloseLabelArray[4] as GameObject).SetActive(false);
            (accountwinLabelArray[4] as GameObject).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(this.mineTotalRecorder[4].ToString(), 6);
        }
        else
        {
            (accountloseLabelArray[4] as GameObject).SetActive(true);
            (accountwinLabelArray[4] as GameObject).SetActive(false);
            (accountloseLabelArray[4] as GameObject).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(this.mineTotalRecorder[4].ToString(), 6);
        }
    }

    public void resetBankerScoreShow()
    {
        // Clears the icons and counts, then zeroes the banker total. The part-banker label then
        // shows only the part-banker chips, and the round counter shows "0".
        this.cleanAllData();
        bankerTotal = 0;
        this.bankerScoreLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(this.bankerTotal.ToString());
        if (partBankerLabel != null)
        {
            this.partBankerLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(GameBePartBtn.onlyOne.GetChips().ToString(), 7);
        }
        this.bankerWinCountLabel.GetComponent<UILabel>().text = string.Empty + 0;
    }
}
