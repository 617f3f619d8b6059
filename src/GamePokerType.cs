/*
 * Classifies a winning two-card hand, records the result in the static field type and posts a
 * matching feed through seedFeed. analyzeFeed reads the first two card IDs and drops the first
 * character of each to get its rank. It then either reports a pair of equal ranks or uses getPoint
 * to add the two point values and checks for a total of exactly 9, 8 or 7.
 */
using UnityEngine;
using System.Collections;
public class GamePokerType
{
    public enum TYPE
    {
        NONE,                       // 无
        DOUBLE_A,                   // 对子A
        DOUBLE_2,                   // 对子2
        DOUBLE_3,                   // 对子3
        DOUBLE_4,                   // 对子4
        DOUBLE_5,                   // 对子5
        DOUBLE_6,                   // 对子6
        DOUBLE_7,                   // 对子7
        DOUBLE_8,                   // 对子8
        DOUBLE_9,                   // 对子9
        DOUBLE_10,                  // 对子10
        DOUBLE_J,                   // 对子J
        DOUBLE_Q,                   // 对子Q
        DOUBLE_K,                   // 对子K
        POINT_9 ,                   // 9点
        POINT_8,                    // 8点
        POINT_7                     // 7点
    }

    /// <summary>
    /// Holds the result of the last analyzeFeed call that got past the isWin check. A losing call
    /// returns early and leaves the previous value in place.
    /// </summary>
    public static TYPE type;

    //************************************************  Business functions ************************************************

    public static void analyzeFeed(ArrayList jsonData,bool isWin)
    {
        if (!isWin)
            return;

        // Only the first two entries are read, and each must be a string of at least one
        // character. After its first character is dropped, the rest is compared against the ranks
        // "1" to "10", "J", "Q" and "K".
        string id1 = ((string)jsonData[0]).Substring(1);
        string id2 = ((string)jsonData[1]).Substring(1);

        // Equal ranks count as a pair whatever the dropped first characters were. Each known rank
        // sets its DOUBLE_ type and posts its own feed, then FEED_WIN_LEOPARD is posted as well,
        // so a known pair posts two feeds. A rank outside the list posts only FEED_WIN_LEOPARD and
        // leaves type unchanged.
        if(id1.Equals(id2))
        {
            if (id1.Equals("1"))
            {
                type = TYPE.DOUBLE_A;
                MonoBehaviour.print("豹子A");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_AA);
            }
            else if (id1.Equals("2"))
            {
                type = TYPE.DOUBLE_2;
                MonoBehaviour.print("豹子2");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_22);
            }
            else if (id1.Equals("3"))
            {
                type = TYPE.DOUBLE_3;
                MonoBehaviour.print("豹子3");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_33);
            }
            else if (id1.Equals("4"))
            {
                type = TYPE.DOUBLE_4;
                MonoBehaviour.print("豹子4");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_44);
            }
            else if (id1.Equals("5"))
            {
                type = TYPE.DOUBLE_5;
                MonoBehaviour.print("豹子5");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_55);
            }
            else if (id1.Equals("6"))
            {
                type = TYPE.DOUBLE_6;
                MonoBehaviour.print("豹子6");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_66);
            }
            else if (id1.Equals("7"))
            {
                type = TYPE.DOUBLE_7;
                MonoBehaviour.print("豹子7");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_77);
            }
            else if (id1.Equals("8"))
            {
                type = TYPE.DOUBLE_8;
                MonoBehaviour.print("豹子8");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_88);
            }
            else if (id1.Equals("9"))
            {
                type = TYPE.DOUBLE_9;
                MonoBehaviour.print("豹子9");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_99);
            }
            else if (id1.Equals("10"))
            {
                type = TYPE.DOUBLE_10;
                MonoBehaviour.print("豹子10");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_1010);
            }
            else if (id1.Equals("J"))
            {
                type = TYPE.DOUBLE_J;
                MonoBehaviour.print("豹子J");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_JJ);
            }
            else if (id1.Equals("Q"))
            {
                type = TYPE.DOUBLE_Q;
                MonoBehaviour.print("豹子Q");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_QQ);
            }
            else if (id1.Equals("K"))
            {
                type = TYPE.DOUBLE_K;
                MonoBehaviour.print("豹子K");
                GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_KK);
            }
            GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_LEOPARD);
            return;
        }
		else
		{
			// The sum is not taken modulo 10. Ranks 10, J, Q and K score 0, so sums run from 0 to
			// 18 and only an exact 9, 8 or 7 matches. For example, 7 and J give 7 + 0 = 7, which
			// is POINT_7; 4 and 5 give 9, which is POINT_9; 5 and 6 give 11, which matches none
			// and falls through to NONE.
			int num = getPoint (id1)+getPoint (id2);
			if(num == 9)
			{
				type = TYPE.POINT_9;
				MonoBehaviour.print("9点");
				GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_9);
				return;
			}else if(num == 8)
			{
				type = TYPE.POINT_8;
				MonoBehaviour.print("8点");
				GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_8);
				return;
			}else if(num == 7)
			{
				type = TYPE.POINT_7;
				MonoBehaviour.print("7点");
				GardeVio.Social.FeedRequest.seedFeed (FeedNO.FEED_WIN_7);
				return;
			}
		}
		// Reached by any non-pair hand whose sum is not 7, 8 or 9. No feed is posted in this case.
		type = TYPE.NONE;
		MonoBehaviour.print("没特殊的~");
    }

    /// <summary>
    /// Returns the point value of a rank string. "1" to "9" score their own number, while "10",
    /// "J", "Q" and "K" score 0. Any other string also scores 0, because num starts at 0. Matching
    /// is exact and case-sensitive.
    /// </summary>
    public static int getPoint(string str)
    {
        int num = 0;
        if (str.Equals("1"))
        {
            num = 1;
        }
        else if (str.Equals("2"))
        {
            num = 2;
        }
        else if (str.Equals("3"))
        {
            num = 3;
        }
        else if (str.Equals("4"))
        {
            num = 4;
        }
        else if (str.Equals("5"))
        {
            num = 5;
        }
        else if (str.Equals("6"))
        {
            num = 6;
        }
        else if (str.Equals("7"))
        {
            num = 7;
        }
        else if (str.Equals("8"))
        {
            num = 8;
        }
        else if (str.Equals("9"))
        {
            num = 9;
        }
        else if (str.Equals("10"))
        {
            num = 0;
        }
        else if (str.Equals("J"))
        {
            num = 0;
        }
        else if (str.Equals("Q"))
        {
            num = 0;
        }
        else if (str.Equals("K"))
        {
            num = 0;
        }

        return num;
    }
}
