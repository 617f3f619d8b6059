/*
 * Fetches two gold rankings on Awake: the rich list and yesterday's gold-increase ranking, both
 * addressed with the session key. requestSuccessed routes each reply by tag to a parser. Each
 * parser passes its array to GoldRankFillIntoList, which replaces the contents of a static list in
 * FPanelData. Failures and texture replies are ignored, so the shared lists keep their earlier
 * contents when a request fails.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;
using System.Collections.Generic;

public class FPWorldRankMgr : MonoBehaviour, BGIRequestResult
{
    /// <summary>
    /// Tags let requestSuccessed tell the two replies apart.
    /// </summary>
    private const int goldRankTag = 1;
    private const int increasedGoldRankForYesterdayTag = 2;

    private string goldRankUrl;
    private string increasedGoldRankForYesterdayUrl;

    /// <summary>
    /// The URLs are built once here, so UserData.sessionKey must already be set when this component
    /// wakes.
    /// </summary>
    private void Awake()
    {
        goldRankUrl = Configs.HttpServerUrl + "/main/match.php?cmd=rich_list&sk=" + UserData.sessionKey;
        increasedGoldRankForYesterdayUrl = Configs.HttpServerUrl + "/main/activity_rank.php?sk=" + UserData.sessionKey;

        GoldRankReq();
        IncreasedGoldRankForYesterdayReq();
    }

    private void GoldRankReq()
    {
        if (goldRankUrl != null)
        {
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, goldRankUrl, goldRankTag, 20f, false, false);
        }
        // The logged URL leaves out the session key.
        Debug.Log("goldRankUrl=" + Configs.HttpServerUrl + "/main/match.php?cmd=rich_list");
    }

    private void IncreasedGoldRankForYesterdayReq()
    {
        if (increasedGoldRankForYesterdayUrl != null)
        {
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, increasedGoldRankForYesterdayUrl, increasedGoldRankForYesterdayTag, 20f, false, false);
        }
        Debug.Log("increasedGoldRankForYesterdayUrl=" + Configs.HttpServerUrl + "/main/activity_rank.php");
    }

    /// <summary>
    /// Expects a JSON array at the top level; any other shape leaves worldGoldRankList unchanged.
    /// </summary>
    private void AnalyzeGoldRankData(string data)
    {
        ArrayList infoList = MiniJSON.jsonDecode(data) as ArrayList;

        if (infoList == null)
        {
            return;
        }

        GoldRankFillIntoList(FPanelData.worldGoldRankList, infoList, true);
    }

    private void AnalyzeIncreasedGoldRankForYesterdayData(string data)
    {
        // Expects an object holding result.winner_gold_list. This list takes each entry's changes
        // as golds instead of scores.
        Hashtable result = MiniJSON.jsonDecode(data) as Hashtable;

        if (result != null)
        {
            result = result["result"] as Hashtable;
            ArrayList worldIncreasedGoldRankForYesterdayList = result["winner_gold_list"] as ArrayList;
            GoldRankFillIntoList(FPanelData.worldIncreasedGoldRankForYesterday, worldIncreasedGoldRankForYesterdayList, false);
        }
    }

    /// <summary>
    /// Clears first, so the list holds only the latest reply. Every entry needs username, nickname
    /// and vip, plus scores for the gold rank or changes for the increase rank. golds keeps the
    /// value as text.
    /// </summary>
    private void GoldRankFillIntoList(List<FriendInfo> list, ArrayList arrayList, bool isGoldRank)
    {
        list.Clear();
        FriendInfo friendInfo = null;
        Hashtable itemInfoHashtable = null;
        for (int i = 0; i < arrayList.Count; i++)
        {
            friendInfo = new FriendInfo();

            itemInfoHashtable = arrayList[i] as Hashtable;
            friendInfo.username = itemInfoHashtable["username"].ToString();
            friendInfo.nickname = itemInfoHashtable["nickname"].ToString();
            friendInfo.golds = isGoldRank ? itemInfoHashtable["scores"].ToString() : itemInfoHashtable["changes"].ToString();
            friendInfo.vip = System.Convert.ToInt32(itemInfoHashtable["vip"]);

            list.Add(friendInfo);
        }       
    }

    public void requestSuccessed(string responeStr, int requestTag)
    {
        switch (requestTag)
        {
            case goldRankTag:
                AnalyzeGoldRankData(responeStr);
                break;

            case increasedGoldRankForYesterdayTag:
                AnalyzeIncreasedGoldRankForYesterdayData(responeStr);
                break;

            default:
                break;
        }
    }

    public void requestSuccessedTexture(Texture texture, int requestTag)
    {

    }

    public void requestFail(int requestTag)
    {

    }
}
