/*
 * Drives a friend detail panel. Assigning friend or cardFriends shows the panel, fills the gold,
 * level and name labels at once, and calls getUserInfo. That request's reply comes back through
 * requestSuccessed, which uses its tag to fill the win, loss and rate labels and the VIP flag. The
 * same callbacks handle the two delete requests, which have their own tags so a card-friend
 * deletion can refresh the card tab and clear the labels. _friendType chooses the name field,
 * avatar source, room lookup and delete path, so set it before cardFriends or profileTexture.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPMyFriendInfoDr : MonoBehaviour,BGIRequestResult
{

    /// <summary>
    /// none leaves the cardFriends name label as it was, and makes followFriendDo stop after its
    /// channel check.
    /// </summary>
    private FPanelFriendItemValue.FriendType _friendType = FPanelFriendItemValue.FriendType.none;

    public FPanelFriendItemValue.FriendType friendType{
        get{
            return this._friendType;
        }
        set{
            this._friendType = value;
        }
    }


    /// <summary>
    /// Golds through Slv are written through their UISysFontLabel component; setValue puts losses
    /// in Shu, wins in Ying and the win rate in Slv. FriendProfile carries the FPBitmap that loads
    /// the avatar.
    /// </summary>
    public GameObject Golds;
    public GameObject Level;
    public GameObject NikeName;
    public GameObject Shu;
    public GameObject Ying;
    public GameObject Slv;
    public GameObject FriendProfile;

    public UILabel ChannalNameLabel;
    /// <summary>
    /// Set in Awake only when a ButtonInviteToPlay child exists; channalName checks it for null
    /// before using it.
    /// </summary>
    private GameObject followFriendBt;

    public FriendInfo _friend;

    public FPCardFrInfo _cardFriends;

    // True when cardFriends was assigned after friend, so getUserInfo queries the card friend.
    private bool _useCardFriends;

    /// <summary>
    /// Sent with each BGHttpRequest so the shared callbacks can tell the replies apart; the three
    /// values must stay distinct.
    /// </summary>
    private const int ReqFriendInfoTag = 1;
    private const int ReqDelFriendTag =2;

    private const int ReqDelCardFriendTag =3;

    /// <summary>
    /// The panel starts hidden until a friend or cardFriends setter activates it. Non-Facebook
    /// logins lose the invite child entirely. The send and delete buttons are hidden only when both
    /// are assigned.
    /// </summary>
    void Awake()
    {
        gameObject.SetActive(false);

        if(UserData.loginType != UserData.LoginType.FACEBOOK)
        {
            Destroy(transform.FindChild("ButtonInviteFr").gameObject);
        }

        if (transform.FindChild("ButtonInviteToPlay") != null)
        {
            followFriendBt = transform.FindChild("ButtonInviteToPlay").gameObject;
            followFriendBt.SetActive(false);
        }
        NGUITools.SetActive(vipFlag, false);
        if (sendGoldsBtn && delFriendBtn)
        {
            sendGoldsBtn.SetActive(false);
            delFriendBtn.SetActive(false);
        }

    }

    /// <summary>
    /// Each tag has its own if, so one branch runs for a known tag and none for any other tag.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.Log(responeStr);
        if (requestTag == ReqFriendInfoTag)
        {
            FPPlayerInfo info = new FPPlayerInfo();
            info.fromObject(MiniJSON.jsonDecode(responeStr) as Hashtable);

            Debug.Log(info.nickname + "_player=" + info.golds + "name=" + info.nickname);
            setValue(info);
            // Any vip value other than the string "0" shows the VIP flag.
            if (info.vip != "0")
            {
                NGUITools.SetActive(vipFlag, true);
            }
            else
            {
                NGUITools.SetActive(vipFlag, false);
            }

        }
        if (requestTag == ReqDelFriendTag)
        {

            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("delsuccess"));

        }
        if (requestTag == ReqDelCardFriendTag)
        {
           // Looks up MyFriendsCardTab by name, so that tab must exist when the reply arrives; it
           // is refreshed before the labels are cleared.
           GameObject.Find("MyFriendsCardTab").GetComponent<FPCardFriendRefresh>().refreshNative(_cardFriends);
           ClearDetailedInfo4DeletedFriend();
           FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("delsuccess"));

        }
    }
    /// <summary>
    /// An info failure is only logged; both delete failures show the delfail message.
    /// </summary>
    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == ReqFriendInfoTag)
        {
            Debuger.log("FPMyBankBtDriver get content  fail!");
        }
        if (requestTag == ReqDelFriendTag)
        {
            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("delfail"));

        }
        if (requestTag == ReqDelCardFriendTag)
        {
            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("delfail"));    
        }
    }
    /// <summary>
    /// Texture replies are not used here; the avatar is loaded by FPBitmap in profileTexture.
    /// </summary>
    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {

    }
    private Texture _profileTexture;

    /// <summary>
    /// Clears _useCardFriends so getUserInfo queries this friend. value must not be null, because
    /// its fields are read directly. Golds shown here are replaced by setValue's value when the
    /// reply arrives.
    /// </summary>
    public FriendInfo friend
    {
        get
        {
            return _friend;
        }
        set
        {
            this.gameObject.SetActive(true);
            this._friend = value;
            this._useCardFriends = false;
            
            Debug.LogWarning(friend.golds);
    
            Golds.GetComponent<UISysFontLabel>().Text = _friend.golds.ToString();
            Level.GetComponent<UISysFontLabel>().Text = _friend.level.ToString();
            NikeName.GetComponent<UISysFontLabel>().Text = _friend.nickname.ToString();
            getUserInfo();
        }
    }
    /// <summary>
    /// Also reveals the delete button. The name label comes from name for SearchFriend and from
    /// nickname for MyFriend; for Player or none it keeps what it showed before.
    /// </summary>
    public FPCardFrInfo cardFriends
    {
        get { return _cardFriends; }
        set
        {
            this.gameObject.SetActive(true);
            this._cardFriends = value;
            this._useCardFriends = true;

            if (delFriendBtn)
            {
                delFriendBtn.SetActive(true);
            }
            Golds.GetComponent<UISysFontLabel>().Text = _cardFriends.golds.ToString();
            Level.GetComponent<UISysFontLabel>().Text = _cardFriends.level.ToString();
          
          
               
            if (_friendType == FPanelFriendItemValue.FriendType.Player)
            {
                
            }
            else if (_friendType == FPanelFriendItemValue.FriendType.SearchFriend)
            {
                NikeName.GetComponent<UISysFontLabel>().Text = _cardFriends.name.ToString();
            }
            else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
            {
                NikeName.GetComponent<UISysFontLabel>().Text = _cardFriends.nickname.ToString();
            }
            // getUserInfo queries this card friend, even if a _friend is left over from an earlier
            // assignment.
            getUserInfo();
        }
    }
    //发送信息获取个人基本资料
    public void getUserInfo()
    {
        // Prefers a username query and falls back to uid when username is null. For example, a
        // friend with a null username and uid 42 gives Configs.UserInfo followed by
        // ?type=uid&uid=42.
        string url = string.Empty;
        if (_friend != null && !_useCardFriends)
        {
            //网络连接请求 
            if (_friend.username != null)
            {
                url = Configs.UserInfo + "?type=username&username=" +
 _friend.username;
            }
            else
            {
                url = Configs.UserInfo + "?type=uid&uid=" +
 _friend.uid;
            }
        }
        else
        {
            // Reached when a card friend was assigned last or no friend is set, so _cardFriends
            // must be non-null here.
            if (_cardFriends.username != null)
            {
                url = Configs.UserInfo + "?type=username&username=" +
 _cardFriends.username;
            }
            else
            {
                url = Configs.UserInfo + "?type=uid&uid=" +
 _cardFriends.uid;
            }
        }




        // The reply is handled in requestSuccessed under ReqFriendInfoTag, which parses it and
        // calls setValue.
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqFriendInfoTag, 20f, false, false);
    }

    //显示个人数据信息
    private void setValue(FPPlayerInfo _player)
    {
        // A null player leaves every label unchanged.
        if (_player != null)
        {

            // Losses are rounds minus wins, and the rate is wins over rounds as a percent rounded
            // by the "0" format. For example, rounds 18 and wins 7 show 11 in Shu and 39% in Slv.
            int shu = System.Convert.ToInt32(_player.rounds) - System.Convert.ToInt32(_player.wins);
            string lv = (System.Convert.ToDouble(_player.wins) * 100 / System.Convert.ToDouble(_player.rounds)).ToString("0") + "%";
            Golds.GetComponent<UISysFontLabel>().Text = _player.golds.ToString();
            Shu.GetComponent<UISysFontLabel>().Text = shu + "";
            Ying.GetComponent<UISysFontLabel>().Text = _player.wins.ToString();
            Slv.GetComponent<UISysFontLabel>().Text = lv;
        }
    }

    // 房间名称
    private string _channalName;

    /// <summary>
    /// The localized leave and hall names hide the follow button, and any other name shows it. The
    /// label is written only when the follow button exists.
    /// </summary>
    public string channalName
    {
        set
        {
            _channalName = value;
            if (followFriendBt != null)
            {
                if(_channalName == LangPack.getLang("leave") || _channalName == LangPack.getLang("hall"))
                {
                    followFriendBt.SetActive(false);
                }
                else
                {
                    followFriendBt.SetActive(true);
                }
                ChannalNameLabel.Text = _channalName;
            }
         }
        get
        {
            return _channalName;
        }
    }

    /// <summary>
    /// Checks the channel again so a stale button hides itself instead of acting. Inside a game the
    /// dialog is named no and carries the current-room warning; otherwise it is named sureEnter,
    /// matching the private method that selects the friend's room.
    /// </summary>
    public void followFriendDo()
    {
        if(_channalName == LangPack.getLang("leave") || _channalName == LangPack.getLang("hall"))
        {
            followFriendBt.SetActive(false);
            return;
        }
        //跟随好友
        if (_friendType != FPanelFriendItemValue.FriendType.none)
        {
            if(Global.isInGame())
            {
                FPAlertDialog.show(gameObject, "no", FPAlertDialog.AlertStyle.Message, LangPack.getLang("currentRoomWarn"));
            }
            else
            {
                FPAlertDialog.show(gameObject, "sureEnter", FPAlertDialog.AlertStyle.Message, LangPack.getLang("currentInRoomWarn"));
            }



        }
    }

    public GameObject vipFlag;

    /// <summary>
    /// Looks up the friend in onlineListSort by uid: an int for FriendInfo, and the card friend's
    /// string uid parsed to int. It then finds the room by that entry's id and selects the room's
    /// index in the hall room list through TableInfoItem. The friend must be present in
    /// onlineListSort under that uid.
    /// </summary>
    private void sureEnter()
    {
   
        RoomInfo room = null;

        if (_friendType == FPanelFriendItemValue.FriendType.Player)
        {
            room = RoomData.FindRoomByID(HallInfo.instance.onlineListSort[_friend.uid].id + "");
        }
        else if (_friendType == FPanelFriendItemValue.FriendType.SearchFriend)
        {
            room = RoomData.FindRoomByID(HallInfo.instance.onlineListSort[int.Parse(_cardFriends.uid)].id + "");
        }
        else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
        {
            room = RoomData.FindRoomByID(HallInfo.instance.onlineListSort[int.Parse(_cardFriends.uid)].id + "");
        }

      
           int roomTag = HallInfo.instance.roomlist.IndexOf(room);

           if (TableInfoItem.currentIndex != roomTag)
           {
               TableInfoItem.activeItem(roomTag);
           }
           TableInfoItem.activeItem(roomTag);

    }

    /// <summary>
    /// With no card friend selected it prompts with select_friend; otherwise it opens a
    /// confirmation named delFriend, matching the private method that sends the delete request.
    /// </summary>
    public void delFriendOnClick()
    {
        if (_cardFriends == null)
        {
            GameObject go = FPAlertDialog.show(gameObject, "sssss", FPAlertDialog.AlertStyle.Message, LangPack.getLang("select_friend"));
            Vector3 position = go.transform.localPosition;
            position.z = -600;
            go.transform.localPosition = position;
            return;
        }
        else
        {
            GameObject go = FPAlertDialog.show(gameObject, "delFriend", FPAlertDialog.AlertStyle.Message, LangPack.getLang("besure"));
            Vector3 position = go.transform.localPosition;
            position.z = -600;
            go.transform.localPosition = position;
        }
       
    }

    private void delFriend()
    {
        // Both friend types use the card friend's uid and the session key. Player sends nothing.
        // MyFriend refreshes MyFriendsTab before sending and only shows a message on reply.
        // SearchFriend reports under ReqDelCardFriendTag, whose reply refreshes the card tab and
        // clears the labels.
        string _delFriendUrl = Configs.HttpServerUrl + "/main/purpose.php?ac=delinfriend&" + "fuid=" + _cardFriends.uid + "&sk=" + UserData.sessionKey;

        if (_friendType ==  FPanelFriendItemValue.FriendType.Player)
        {
        }
        else if (_friendType == FPanelFriendItemValue.FriendType.SearchFriend)
        {
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, _delFriendUrl, ReqDelCardFriendTag, 20f, false, false);
        }

        else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
        {
            GameObject.Find("MyFriendsTab").GetComponent<FPanelFriendRefresh>().refreshNative(_cardFriends);
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, _delFriendUrl, ReqDelFriendTag, 20f, false, false);

        }
    }

    private void giveMoneyToFriend()
    {
    }

    /// <summary>
    /// Only Facebook logins call the external interface, passing abc as the callback, and abc
    /// ignores its data.
    /// </summary>
    private void inviteFriend()
    {
        if(UserData.loginType == UserData.LoginType.FACEBOOK)
        {
            ExternalInterface.callExtern(2, this.abc);
        }
    }
    private void abc(string data)
    {

    }


    public GameObject sendGoldsBtn;
    public GameObject delFriendBtn;

    /// <summary>
    /// Opens the email prefab in write mode and prefills the recipient with the card friend's
    /// nickname and uid. iPhone loads the IOS prefab two screen widths to the right. iPad and PC
    /// first destroy the panel three parents up, then place the prefab at the origin.
    /// </summary>
    public void SendChipsOnClick()
    {
        if (_cardFriends != null)
        {
            GameObject EmailPageEdit = null;

            if (Base.IOS_IPHONE)
            {

                EmailPageEdit = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
                EmailPageEdit.transform.parent = LoginSceneManager.rootPanel.transform;
                EmailPageEdit.transform.localPosition = new Vector3(FPanelHelper.scrW() * 2, 0, -400);

            }
            else if (Base.IOS_IPAD || Base.PC)
            {
                DestroyImmediate(transform.parent.parent.parent.gameObject);

                EmailPageEdit = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
                EmailPageEdit.transform.parent = LoginSceneManager.rootPanel.transform;
                EmailPageEdit.transform.localPosition = new Vector3(0, 0, -250);

            }

            EmailPageEdit.transform.localScale = new Vector3(1f, 1f, 1f);
            FPEmailStartDr script = EmailPageEdit.GetComponent<FPEmailStartDr>();
            script.fpanelType = FPEmailStartDr.FPanelType.WriteEmail;

            if (Base.IOS_IPHONE)
            {
                // The recipient label is a Label child on iPhone and a UISysFontLabel child on
                // iPad or PC, both read as UILabel; the lookups by name need the email prefab
                // already in the scene.
                GameObject.Find("ButtonUserList").transform.Find("Label").GetComponent<UILabel>().Text = _cardFriends.nickname;
            }
            else if (Base.IOS_IPAD || Base.PC)
            {
                GameObject.Find("ButtonUserList").transform.Find("UISysFontLabel").GetComponent<UILabel>().Text = _cardFriends.nickname;
            }
            GameObject.Find("InputEmailId").transform.Find("Label").GetComponent<UILabel>().Text = _cardFriends.uid;
        }
        else
        {
            FPAlertDialog.show(gameObject, null, FPAlertDialog.AlertStyle.Message, LangPack.getLang("select_friend"), true); 
        }

    }
    //删除详细信息--使用好友信息填充数据之前做一个清空的动作
    private void ClearDetailedInfo4DeletedFriend()
    {
        Golds.GetComponent<UISysFontLabel>().Text = string.Empty;
        Level.GetComponent<UISysFontLabel>().Text = string.Empty;
        NikeName.GetComponent<UISysFontLabel>().Text = string.Empty;
        Shu.GetComponent<UISysFontLabel>().Text = string.Empty;
        Slv.GetComponent<UISysFontLabel>().Text = string.Empty ;
        Ying.GetComponent<UISysFontLabel>().Text = string.Empty;
       
        
        
        
        
       Transform  temTransform  = gameObject.transform.Find("Texture");
        if(temTransform !=null)
        {
           GameObject  temGameObject  = temTransform.gameObject;          
            Destroy(temGameObject); 
        }
        vipFlag.SetActive(false);
    }
    /// <summary>
    /// The texture is only stored; the visible avatar comes from FPBitmap. It gets a large-image
    /// URL built from the username and a position 40 units lower in z than FriendProfile. Player
    /// uses _friend, the other two types use _cardFriends, and none sets no URL.
    /// </summary>
    public Texture profileTexture
    {
        set
        {
            _profileTexture = value;
            if (transform.FindChild("Texture") != null)
            {
                Destroy(transform.FindChild("Texture").gameObject);
            }
            FPBitmap script = FriendProfile.GetComponent<FPBitmap>();
            script.isReplace = true;
            float z = FriendProfile.transform.localPosition.z;
            script.MyPostion = new Vector3(FriendProfile.transform.localPosition.x, FriendProfile.transform.localPosition.y, z - 40);
            if (_friendType == FPanelFriendItemValue.FriendType.Player)
            {
                script.imageUrl = Configs.HttpServerAvatarUrl + _friend.username + "&type=large";
            }
            else if (_friendType == FPanelFriendItemValue.FriendType.SearchFriend)
            {
                script.imageUrl = Configs.HttpServerAvatarUrl + _cardFriends.username + "&type=large";
            }
            else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
            {
                script.imageUrl = Configs.HttpServerAvatarUrl + _cardFriends.username + "&type=large";
            }

        }
        get
        {
            return _profileTexture;
        }
    }

}
