/*
 * Keeps the round number, the banker pool and the player's running winnings per bet type, and
 * writes them to labels. handleRoomInfo sets the round and pool, handleResult adds each round's
 * banker and personal amounts and advances the round, and the two clear methods reset either the
 * round and pool or the winnings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaccaratRecordManager : MonoBehaviour {

    //彩池状态的label
    public UILabel roundLabel;
    public UILabel bankerTotalLabel;
    public UILabel bankerChipsLabel;

    public GameObject selfBankerPairWinSumLabel;
    public GameObject selfbankerWinSumLabel;
    public GameObject selfPlayerPairWinSumLabel;
    public GameObject selfPlayerWinSumLabel;
    public GameObject selfTieWinSumLabel;
    public GameObject selfTotalWinSumLabel;

    private int round = -1;
    private long bossChip = -1;
    private int cardNumer = -1;

    /// <summary>
    /// Start fills both lists in matching order: player win, player pair, banker pair, banker win,
    /// tie and total, so recordList index i is shown by label i.
    /// </summary>
    private List<GameObject> labelsArrayList = new List<GameObject>();
    private List<long> recordList = new List<long>(); //计分板数据
	// Use this for initialization
	void Start () {

        for (int i = 0; i < 6; i++)
        {
            recordList.Add(0);
        }

        labelsArrayList.Add(selfPlayerWinSumLabel);
        labelsArrayList.Add(selfPlayerPairWinSumLabel);
        labelsArrayList.Add(selfBankerPairWinSumLabel);
        labelsArrayList.Add(selfbankerWinSumLabel);
        labelsArrayList.Add(selfTieWinSumLabel);
        labelsArrayList.Add(selfTotalWinSumLabel);
	}

    public void decCradNumber() { 
    }

    public void handleRoomInfo(int inRound, string inBosschip)
    {
        roundLabel.text = inRound.ToString();
        round = inRound;
        bankerTotalLabel.text = NumberUtil.formatAddDou(inBosschip);
        // When the shared GameBePartBtn instance has Statue 2, the banker chips label shows its
        // GetChips value plus the pool.
        if (GameBePartBtn.onlyOne != null && GameBePartBtn.onlyOne.Statue == 2 && bankerChipsLabel != null)
        {
            long newChips = GameBePartBtn.onlyOne.GetChips() + long.Parse(inBosschip);
            bankerChipsLabel.text = "$" + NumberUtil.formatLongNumber(newChips.ToString(),7);
        }
        // long.Parse throws on text that is not a whole number, after the round and pool labels
        // have already been set.
        bossChip = long.Parse(inBosschip);
    }

    //处理
    public void handleResult(ArrayList bankerGoldsList, ArrayList selfGoldsList)
    {
        for (int i = 0; i < bankerGoldsList.Count; i++) {
            bossChip += long.Parse((string)bankerGoldsList[i]);
        }

        // bossChip has already been updated at this point, so a missing label skips only the
        // display, record and round updates.
        if (bankerTotalLabel == null)
            return;
        bankerTotalLabel.text =  NumberUtil.formatLongNumber(bossChip.ToString(), 7);
        if (GameBePartBtn.onlyOne != null && GameBePartBtn.onlyOne.Statue == 2 && bankerChipsLabel != null)
        {
            long newChips = GameBePartBtn.onlyOne.GetChips() + bossChip;
            bankerChipsLabel.text = "$" + NumberUtil.formatLongNumber( newChips.ToString(),7);
        }
        // The first five personal amounts are added to their own totals and each also to the total
        // at index 5; for example 100, 0, -50, 0 and 0 raise the total by 50.
        for(int i=0;i<5;i++){
            recordList[i] += System.Convert.ToInt64(selfGoldsList[i]);
            recordList[5] += System.Convert.ToInt64(selfGoldsList[i]);
        }
        round++;
        roundLabel.text = round.ToString();

        updateRecordTextShow();

    }

	public void updateRecordTextShow()
	{
        for (int i = 0; i < 6; i++) { 
            UILabel tempLabel = labelsArrayList[i].GetComponent<UILabel>();
            tempLabel.text = NumberUtil.formatLongNumber(recordList[i].ToString(),4);
            // Positive totals are yellow; zero and losses are white.
            tempLabel.color = recordList[i] > 0 ? Color.yellow : Color.white;
        }

        selfPlayerWinSumLabel.GetComponent<UILabel>().text = NumberUtil.formatLongNumber(recordList[0].ToString(),4);
        selfPlayerPairWinSumLabel.GetComponent<UILabel>().text = NumberUtil.formatLongNumber(recordList[1].ToString(),4);
        selfBankerPairWinSumLabel.GetComponent<UILabel>().text = NumberUtil.formatLongNumber(recordList[2].ToString(),4);
        selfbankerWinSumLabel.GetComponent<UILabel>().text = NumberUtil.formatLongNumber(recordList[3].ToString(),4);
        selfTieWinSumLabel.GetComponent<UILabel>().text = NumberUtil.formatLongNumber(recordList[4].ToString(),4);
        selfTotalWinSumLabel.GetComponent<UILabel>().text = NumberUtil.formatLongNumber(recordList[5].ToString(),4);
	}

    /// <summary>
    /// Only the label changes; the stored round stays, and handleResult continues from it.
    /// </summary>
    public void updateRound(int inRound) {
        roundLabel.text = inRound.ToString();

    }
	
	//刷新局数,记录数据
	public void clearAllData()
	{
		round = 0;
		roundLabel.text = round.ToString();
		bossChip = 0;
        bankerTotalLabel.text = NumberUtil.formatAddDou(bossChip.ToString());

	}

    //刷新计分板数据
    public void clearSelfData()
    {
        for (int i = 0; i < 6; i++) {
            recordList[i] = 0;
        }
        updateRecordTextShow();
    }
}
