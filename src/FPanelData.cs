/*
 * Holds static panel data shared between components, including the world rank lists and the friend
 * collections. myFriendIds and myFriendNames form an index for isMyFriend lookups. statsMyFriend
 * rebuilds that index from MyFriends and MyCardFriends. addFriend with a Hashtable extends the
 * card list and the index together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GardeVio.PelteNo;

public class FPanelData : MonoBehaviour
{

    static public ArrayList worldRanksGolds = null;
    static public ArrayList worldRankLevel = null;

    static public List<FriendInfo> worldGoldRankList = new List<FriendInfo>();
    static public List<FriendInfo> worldIncreasedGoldRankForYesterday = new List<FriendInfo>();

    static public ArrayList EmailList = null;
    static public ArrayList MyCardFriends = null;
    static public ArrayList MyFriends = null;
   
    static public ArrayList MySortedFriends = null;
    static public ArrayList ChipsAndStoneItems = null;
    static public ArrayList RegthirtyPay = null;
    static public ArrayList ActivitiesPay = null;
    static public ArrayList WorkAndPreItems = null;
    static public List<FPDiamondCardItem> DiamondCardList = new List<FPDiamondCardItem>();
    static public ArrayList MyWorkCardList = null;
    static public ArrayList MySmilePkgList = null;

    static public Hashtable LevelsList = null;

    /// <summary>
    /// Kept parallel: each add puts a friend into both at once, so position i in each refers to the
    /// same friend.
    /// </summary>
    static public BetterList<int> myFriendIds = new BetterList<int>();
    static public BetterList<string> myFriendNames = new BetterList<string>();

    static public List<FPChinaPayItem> chinaAlipayItemList = new List<FPChinaPayItem>();
    static public List<FPChinaPayItem> chinaSMSItemList = new List<FPChinaPayItem>();


    static public bool isMyFriend(int uid)
    {       
        return myFriendIds.Contains(uid);
    }

    static public bool isMyFriend(string username) 
    {        
        return myFriendNames.Contains(username);
    }

    /// <summary>
    /// The username and uid overloads change nothing; only the Hashtable overload records a friend.
    /// </summary>
    static public void addFriend(string username)
    {
        return;
    }

    static public void addFriend(int uid)
    {
        return;
    }

    static public void addFriend(Hashtable info)
    {
        FPCardFrInfo tf = new FPCardFrInfo();
        tf.fromObject(info);
       
        // Skips entries lacking a uid or username, and usernames already indexed, so the same
        // friend is not added twice; uid must parse as an int.
        if (tf.uid != null && tf.username != null && !(FPanelData.isMyFriend(tf.username)))
        {          
            if (MyCardFriends == null)
            {
                MyCardFriends = new ArrayList();
            }             
            MyCardFriends.Add(tf);
            myFriendIds.Add(int.Parse(tf.uid));
            myFriendNames.Add(tf.username);
        }       
    }


    /// <summary>
    /// Clears and rebuilds the index. Duplicates are detected by uid, so a friend in both lists is
    /// indexed once, taking MyFriends' username.
    /// </summary>
    static public void statsMyFriend()
    {
        myFriendIds.Clear();
        myFriendNames.Clear();
        if (MyFriends != null)
        {
            for (int i = 0; i < MyFriends.Count; i++)
            {
                int tUid = int.Parse((MyFriends[i] as FPCardFrInfo).uid);
                if (!(FPanelData.isMyFriend(tUid)))
                {
                    myFriendIds.Add(int.Parse((MyFriends[i] as FPCardFrInfo).uid));
                    myFriendNames.Add((MyFriends[i] as FPCardFrInfo).username);
                }
            }
        }

        if (MyCardFriends != null)
        {
            for (int i = 0; i < MyCardFriends.Count; i++)
            {
               int tUid = int.Parse((MyCardFriends[i] as FPCardFrInfo).uid);
               if (!(FPanelData.isMyFriend(tUid)))
                {
                    myFriendIds.Add(tUid);
                    myFriendNames.Add((MyCardFriends[i] as FPCardFrInfo).username);
                }
            }
        }
       
    }
    
}
