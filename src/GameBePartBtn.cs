/*
 * Keeps the list of partner bankers for the current room: one Player per uid, whose golds is that
 * partner's stake. After each change the room's leftPartChips is set to totlePartChip minus the
 * sum of the stakes. When the local player joins, the stake comes out of their wallet and Statue
 * moves the button to its list label. Other partners are added at once and get their names from a
 * uid lookup request. ClearPartBanderList keeps a copy of the list, so the Old methods can still
 * answer for the previous partners. A click opens the partner list panel.
 */
using  System;
using  System.Collections;
using  System.Collections.Generic;
using  GardeVio.PelteNo;
using  UnityEngine;

public  class   GameBePartBtn:MonoBehaviour ,BGIRequestResult
{
    /// <summary>
    /// Set in Start. RemovePartBander reaches the Statue setter through it.
    /// </summary>
    public  static   GameBePartBtn onlyOne=null;
    private  int statue =0;
    public  GameObject label;
    public  GameObject sprite;
    /// <summary>
    /// Current partners. oldPartBankerList holds the copy taken at the last clear.
    /// </summary>
    private ArrayList partBankerList =new ArrayList();
    private  ArrayList oldPartBankerList = new ArrayList ();
    /// <summary>
    /// Answers the uid lookup sent by AddPartBander. It fills name and vip on the first entry with
    /// that uid, and ignores JSON that won't decode.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        if (1 == requestTag) {
            var requestData = MiniJSON.jsonDecode (responeStr) as Hashtable;
            if (requestData == null) {
                return ;
            }
            foreach (Player player in partBankerList) {
                if (player != null && player.uid == Convert.ToInt32 (requestData ["uid"])) {
                    player.nickname = requestData ["nickname"].ToString ();
                    player.username = requestData ["username"].ToString ();
                    player.vip = Convert.ToInt32 (requestData ["vip"]);
                    // Stakes are unchanged here, but this recomputes the room's remaining chips,
                    // which the request path of AddPartBander does not do.
                    HallInfo.instance.currentRoomInfo.leftPartChips = HallInfo.instance.currentRoomInfo.totlePartChip - GetChips ();
                    return ;
                }
            }
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }

    // Use this for initialization
    void Start(){

        onlyOne = this;
        label.GetComponent<UILabel> ().text = Localization.instance.Get ("part_btn_apply");
    }

    /// <summary>Values of Statue: 0 not a partner, 1 a partner, 2 the shared bank is full.</summary>
    public static class BankerStatus
    {
        public const int Normal = 0;
        public const int BeBanker = 2;
    }

    public int Statue{
        get{
            return statue;
        }

        // 0 shows the apply label; any other value shows the list label.
        set{
            statue = value;
            switch(statue){
            case 0:
                label.GetComponent<UILabel> ().text = Localization.instance.Get ("part_btn_apply");
                break;
            default:
                label.GetComponent<UILabel> ().text = Localization.instance.Get ("part_btn_list");
                break;
            }
        }
    }

    /// <summary>
    /// Adds gold to an existing partner's stake, or adds a new partner. When subGold is false, the
    /// stake is recorded without taking it from the local wallet. For example, a local wallet of
    /// 10000 and gold 3000 raises the stake by 3000 and leaves 7000.
    /// </summary>
    public void AddPartBander(int partUid,long gold,bool subGold=true){

        foreach (Player player in partBankerList)
        {
            if (player != null && player.uid == partUid)
            {
                player.golds = player.golds + gold;
                if (subGold && partUid == HallInfo.instance.player.uid)
                {
                    HallInfo.instance.player.golds = HallInfo.instance.player.golds - gold;
                }
                HallInfo.instance.currentRoomInfo.leftPartChips = HallInfo.instance.currentRoomInfo.totlePartChip - GetChips();
                return;
            }
        }
        
        // A new Player's stake starts from the type's initial golds plus the gold given.
        Player part = new Player();
        part.uid = partUid;
        part.golds = part.golds + gold;
        if (partUid == HallInfo.instance.player.uid) {
            // Only the local player joining moves Statue from 0 to 1; any other value is kept.
            if (Statue == 0) {
                Statue = 1;
            }
            if(subGold)
                HallInfo.instance.player.golds = HallInfo.instance.player.golds -gold;
            part.nickname = HallInfo.instance.player.nickname;
            part.username = HallInfo.instance.player.username ;
            partBankerList.Add (part);
            HallInfo.instance.currentRoomInfo.leftPartChips = HallInfo.instance.currentRoomInfo.totlePartChip - GetChips ();
        } else {
            // The remote partner is listed before the lookup answers, with its stake but no name
            // yet.
            BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT,Configs.UserInfo + "?type=uid&uid=" + partUid, 1, 20);
            partBankerList.Add (part);
        }
    }

    public void RemovePartBander(int partUid){
        foreach (Player player in partBankerList) {
            if (player != null && player.uid == partUid) {
                // The method returns right after Remove. Going on with the foreach after the list
                // has changed would throw on ArrayList.
                partBankerList.Remove (player);
                if (partUid == HallInfo.instance.player.uid) {
                    GameBePartBtn.onlyOne.Statue = 0;
                }
                HallInfo.instance.currentRoomInfo.leftPartChips = HallInfo.instance.currentRoomInfo.totlePartChip - GetChips ();
                return;
            }
        }
    }

    public ArrayList GetPartBanderList ()
    {
        return partBankerList;
    }

    /// <summary>
    /// The copy is replaced only when the current list has entries. Clearing an empty list also
    /// leaves the old list empty.
    /// </summary>
    public void ClearPartBanderList(){
        oldPartBankerList.Clear();
        if (partBankerList.Count > 0) {
            // Clone is shallow, so both lists share the same Player objects until the current list
            // is cleared.
            oldPartBankerList = partBankerList.Clone() as ArrayList;
            partBankerList.Clear();
        }
    }

    /// <summary>
    /// Null entries are skipped, and an empty list gives 0.
    /// </summary>
    public long GetChips(){
        long total = 0;
        foreach (Player player in partBankerList) {
            if (player != null) {
                total = total + player.golds;
            }
        }
        return total;
    }

    public long GetChipsByUid(int uid){
        foreach (Player player in partBankerList) {
            if (player != null && player.uid == uid) {
                return player.golds;
            }
        }
        return 0;
    }

    /// <summary>
    /// Ties keep the first player found, because the comparison is strict. An empty list gives
    /// null.
    /// </summary>
    public Player GetMaxChipsPlayer(){
        Player max = null;
        foreach (Player player in partBankerList) {
            if (player != null && (max == null || max.golds < player.golds)) {
                max = player;
            }
        }
        return max;
    }

    public Player GetPlayerByUid(int Uid){
        foreach (Player player in partBankerList) {
            if (player != null && player.uid == Uid) {
                return player;
            }
        }
        return null;
    }

    public long GetOldChips(){
        long total = 0;
        foreach (Player player in oldPartBankerList) {
            if (player != null) {
                total = total + player.golds;
            }
        }
        return total;
    }

    public long GetOldChipsByUid(int uid){
        foreach (Player player in oldPartBankerList) {
            if (player != null && player.uid == uid) {
                return player.golds;
            }
        }
        return 0;
    }

    public Player GetOldPlayerByUid(int Uid){
        foreach (Player player in oldPartBankerList) {
            if (player != null && player.uid == Uid) {
                return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Same rule as GetMaxChipsPlayer, but over the copy from the last clear.
    /// </summary>
    public Player GetOldMaxChipsPlayer(){
        Player max = null;
        foreach (Player player in oldPartBankerList) {
            if (player != null ) {
                if (max == null)
                    max = player;
                else if (max.golds < player.golds)
                    max = player;
            }
        }
        return max;
    }

    void OnClick(){
        GameObject partBenderListScene = Instantiate (Resources.Load ("PartBanderList")) as GameObject;
        if (partBenderListScene != null) {
            partBenderListScene.transform.parent = LoginSceneManager.rootPanel.transform;
            // The panel is placed at z -250 under the root panel, in front of content at greater
            // z.
            partBenderListScene.transform.localPosition = new Vector3 (0, 0, -250);
            partBenderListScene.transform.localScale = Vector3.one;
        }
    }
}
