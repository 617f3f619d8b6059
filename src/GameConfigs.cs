/*
 * Holds a betting table's screen layout as static fields: four areas named for compass points plus
 * a banker area, the banker seat and thirteen player seats, their emote spots, labels, card slots
 * and buttons. The initializers give one layout. readSettings overwrites most fields with a second
 * layout when only the iPhone flag is set. Vector3 and Vector2 are structs, so a value copied
 * before readSettings runs keeps the old numbers. getSeatPos and getSeatEmoPos map a seat index to
 * its current position.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so the values are shared program-wide and no instance in a scene is
/// needed to read them.
/// </summary>
public class GameConfigs : MonoBehaviour
{

    /// <summary>
    /// Defaults to 1. Only on iPhone does readSettings replace it with the stored "hasEffect"
    /// preference, whose default is also 1.
    /// </summary>
    public static int HasEffect = 1;

    /// <summary>
    /// Area ids run from 1 to 5 because each one is an offset from EAST: SORTH is 2, WEST 3, NORTH
    /// 4 and BANKER 5. Changing EAST shifts all five.
    /// </summary>
    public static int EAST = 1;
    public static int SORTH = EAST + 1;
    public static int WEST = EAST + 2;
    public static int NORTH = EAST + 3;
    public static int BANKER = EAST + 4;


    /// <summary>
    /// The area centres run east, south, west, north from left to right (x −313, −175, 80, 213).
    /// </summary>
    public static Vector3 eastAreaMidPoint = new Vector3(-313, 0, -6);
    public static Vector3 westAreaMidPoint = new Vector3(80, 0, -6);
    public static Vector3 northAreaMidPoint = new Vector3(213, 0, -6);
    public static Vector3 southAreaMidPoint = new Vector3(-175, 0, -6);

    /// <summary>
    /// readSettings assigns these same 110 and 50, so width and height are the same in both
    /// layouts.
    /// </summary>
    public static int areaWidth = 110;
    public static int areaHeight = 50;

    // 四方扑克点坐标
    public static Vector3 eastAreaPoker1Pos = new Vector3(-292.5f, -65.5f, 0);
    /// <summary>
    /// Each area has two card slots and a middle slot. For east and south the middle x lies exactly
    /// halfway, e.g. (−292.5 + −230.5) / 2 = −261.5. The other three lie within one unit of
    /// halfway. All slots share y −65.5 except the banker's, at −17.5.
    /// </summary>
    public static Vector3 eastAreaPoker2Pos = new Vector3(-230.5f, -65.5f, 0);
    public static Vector3 eastAreaPokerMiddlePos = new Vector3(-261.5f, -65.5f, 0);

    public static Vector3 sorthAreaPoker1Pos = new Vector3(-156.5f, -65.5f, 0);
    public static Vector3 sorthAreaPoker2Pos = new Vector3(-94.5f, -65.5f, 0);
    public static Vector3 sorthAreaPokerMiddlePos = new Vector3(-125.5f, -65.5f, 0);

    public static Vector3 westAreaPoker1Pos = new Vector3(98.5f, -65.5f, 0);
    public static Vector3 westAreaPoker2Pos = new Vector3(161.5f, -65.5f, 0);
    public static Vector3 westAreaPokerMiddlePos = new Vector3(130.5f, -65.5f, 0);

    public static Vector3 northAreaPoker1Pos = new Vector3(234.5f, -65.5f, 0);
    public static Vector3 northAreaPoker2Pos = new Vector3(297.5f, -65.5f, 0);
    public static Vector3 northAreaPokerMiddlePos = new Vector3(265.5f, -65.5f, 0);

    public static Vector3 bankerAreaPoker1Pos = new Vector3(-26.5f, -17.5f, 0);
    public static Vector3 bankerAreaPoker2Pos = new Vector3(33.5f, -17.5f, 0);
    public static Vector3 bankerAreaPokerMiddlePos = new Vector3(2.5f, -17.5f, 0);


    // 四方区域总筹码坐标
    public static Vector3 eastAreaTotalChipsLabelPos = new Vector3(-265, 63, -7);
    /// <summary>
    /// Each area's total label (y 63) and own-chips label (y −18) share that area's x (−265, −125,
    /// 130, 265).
    /// </summary>
    public static Vector3 eastAreaMyChipsLabelPos = new Vector3(-265, -18, -7);
    public static Vector3 sorthAreaTotalChipsLabelPos = new Vector3(-125, 63, -7);
    public static Vector3 sorthAreaMyChipsLabelPos = new Vector3(-125, -18, -7);
    public static Vector3 westAreaTotalChipsLabelPos = new Vector3(130, 63, -7);
    public static Vector3 westAreaMyChipsLabelPos = new Vector3(130, -18, -7);
    public static Vector3 northAreaTotalChipsLabelPos = new Vector3(265, 63, -7);
    public static Vector3 northAreaMyChipsLabelPos = new Vector3(265, -18, -7);

    // 玩家及庄家头像坐标
    public static Vector3 bankerPos = new Vector3(0, 248, -3);

    /// <summary>
    /// Seats 1–3 run along the top right of the banker at x 0, and seats 11–13 along the top left.
    /// Seats 4–6 descend the right edge and 8–10 climb the left edge. Seat 7 stands alone at the
    /// bottom.
    /// </summary>
    public static Vector3 seat1Pos = new Vector3(143, 248, -3);
    public static Vector3 seat2Pos = new Vector3(253, 248, -3);
    public static Vector3 seat3Pos = new Vector3(378, 220, -3);

    public static Vector3 seat4Pos = new Vector3(451, 91, -3);
    public static Vector3 seat5Pos = new Vector3(445, -46, -3);
    public static Vector3 seat6Pos = new Vector3(378, -173, -3);

    public static Vector3 seat7Pos = new Vector3(-253, -196, -3);

    public static Vector3 seat8Pos = new Vector3(-377, -171, -3);
    public static Vector3 seat9Pos = new Vector3(-456, -48, -3);
    public static Vector3 seat10Pos = new Vector3(-454, 92, -3);

    public static Vector3 seat11Pos = new Vector3(-373, 223, -3);
    public static Vector3 seat12Pos = new Vector3(-253, 247, -3);
    public static Vector3 seat13Pos = new Vector3(-142, 245, -3);

    /// <summary>
    /// This has the same y as seat 7 (−196), but sits at x 0. readSettings reassigns the same
    /// value.
    /// </summary>
    public static Vector3 seatMidPos = new Vector3(0, -196, -10);

    // 等待上座玩家坐标
    public static Vector3 noSeatPos = new Vector3(-314, -328, 0);

    // 输赢状态坐标及间隔
    public static Vector3 eastWinLoseIconPos = new Vector3(-272, 154, 0);
    /// <summary>
    /// The four icons share x −272 and step down about 20 units in y, in east, south, west, north
    /// order.
    /// </summary>
    public static Vector3 sorthWinLoseIconPos = new Vector3(-272, 134, 0);
    public static Vector3 westWinLoseIconPos = new Vector3(-272, 115, 0);
    public static Vector3 northWinLoseIconPos = new Vector3(-272, 95, 0);
    public static float winLoseInterval = 25;

    // 庄家分数，连赢局数坐标
    public static Vector3 bankerScoreLabelPos = new Vector3(0, 140, -5);
    /// <summary>
    /// The win-count label sits 26 units right of and 24 units below the banker score label.
    /// </summary>
    public static Vector3 bankerWinCountLabelPos = new Vector3(26, 116, -2);

    // 玩家筹码坐标
    public static Vector3 eastAccountLabelPos = new Vector3(-86, -218, 0);
    /// <summary>
    /// The account labels form a two-by-two grid: east and south in the row at y −218, west and
    /// north at y −246, x −86 or 31. The total label sits to the right, at x 120.
    /// </summary>
    public static Vector3 sorthAccountLabelPos = new Vector3(31, -218, 0);
    public static Vector3 westAccountLabelPos = new Vector3(-86, -246, 0);
    public static Vector3 northAccountLabelPos = new Vector3(31, -246, 0);
    public static Vector3 totalAccountLabelPos = new Vector3(120, -242, 0);

    // 开牌大小坐标
    public static Vector3 eastPointPos = new Vector3(-267, 27, -6);
    /// <summary>
    /// The point labels share y 27 and lie within five units of their area's x.
    /// </summary>
    public static Vector3 sorthPointPos = new Vector3(-127, 27, -6);
    public static Vector3 westPointPos = new Vector3(125, 27, -6);
    public static Vector3 northPointPos = new Vector3(263, 27, -6);
    public static Vector3 bankerPointPos = new Vector3(0, 45, -6);

    /// <summary>
    /// readSettings reassigns this value, the emote spots and the sit-down buttons with their
    /// default numbers unchanged.
    /// </summary>
    public static Vector3 desktopAccountCoverPos = new Vector3(0, 0.5f, -5);

    // 表情坐标
    public static Vector3 bankerEmoPos = new Vector3(5, 171, -32);

    /// <summary>
    /// Each emote spot lies nearer the origin than the seat with the same number. For example, seat
    /// 4 at (451, 91) has its emote at (386, 71).
    /// </summary>
    public static Vector3 seatEmo1Pos = new Vector3(129, 177, -32);
    public static Vector3 seatEmo2Pos = new Vector3(249, 183, -32);
    public static Vector3 seatEmo3Pos = new Vector3(345, 164, -32);

    public static Vector3 seatEmo4Pos = new Vector3(386, 71, -32);
    public static Vector3 seatEmo5Pos = new Vector3(390, -35, -32);
    public static Vector3 seatEmo6Pos = new Vector3(340, -112, -32);

    public static Vector3 seatEmo7Pos = new Vector3(-254, -133, -32);

    public static Vector3 seatEmo8Pos = new Vector3(-352, -120, -32);
    public static Vector3 seatEmo9Pos = new Vector3(-402, -31, -32);
    public static Vector3 seatEmo10Pos = new Vector3(-409, 76, -32);

    public static Vector3 seatEmo11Pos = new Vector3(-355, 177, -32);
    public static Vector3 seatEmo12Pos = new Vector3(-257, 187, -32);
    public static Vector3 seatEmo13Pos = new Vector3(-140, 188, -32);

    public static Vector3 gameSitDownExpendButtonLeftPos = new Vector3(-54.61f, 43.39f, -5f);
    public static Vector3 gameSitDownIn0ButtonLeftPos = new Vector3(-11.9f, 59.49f, -31f);
    public static Vector3 gameSitDownIn1ButtonLeftPos = new Vector3(-55.21f, 43.53f, -31f);
    public static Vector3 gameSitDownIn2ButtonLeftPos = new Vector3(-65.61f, 10.03f, -31f);
    public static Vector3 gameSitDownIn3ButtonLeftPos = new Vector3(-65.2f, -24.61f, -31f);
    public static Vector3 gameSitDownIn4ButtonLeftPos = new Vector3(-54.75f, -56.54f, -31f);
    public static Vector3 gameSitDownIn5ButtonLeftPos = new Vector3(-19.98f, -65.99f, -31f);

    public static Vector2 chipButtonStartPos = new Vector2(-130f, -166f);
    public static float chipButtonStep = 53;

    /// <summary>
    /// Assigns only constants, so a second call gives the same result. Nothing here restores the
    /// defaults once they have been overwritten.
    /// </summary>
    public static void readSettings()
    {
        if (Base.IOS_IPHONE)
        {
		    HasEffect = PlayerPrefs.GetInt("hasEffect", 1);
        }

        // This branch also requires IOS_IPAD and PC to be false. A build with both the iPhone and
        // iPad flags set reads the preference but keeps the default layout.
        if (!Base.IOS_IPAD && !Base.PC && Base.IOS_IPHONE)
        {
            eastAreaMidPoint = new Vector3(-345, -16, -6);
            southAreaMidPoint = new Vector3(-199, -16, -6);
            westAreaMidPoint = new Vector3(90, -16, -6);
            northAreaMidPoint = new Vector3(236, -16, -6);

            areaWidth = 110;
            areaHeight = 50;

            // 四方扑克点坐标
            eastAreaPoker1Pos = new Vector3(-324, -108, 0);
            eastAreaPoker2Pos = new Vector3(-258, -108, 0);
            // This layout moves the card slots down to y −108 (banker −60) and spaces each pair 66
            // to 68 units apart.
            eastAreaPokerMiddlePos = new Vector3(-294, -108, 0);

            sorthAreaPoker1Pos = new Vector3(-178, -108, 0);
            sorthAreaPoker2Pos = new Vector3(-112, -108, 0);
            sorthAreaPokerMiddlePos = new Vector3(-144, -108, 0);

            westAreaPoker1Pos = new Vector3(110, -108, 0);
            westAreaPoker2Pos = new Vector3(178, -108, 0);
            westAreaPokerMiddlePos = new Vector3(140, -108, 0);

            northAreaPoker1Pos = new Vector3(254, -108, 0);
            northAreaPoker2Pos = new Vector3(322, -108, 0);
            northAreaPokerMiddlePos = new Vector3(286, -108, 0);

            bankerAreaPoker1Pos = new Vector3(-36, -60, 0);
            bankerAreaPoker2Pos = new Vector3(32, -60, 0);
            bankerAreaPokerMiddlePos = new Vector3(-2, -60, 0);

            // 四方区域总筹码坐标
            eastAreaTotalChipsLabelPos = new Vector3(-290, 56, -7);
            eastAreaMyChipsLabelPos = new Vector3(-290, -40, -7);
            sorthAreaTotalChipsLabelPos = new Vector3(-140, 56, -7);
            sorthAreaMyChipsLabelPos = new Vector3(-140, -40, -7);
            westAreaTotalChipsLabelPos = new Vector3(140, 56, -7);
            westAreaMyChipsLabelPos = new Vector3(140, -40, -7);
            northAreaTotalChipsLabelPos = new Vector3(290, 56, -7);
            northAreaMyChipsLabelPos = new Vector3(290, -40, -7);

            // 玩家及庄家头像坐标
            bankerPos = new Vector3(0, 254, -11);

            // Here seats 1–3 and 11–13 share the row at y 234, mirrored in x (±128, ±235, ±341).
            // Seats 4–6 mirror 10–8 in x as well.
            seat1Pos = new Vector3(128, 234, -11);
            seat2Pos = new Vector3(235, 234, -11);
            seat3Pos = new Vector3(341, 234, -11);

            seat4Pos = new Vector3(424, 100, -11);
            seat5Pos = new Vector3(424, -31, -11);
            seat6Pos = new Vector3(400, -168, -11);

            seat7Pos = new Vector3(-272, -240, -11);

            seat8Pos = new Vector3(-400, -168, -11);
            seat9Pos = new Vector3(-424, -31, -11);
            seat10Pos = new Vector3(-424, 100, -11);

            seat11Pos = new Vector3(-341, 234, -11);
            seat12Pos = new Vector3(-235, 234, -11);
            seat13Pos = new Vector3(-128, 234, -11);

            seatMidPos = new Vector3(0, -196, -10);

            // 等待上座玩家坐标
            noSeatPos = new Vector3(272, -292, 0);

            // 输赢状态坐标及间隔
            eastWinLoseIconPos = new Vector3(-297, 146, 0);
            sorthWinLoseIconPos = new Vector3(-297, 125, 0);
            westWinLoseIconPos = new Vector3(-297, 105, 0);
            northWinLoseIconPos = new Vector3(-297, 85, 0);
            winLoseInterval = 26;

            // 庄家分数，连赢局数坐标
            bankerScoreLabelPos = new Vector3(-4, 138, -0.5f);
            bankerWinCountLabelPos = new Vector3(32, 117, -0.5f);

            // 玩家筹码坐标
            eastAccountLabelPos = new Vector3(-154, -6, -3);
            sorthAccountLabelPos = new Vector3(45, -6, -3);
            westAccountLabelPos = new Vector3(-154, -106, -3);
            northAccountLabelPos = new Vector3(45, -106, -3);
            // The labels become two columns at x −154 and 45, with rows at y −6 and −106. The
            // total label sits halfway between the rows, at y −56.
            totalAccountLabelPos = new Vector3(205, -56, -3);

            // 开牌大小坐标
            eastPointPos = new Vector3(-292, 10, -6);
            sorthPointPos = new Vector3(-142, 10, -6);
            westPointPos = new Vector3(144, 10, -6);
            northPointPos = new Vector3(290, 10, -6);
            bankerPointPos = new Vector3(-2, 26, -6);

            desktopAccountCoverPos = new Vector3(0, 0.5f, -5);

            // 表情坐标
            bankerEmoPos = new Vector3(5, 171, -32);

            seatEmo1Pos = new Vector3(129, 177, -32);
            seatEmo2Pos = new Vector3(249, 183, -32);
            seatEmo3Pos = new Vector3(345, 164, -32);

            seatEmo4Pos = new Vector3(386, 71, -32);
            seatEmo5Pos = new Vector3(390, -35, -32);
            seatEmo6Pos = new Vector3(340, -112, -32);

            seatEmo7Pos = new Vector3(-254, -133, -32);

            seatEmo8Pos = new Vector3(-352, -120, -32);
            seatEmo9Pos = new Vector3(-402, -31, -32);
            seatEmo10Pos = new Vector3(-409, 76, -32);

            seatEmo11Pos = new Vector3(-355, 177, -32);
            seatEmo12Pos = new Vector3(-257, 187, -32);
            seatEmo13Pos = new Vector3(-140, 188, -32);

            gameSitDownExpendButtonLeftPos = new Vector3(-54.61f, 43.39f, -5f);
            gameSitDownIn0ButtonLeftPos = new Vector3(-11.9f, 59.49f, -31f);
            gameSitDownIn1ButtonLeftPos = new Vector3(-55.21f, 43.53f, -31f);
            gameSitDownIn2ButtonLeftPos = new Vector3(-65.61f, 10.03f, -31f);
            gameSitDownIn3ButtonLeftPos = new Vector3(-65.2f, -24.61f, -31f);
            gameSitDownIn4ButtonLeftPos = new Vector3(-54.75f, -56.54f, -31f);
            gameSitDownIn5ButtonLeftPos = new Vector3(-19.98f, -65.99f, -31f);

            chipButtonStartPos = new Vector2(-180f, -190f);
            chipButtonStep = 100;
        }
    }

    /// <summary>
    /// Index 0 is the banker and 1–13 the seats of the same number. Any other index, including a
    /// negative one, returns (0, 0, 0). The result reflects readSettings only if it has already
    /// run.
    /// </summary>
    public static Vector3 getSeatPos(int index)
    {
        if (index == 0)
        {
            return bankerPos;
        }

        if (index == 1)
        {
            return seat1Pos;
        }
        if (index == 2)
        {
            return seat2Pos;
        }
        if (index == 3)
        {
            return seat3Pos;
        }
        if (index == 4)
        {
            return seat4Pos;
        }
        if (index == 5)
        {
            return seat5Pos;
        }
        if (index == 6)
        {
            return seat6Pos;
        }
        if (index == 7)
        {
            return seat7Pos;
        }
        if (index == 8)
        {
            return seat8Pos;
        }
        if (index == 9)
        {
            return seat9Pos;
        }
        if (index == 10)
        {
            return seat10Pos;
        }
        if (index == 11)
        {
            return seat11Pos;
        }
        if (index == 12)
        {
            return seat12Pos;
        }
        if (index == 13)
        {
            return seat13Pos;
        }
        return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Uses the same mapping as getSeatPos. An unknown index gives (2000, 2000, 0), far beyond
    /// every coordinate here (the largest magnitude is about 456).
    /// </summary>
    public static Vector3 getSeatEmoPos(int index)
    {
        if (index == 0)
        {
            return bankerEmoPos;
        }

        if (index == 1)
        {
            return seatEmo1Pos;
        }
        if (index == 2)
        {
            return seatEmo2Pos;
        }
        if (index == 3)
        {
            return seatEmo3Pos;
        }
        if (index == 4)
        {
            return seatEmo4Pos;
        }
        if (index == 5)
        {
            return seatEmo5Pos;
        }
        if (index == 6)
        {
            return seatEmo6Pos;
        }
        if (index == 7)
        {
            return seatEmo7Pos;
        }
        if (index == 8)
        {
            return seatEmo8Pos;
        }
        if (index == 9)
        {
            return seatEmo9Pos;
        }
        if (index == 10)
        {
            return seatEmo10Pos;
        }
        if (index == 11)
        {
            return seatEmo11Pos;
        }
        if (index == 12)
        {
            return seatEmo12Pos;
        }
        if (index == 13)
        {
            return seatEmo13Pos;
        }
        return new Vector3(2000, 2000, 0);
    }
}
