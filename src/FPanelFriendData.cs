/*
 * Holds two static ArrayList slots for level and gold rankings.
 */
using System.Collections;

public static class FPanelFriendData
{
    static public ArrayList worldRankLevel;
    static public ArrayList worldRanksGolds = null;
}
