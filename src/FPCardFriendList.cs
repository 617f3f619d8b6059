/*
 * Holds friend records and shows them as rows in a grid. FPCardFrInfo exposes one friend's fields
 * as typed properties over a string-keyed store. The static setCardFriendsList decodes the
 * "gamefriends" config entry into the shared FPanelData.MyCardFriends and MySortedFriends lists.
 * FPCardFriendRefresh then turns MyCardFriends into prefab rows, tracked in prefabsList, under
 * FPanelListViewGrid. refreshNative removes a single friend from both lists and deletes its row
 * without rebuilding the rest, and the request callbacks only log.
 */
using UnityEngine;
using System.Collections;
using obtarix.framework.data;

/// <summary>
/// Each property reads and writes one string key through GET and SET, and each getter casts the
/// result to its property type, passing null, an empty string or 0 as the second argument.
/// </summary>
public class FPCardFrInfo : DependencyObject
{
    public string uid
    {
        get { return (string)GET("uid", null); }
        set { SET("uid", value); }
    }
    public string golds
    {
        get { return (string)GET("golds", null); }
        set { SET("golds", value); }
    }
    public string level
    {
        get { return (string)GET("level", null); }
        set { SET("level", value); }
    }
    public string username
    {
        get { return (string)GET("username", null); }
        set { SET("username", value); }
    }
    public string sex
    {
        get { return (string)GET("sex", null); }
        set { SET("sex", value); }
    }
    public string nickname
    {
        get { return (string)GET("nickname", string.Empty); }
        set { SET("nickname", value); }
    }
    /// <summary>
    /// name and nickname share the "nickname" key, so setting either one changes both; they differ
    /// only in the second argument GET receives, null here and string.Empty for nickname.
    /// </summary>
    public string name
    {
        get { return (string)GET("nickname", null); }
        set { SET("nickname", value); }
    }
    public string avatar
    {
        get { return (string)GET("avatar", null); }
        set { SET("avatar", value); }
    }
    public string logindate
    {
        get { return (string)GET("logindate", null); }
        set { SET("logindate", value); }
    }

    public string pid
    {
        get { return (string)GET("pid", null); }
        set { SET("pid", value); }
    }
    public int friendsbonus
    {
        get { return (int)GET("friendsbonus", 0); }
        set { SET("friendsbonus", value); }
    }
    public string fbid
    {
        get { return (string)GET("fbid", null); }
        set { SET("fbid", value); }
    }
    public string dateline
    {
        get { return (string)GET("dateline", null); }
        set { SET("dateline", value); }
    }
    public string state
    {
        get { return (string)GET("state", null); }
        set { SET("state", value); }
    }
    public int vip
    {
        get { return (int)GET("vip", 0); }
        set { SET("vip", value); }
    }
}

public class FPCardFriendRefresh : MonoBehaviour, BGIRequestResult
{
    public GameObject FPanelFriendPrefab;
    public GameObject FriendInfo;
    private const int ReqCardFrTag = 1;
    public UIGrid FPanelListViewGrid;
    ArrayList prefabsList = new ArrayList();

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.LogWarning(responeStr);
        if (requestTag == ReqCardFrTag)
        {
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == ReqCardFrTag)
        {
            Debug.Log("FPMyBankBtDriver get content  fail!");
        }

    }
    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {

    }

    /// <summary>
    /// Builds the rows only once: it returns when rows already exist or when this object's
    /// UICheckbox is unchecked.
    /// </summary>
    void OnActivate()
    {
        if (prefabsList.Count > 0)
            return;
        if (GetComponent<UICheckbox>().isChecked == false)
            return;
        refreshList();
    }

    /// <summary>
    /// Every existing row is destroyed before rebuilding, so calling this twice does not duplicate
    /// rows; if MyCardFriends is still null after getFriendList, the grid is left empty.
    /// </summary>
    public void refreshList()
    {
        Debug.Log("FPanelRefresh.OnActivate");
        foreach (GameObject g in prefabsList)
        {
            Destroy(g);
        }
        prefabsList.Clear();
        getFriendList();
        if (FPanelData.MyCardFriends == null)
            return;
        int size = FPanelData.MyCardFriends.Count;
        Debug.Log("len=" + size + " ");
        for (int i = 0; i < size; i++)
        {
            GameObject go = Instantiate(FPanelFriendPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            prefabsList.Add(go);
            FPCardFrInfo frInfo = (FPCardFrInfo)FPanelData.MyCardFriends[i];

            FPanelFriendItemValue itemValue = go.GetComponent<FPanelFriendItemValue>();
            if (itemValue != null)
            {
                itemValue.FriendInfo = FriendInfo;
                itemValue.friendType = FPanelFriendItemValue.FriendType.CardFriend;
                itemValue.cardFriends = frInfo;
            }
            else
            {
                Debug.Log("FPvalue is null ");
            }
            UICheckbox checkObj = go.GetComponent<UICheckbox>();
			Destroy(go.GetComponent<UIPanel>());
            // Giving every row the grid's transform as radioButtonRoot makes their checkboxes act
            // as one radio group; the row is then parented under the grid, and its scale and
            // position are reset because reparenting keeps the world transform.
            checkObj.radioButtonRoot = FPanelListViewGrid.transform;
            checkObj.transform.parent = FPanelListViewGrid.transform;
            checkObj.transform.localScale = new Vector3(1, 1, 1);
            checkObj.transform.localPosition = new Vector3(0, 0, -1);
            FPanelListViewGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }
    /// <summary>
    /// Removes the same FPCardFrInfo instance from both shared lists, which works because
    /// setCardFriendsList puts one object into both, then deletes the first row whose cardFriends
    /// equals it.
    /// </summary>
    public void refreshNative(FPCardFrInfo delOne)
    {
        if (prefabsList == null)
            return;
        FPanelData.MyCardFriends.Remove(delOne);
        if (FPanelData.MySortedFriends != null)
            FPanelData.MySortedFriends.Remove(delOne);
        foreach (GameObject g in prefabsList)
        {
            FPanelFriendItemValue value = g.GetComponent<FPanelFriendItemValue>();
            if (delOne.Equals(value.cardFriends))
            {
                // Breaking right after Remove is needed because changing the ArrayList while its
                // foreach enumerator is live would throw on the next step.
                prefabsList.Remove(g);
                DestroyImmediate(g);
                break;
            }
        }
        FPanelListViewGrid.repositionNow = true;
        // Resets the draggable panel that parents the grid so its scroll position fits the shorter
        // list; the grid's parent must carry a UIDraggablePanel.
        FPanelListViewGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    void getFriendList()
    {
        if (FPanelData.MyCardFriends == null)
            analyseJson();
    }
    void analyseJson()
    {
    }
    /// <summary>
    /// Expects "gamefriends" to hold a JSON array of objects; both lists are cleared or created
    /// first, then each object becomes one FPCardFrInfo added to both, so an array of 3 objects
    /// leaves exactly 3 entries in each.
    /// </summary>
    public static void setCardFriendsList()
    {
        ArrayList list = (ArrayList)MiniJSON.jsonDecode(UserData.configs["gamefriends"].ToString());
        Debug.Log(UserData.configs["gamefriends"].ToString());
        int num = list.Count;

        if (FPanelData.MyCardFriends != null)
        {
            FPanelData.MyCardFriends.Clear();
        }
        else
        {
            FPanelData.MyCardFriends = new ArrayList();
        }

        if (FPanelData.MySortedFriends == null)
        {
            FPanelData.MySortedFriends = new ArrayList();
        }
        else
        {
            FPanelData.MySortedFriends.Clear();
        }
        for (int i = 0; i < num; i++)
        {
            FPCardFrInfo info = new FPCardFrInfo();
            info.fromObject((Hashtable)list[i]);

            FPanelData.MyCardFriends.Add(info);

            FPanelData.MySortedFriends.Add(info);
        }

    }
    void OnDestroy()
    {

    }
}
