/*
 * Keeps the banker queue as a UIGrid of row objects and handles the partner-banker server replies.
 * Each row is keyed by its GameObject name, "BankerCell" plus the username, and checkIsInList,
 * removeBankerFromList and updateLevel all depend on that name. Queue changes also update the
 * local player's banker button through GameSceneManager. Partner replies are passed to the shared
 * GameBePartBtn.onlyOne and shown in a message box on iPad or PC, or a board on iPhone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GardeVio.PelteNo;
using UnityEngine;

public class GameBankerManager : MonoBehaviour
{

    public GameObject bankerListGridObject;
    private UIGrid bankerListGrid;
    public GameObject gameBankerListCellPerfab;

    public GameObject deskPanel;

    /// <summary>
    /// Row GameObjects in the order they were added; the object name is the only link back to the
    /// username.
    /// </summary>
    private ArrayList bankerList = new ArrayList();

    /// <summary>
    /// Values match the server's "result" codes 0, 1 and 2.
    /// </summary>
    public enum BankerStatus
    {
        INTO_LIST_SUCCESSED = 0,
        INTO_LIST_FAIL = 1,
        OUT_FROM_LIST = 2,
    }

    // Use this for initialization
    void Start()
    {
        bankerListGrid = bankerListGridObject.GetComponent<UIGrid>() as UIGrid;
    }

    /// <summary>
    /// Any other result code matches no case and is ignored. A removal passes isBanker false, so
    /// the local player's own button is reset too.
    /// </summary>
    public void handleBankerInfoList(string bankerInfo)
    {
        Hashtable jsonObject = MiniJSON.jsonDecode(bankerInfo) as Hashtable;
        BankerStatus result = (BankerStatus)Convert.ToInt32(jsonObject["result"]);
        switch (result)
        {
            case BankerStatus.INTO_LIST_SUCCESSED:
                addBankerToList(bankerInfo);
                break;
            case BankerStatus.INTO_LIST_FAIL:
                if (Base.IOS_IPAD || Base.PC)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beBankerFail", string.Empty));
                }
                else if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beBankerFail", string.Empty));
                }
                break;
            case BankerStatus.OUT_FROM_LIST:
                removeBankerFromList((string)jsonObject["username"], false);
                break;
        }
    }

    /// <summary>
    /// Does nothing if the partner button does not exist. Otherwise the partner list is cleared
    /// before parsing, so a nonzero nresult or a zero count leaves it empty. Entries without both
    /// uid and golds are skipped.
    /// </summary>
    public void handlePartList(string listStr)
    {
        if (GameBePartBtn.onlyOne == null) return;
        GameBePartBtn.onlyOne.ClearPartBanderList();
        Hashtable jsonObject = MiniJSON.jsonDecode(listStr) as Hashtable;

        int nresult = Convert.ToInt32(jsonObject["nresult"]);

        if (nresult == 0)
        {
            int num = Convert.ToInt32(jsonObject["num"]);
            if (num > 0)
            {
                ArrayList list = jsonObject["list"] as ArrayList;
                if (list == null) return;
                foreach (Hashtable part in list)
                {
                    if (part != null && part.Contains("uid") && part.Contains("golds"))
                    {
                        GameBePartBtn.onlyOne.AddPartBander(Convert.ToInt32(part["uid"]), long.Parse(part["golds"].ToString()), false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// nresult 0 adds a partner. If "left" is 0 or less, the local player becomes banker and any
    /// partner message panel is closed. Otherwise a message is shown: to the contributor if it is
    /// the local player, or to others with nickname, amount and remaining sum. Code 4 shows the
    /// banker failure text, and any other code shows the partner failure text.
    /// </summary>
    public void handleBePartBanker(string partBanker)
    {
        Hashtable jsonObject = MiniJSON.jsonDecode(partBanker) as Hashtable;

        int nresult = Convert.ToInt32(jsonObject["nresult"]);

        switch (nresult)
        {
            case 0:
                int uid = Convert.ToInt32(jsonObject["uid"]);
                long golds = long.Parse(jsonObject["golds"].ToString());
                GameBePartBtn.onlyOne.AddPartBander(uid, golds, true);

                long left = long.Parse(jsonObject["left"].ToString());
                if (left <= 0)
                {
                    if (PartBanderMessage.panel != null)
                    {
                        DestroyImmediate(PartBanderMessage.panel);
                    }
                    GameBePartBtn.onlyOne.Statue = GameBePartBtn.BankerStatus.BeBanker;

                    GameMessageBoxBuilder.show(deskPanel, Localization.instance.Get("part_msg_part_success"));
                }
                else
                {
                    if (uid == HallInfo.instance.player.uid)
                    {
                        if (Base.IOS_IPAD || Base.PC)
                        {
                            GameMessageBoxBuilder.show(deskPanel, Localization.instance.Get("part_msg_chuzi_success"));
                        }
                        else if (Base.IOS_IPHONE)
                        {
                            GameIPHONEMessageShowBoard.showBoard(Localization.instance.Get("part_msg_chuzi_success"));
                        }
                    }
                    else
                    {
                        string nickname = WWW.UnEscapeURL(jsonObject["nn"].ToString());
                        long total = long.Parse(jsonObject["total"].ToString());
                        PartBanderMessage.Show(PartBanderMessage.TYPE.BEPART, string.Format(Localization.instance.Get("part_msg_topart"), nickname, NumberUtil.formatAddDou(golds.ToString()), NumberUtil.formatAddDou(left.ToString())));
                    }
                }
                break;
            case 4:
                if (Base.IOS_IPAD || Base.PC)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beBankerFail", string.Empty));
                }
                else if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beBankerFail", string.Empty));
                }
                break;
            default:
                if (Base.IOS_IPAD || Base.PC)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("bePartFail", string.Empty));
                }
                else if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("bePartFail", string.Empty));
                }
                break;
        }
    }

    /// <summary>
    /// On success the partner is removed for everyone, but only the local player's own removal
    /// resets the button status and shows a message.
    /// </summary>
    public void handleUnPart(string unPartStr)
    {
        Hashtable jsonObject = MiniJSON.jsonDecode(unPartStr) as Hashtable;
        int nresult = Convert.ToInt32(jsonObject["nresult"]);
        switch (nresult)
        {
            case 0:
                {
                    int uid = Convert.ToInt32(jsonObject["uid"]);
                    GameBePartBtn.onlyOne.RemovePartBander(uid);
                    if (uid == HallInfo.instance.player.uid)
                    {
                        GameBePartBtn.onlyOne.Statue = GameBePartBtn.BankerStatus.Normal;
                        if (Base.IOS_IPAD || Base.PC)
                        {
                            GameMessageBoxBuilder.show(deskPanel, Localization.instance.Get("part_msg_chezi_success"));
                        }
                        else if (Base.IOS_IPHONE)
                        {
                            GameIPHONEMessageShowBoard.showBoard(Localization.instance.Get("part_msg_chezi_success"));
                        }
                    }
                }
                break;
            default:
                if (Base.IOS_IPAD || Base.PC)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("unPartFail", string.Empty));
                }
                else if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("unPartFail", string.Empty));
                }
                break;

        }
    }

    /// <summary>
    /// Adds the banker to list.
    /// </summary>
    /// <param name='bankerInfo'>
    /// Banker info.
    /// </param>
    public void addBankerToList(string bankerInfo)
    {
        Hashtable jsonObject = MiniJSON.jsonDecode(bankerInfo) as Hashtable;
        string username = (string)jsonObject["username"];
        if (checkIsInList(username))
        {
            return;
        }
        if (username.Equals(UserData.username))
        {
            gameObject.GetComponent<GameSceneManager>().changeBeBankerButtonStatus(true);
        }
        GameObject gameBankerListCell = (GameObject)GameObject.Instantiate(gameBankerListCellPerfab);
        gameBankerListCell.transform.parent = bankerListGridObject.transform;
        gameBankerListCell.transform.localScale = new Vector3(1f, 1f, 1f);
        if (Base.IOS_IPAD || Base.PC)
        {
            gameBankerListCell.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else if (Base.IOS_IPHONE)
        {
            gameBankerListCell.transform.localPosition = new Vector3(0f, 0f, -10f);
        }
        Destroy(gameBankerListCell.GetComponent<UIPanel>());
        bankerList.Add(gameBankerListCell);

        string nCoins = (string)jsonObject["nCoins"];
        string nickname = (string)jsonObject["nickname"];
        int nLevel = Convert.ToInt32(jsonObject["nLevel"]);

        gameBankerListCell.name = "BankerCell" + username;
        gameBankerListCell.GetComponent<GameBankerListCell>().handleShowData(nickname, nCoins, username, nLevel);
        bankerListGrid.repositionNow = true;
    }

    /// <summary>
    /// Same as the string version, but the level is always 1 because this data carries none;
    /// updateLevel can correct it later.
    /// </summary>
    public void addBankerToList(Hashtable jsonData)
    {
        string username = (string)jsonData["username"];
        if (checkIsInList(username))
        {
            return;
        }
        if (username.Equals(UserData.username))
        {
            gameObject.GetComponent<GameSceneManager>().changeBeBankerButtonStatus(true);
        }
        GameObject gameBankerListCell = (GameObject)GameObject.Instantiate(gameBankerListCellPerfab);
        gameBankerListCell.transform.parent = bankerListGridObject.transform;
        gameBankerListCell.transform.localScale = new Vector3(1f, 1f, 1f);
        if (Base.IOS_IPAD || Base.PC)
        {
            gameBankerListCell.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else if (Base.IOS_IPHONE)
        {
            gameBankerListCell.transform.localPosition = new Vector3(0f, 0f, -10f);
        }
        Destroy(gameBankerListCell.GetComponent<UIPanel>());
        bankerList.Add(gameBankerListCell);

        string nCoins = (string)jsonData["nCoins"];
        string nickname = (string)jsonData["nickname"];

        gameBankerListCell.name = "BankerCell" + username;
        gameBankerListCell.GetComponent<GameBankerListCell>().handleShowData(nickname, nCoins, username, 1);
        bankerListGrid.repositionNow = true;
    }

    /// <summary>
    /// Linear scan by row name, so usernames must be unique within the list.
    /// </summary>
    public bool checkIsInList(string username)
    {
        foreach (GameObject bankerListCellObject in bankerList)
        {
            if (bankerListCellObject.name.Equals("BankerCell" + username))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// isBanker true skips resetting the local button. An empty username or an empty list changes
    /// nothing. The row is found by name with GameObject.Find, which only sees active objects.
    /// </summary>
    public void removeBankerFromList(string username, bool isBanker)
    {
        if (!isBanker)
        {
            if (username.Equals(UserData.username))
            {
                gameObject.GetComponent<GameSceneManager>().changeBeBankerButtonStatus(false);
            }
        }

        if (!username.Equals(string.Empty)
            &&
            bankerList.Count != 0)
        {
            bankerList.Remove(GameObject.Find("BankerCell" + username));
            DestroyImmediate(GameObject.Find("BankerCell" + username));
            bankerListGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// Adds each stored entry through the Hashtable overload, so these rows start at level 1.
    /// </summary>
    public void handleBankerListOldData(ArrayList bankerlist)
    {
        foreach (Hashtable bankerHashTable in bankerlist)
        {
            addBankerToList(bankerHashTable);
        }
    }

    /// <summary>
    /// Removing 10 characters strips "BankerCell", e.g. "BankerCellbob" gives "bob", which is
    /// looked up in GamePlayerData for the current level.
    /// </summary>
    public void updateLevel()
    {
        foreach (GameObject temp in bankerList)
        {
            string nickname = temp.name;
            string un = nickname.Remove(0, 10);
            temp.GetComponent<GameBankerListCell>().updateLevel(GamePlayerData.GetInstance().getPlayer(un).level);
        }
    }

}
