/*
 * Holds the Baccarat table layout as mutable static fields: bet-area indices and rectangles,
 * road-sign grids, the chip button row, seat and emote positions, chip-total labels, card slots
 * and point labels. Each field starts with a default value. readSettings rewrites the layout
 * fields with a second set of values when Base.IOS_IPHONE is set, and leaves them as they are for
 * iPad, PC or any other case. getSeatPos and getSeatEmoPos map a seat index to one of these fields
 * and read it at call time, so they return whatever readSettings last wrote.
 */
using UnityEngine;

public class BaccaratGameConfigs {

    /// <summary>
    /// readSettings never changes this value, so it is the same on every device.
    /// </summary>
    public static int BrightLampWinNum = 3; //明灯奖励的开局

    //筹码的类型
    public static int CHIP_BET_PLAYER = 0;
    /// <summary>
    /// Bet types are consecutive offsets from CHIP_BET_PLAYER: 0 player, 1 player pair, 2 banker
    /// pair, 3 banker, 4 tie. Static initializers run in textual order, so CHIP_BET_PLAYER is
    /// already 0 when these lines run. Reassigning CHIP_BET_PLAYER later would not move these
    /// values.
    /// </summary>
    public static int CHIP_BET_PLAYER_P = CHIP_BET_PLAYER + 1;
    public static int CHIP_BET_BANKER_P = CHIP_BET_PLAYER + 2;
    public static int CHIP_BET_BANKER = CHIP_BET_PLAYER + 3;
    public static int CHIP_BET_TIE = CHIP_BET_PLAYER + 4;

    //各类计分牌点的起始位置
    public static Vector3 chipBetPlayerAreaLBPos = new Vector3(-252, -85, -180);
    /// <summary>
    /// Player and banker areas share one width and height (116 by 64), the two pair areas share
    /// another (96 by 40), and the tie area has its own (216 by 38).
    /// </summary>
    public static Vector3 chipBetBankerAreaLBPos = new Vector3(134, -85, -180);
    public static int chipBetPlayerBankerAreaWidth = 116;
    public static int chipBetPlayerBankerAreaHeight = 64;
    public static Vector3 chipBetPlayerPairAreaLBPos = new Vector3(-110, -85, -180);
    public static Vector3 chipBetBankerPairAreaMLBPos = new Vector3(10, -85, -180);
    public static int chipBetPlayerPairBankerPairAreaWidth = 96;
    public static int chipBetPlayerPairBankerPairAreaHeight = 40;
    public static Vector3 chipBetTieAreaLBPos = new Vector3(-110, 13, -180);
    public static int chipBetTieAreaWidth = 216;
    public static int chipBetTieAreaHeight = 38;

    //个人大眼仔路的标记起始位置
    public static Vector3 BeadPlateRoadSignStartPos = new Vector3(-99, -225, 0);
    /// <summary>
    /// Default spacing between road signs is 25 on both axes; readSettings reduces it to 20 on
    /// iPhone.
    /// </summary>
    public static int BeadPlateRoadSignRowStep = 25;
    public static int BeadPlateRoadSignColumnStep = 25;

    //全部大路的标记起始位置
    public static Vector3 BigRoadSignStartPos = BeadPlateRoadSignStartPos;
    /// <summary>
    /// Vector3 and int are value types, so these copy the bead plate values at static
    /// initialization and do not follow later changes to them. That is why readSettings assigns
    /// them again after changing the bead plate fields.
    /// </summary>
    public static int BigRoadSignRowStep = BeadPlateRoadSignRowStep;
    public static int BigRoadSignColumnStep = BeadPlateRoadSignColumnStep;

    //筹码按钮的起始位置
    public static Vector3 chipButtonStartPos = new Vector3(-131, -153, -100);
    /// <summary>
    /// Chip buttons start at chipButtonStartPos and are spaced 53 apart by default; readSettings
    /// uses 71 on iPhone.
    /// </summary>
    public static int chipButtonStep = 53;

    //庄家的座位
    public static Vector3 bankerSeatPos = new Vector3(-4, 261, -50);

    //一到十四号对应的位置
    public static Vector3 seatPos1 = new Vector3(130, 255, -50);
    /// <summary>
    /// By default seats 1–6 lie on the positive-x side from top to bottom, seats 7–11 run from
    /// bottom left up the negative-x side, and seats 12–14 sit along the top left back toward the
    /// banker seat at x -4.
    /// </summary>
    public static Vector3 seatPos2 = new Vector3(244, 255, -50);
    public static Vector3 seatPos3 = new Vector3(368, 238, -50);
    public static Vector3 seatPos4 = new Vector3(440, 140, -50);
    public static Vector3 seatPos5 = new Vector3(442, 18, -50);
    public static Vector3 seatPos6 = new Vector3(416, -114, -50);
    public static Vector3 seatPos7 = new Vector3(-216, -206, -50);
    public static Vector3 seatPos8 = new Vector3(-328, -198, -50);
    public static Vector3 seatPos9 = new Vector3(-420, -114, -50);
    public static Vector3 seatPos10 = new Vector3(-454, 18, -50);
    public static Vector3 seatPos11 = new Vector3(-444, 140, -50);
    public static Vector3 seatPos12 = new Vector3(-368, 232, -50);
    public static Vector3 seatPos13 = new Vector3(-248, 253, -50);
    public static Vector3 seatPos14 = new Vector3(-128, 257, -50);

    //不在座位上的玩家特定位置（一般是在左下角展示）
    public static Vector3 noSeatPos = new Vector3(-360, -330, -50);
    //自己发送表情的位置
    public static Vector3 selfSeatPos = new Vector3(0, -162, -50);

    //表情的座位位置
    public static Vector3 bankerEmoPos = new Vector3(0, 202, -180);
    /// <summary>
    /// Emote positions pair with seats index for index (seatEmo3Pos belongs with seatPos3) and use
    /// z -180 where the seats use -50.
    /// </summary>
    public static Vector3 seatEmo1Pos = new Vector3(130, 218, -180);
    public static Vector3 seatEmo2Pos = new Vector3(244, 218, -180);
    public static Vector3 seatEmo3Pos = new Vector3(342, 194, -180);
    public static Vector3 seatEmo4Pos = new Vector3(388, 120, -180);
    public static Vector3 seatEmo5Pos = new Vector3(402, 16, -180);
    public static Vector3 seatEmo6Pos = new Vector3(378, -88, -180);
    public static Vector3 seatEmo7Pos = new Vector3(-220, -150, -180);
    public static Vector3 seatEmo8Pos = new Vector3(-314, -142, -180);
    public static Vector3 seatEmo9Pos = new Vector3(-366, -74, -180);
    public static Vector3 seatEmo10Pos = new Vector3(-398, 26, -180);
    public static Vector3 seatEmo11Pos = new Vector3(-394, 120, -180);
    public static Vector3 seatEmo12Pos = new Vector3(-350, 194, -180);
    public static Vector3 seatEmo13Pos = new Vector3(-250, 202, -180);
    public static Vector3 seatEmo14Pos = new Vector3(-130, 202, -180);


    //所有玩家下的的筹码之和标签的位置
    public static Vector3 allChipLabelPlayerPos = new Vector3(-198, -6, -8);
    //自己下的的筹码之和标签的位置
    public static Vector3 selfChipLabelPlayerPos = new Vector3(-198, -100, -8);

    //所有玩家下的的筹码之和标签的位置
    public static Vector3 allChipLabelPlayerPairPos = new Vector3(-60, -30, -8);
    //自己下的的筹码之和标签的位置
    public static Vector3 selfChipLabelPlayerPairPos = new Vector3(-60, -100, -8);

    //所有玩家下的的筹码之和标签的位置
    public static Vector3 allChipLabelBankerPos = new Vector3(192, -6, -2);
    //自己下的的筹码之和标签的位置
    public static Vector3 selfChipLabelBankerPos = new Vector3(192, -100, -8);

    //所有玩家下的的筹码之和标签的位置
    public static Vector3 allChipLabelBankerPairPos = new Vector3(56, -30, -8);
    //自己下的的筹码之和标签的位置
    public static Vector3 selfChipLabelBankerPairPos = new Vector3(56, -100, -8);

    //所有玩家下的的筹码之和标签的位置
    public static Vector3 allChipLabelTiePos = new Vector3(0, 66, -2);
    //自己下的的筹码之和标签的位置
    public static Vector3 selfChipLabelTiePos = new Vector3(0, -2, -2);

    //玩家牌的三个位置
    public static Vector3 playerPoker1Pos = new Vector3(-230, 83, 0);
    /// <summary>
    /// Player card slots are 34 apart on x (-230, -196, -162); banker slots are 36 then 34 apart
    /// (154, 190, 224).
    /// </summary>
    public static Vector3 playerPoker2Pos = new Vector3(-196, 83, 0);
    public static Vector3 playerPoker3Pos = new Vector3(-162, 83, 0);
    //庄家牌的三个位置
    public static Vector3 bankerPoker1Pos = new Vector3(154, 83, 0);
    public static Vector3 bankerPoker2Pos = new Vector3(190, 83, 0);
    public static Vector3 bankerPoker3Pos = new Vector3(224, 83, 0);

    //玩家的总点数
    public static Vector3 playerPointPos = new Vector3(-200, 40, -1);
    //庄家的总点数
    public static Vector3 bankerPointPos = new Vector3(190, 40, -1);

    //扑克牌飞出的起始位置
    public static Vector3 pokerStartPos = new Vector3(290, 90, 0);

    //根据设备类型调整配置信息
    public static void readSettings()
    {
        // Must run before these fields are read, because it overwrites them in place. The result
        // depends only on the device flags: the iPad or PC check comes first, and when no flag is
        // set nothing changes either. Every value is a constant, so calling it again gives the
        // same layout.
        if (Base.IOS_IPAD || Base.PC)
        {
            //nothing to do
        }
        else if (Base.IOS_IPHONE)
        {
            // On iPhone the bet areas keep their x, y and sizes, except that the banker area moves
            // from x 134 to 140 and the tie area from y 13 to 23. Every z moves to -3.
            chipBetPlayerAreaLBPos = new Vector3(-252, -85, -3);
            chipBetBankerAreaLBPos = new Vector3(140, -85, -3);
            chipBetPlayerBankerAreaWidth = 116;
            chipBetPlayerBankerAreaHeight = 64;
            chipBetPlayerPairAreaLBPos = new Vector3(-110, -85, -3);
            chipBetBankerPairAreaMLBPos = new Vector3(10, -85, -3);
            chipBetPlayerPairBankerPairAreaWidth = 96;
            chipBetPlayerPairBankerPairAreaHeight = 40;
            chipBetTieAreaLBPos = new Vector3(-110, 23, -3);
            chipBetTieAreaWidth = 216;
            chipBetTieAreaHeight = 38;

            // On iPhone the road grid starts at (-418, -194.5), and its spacing shrinks to 20.
            BeadPlateRoadSignStartPos = new Vector3(-418f, -194.5f, 0);
            BeadPlateRoadSignRowStep = 20;
            BeadPlateRoadSignColumnStep = 20;

            // These must be reassigned after the bead plate lines above; otherwise the big road
            // would keep the default start and the 25 spacing copied at initialization.
            BigRoadSignStartPos = BeadPlateRoadSignStartPos;
            BigRoadSignRowStep = BeadPlateRoadSignRowStep;
            BigRoadSignColumnStep = BeadPlateRoadSignColumnStep;

            chipButtonStartPos = new Vector3(-145, -209, 0);
            chipButtonStep = 71;

            bankerSeatPos = new Vector3(0, 258, -2);
        
            // On iPhone seats 1–3 and 12–14 sit in one row at y 250, 100 apart. Seats 7–8 move to
            // the positive-x side (333, 234) instead of the negative side used by default.
            seatPos1 = new Vector3(102, 250, -2);
            seatPos2 = new Vector3(202, 250, -2);
            seatPos3 = new Vector3(302, 250, -2);
            seatPos4 = new Vector3(400, 170, -2);
            seatPos5 = new Vector3(432, 44, -2);
            seatPos6 = new Vector3(432, -87, -2);
            seatPos7 = new Vector3(333, -175, -2);
            seatPos8 = new Vector3(234, -175, -2);
            seatPos9 = new Vector3(-432, -87, -2);
            seatPos10 = new Vector3(-432, 44, -2);
            seatPos11 = new Vector3(-400, 170, -2);
            seatPos12 = new Vector3(-302, 250, -2);
            seatPos13 = new Vector3(-202, 250, -2);
            seatPos14 = new Vector3(-102, 250, -2);


            // The no-seat spot moves from the bottom left (-360, -330) to the bottom right (360,
            // -278) on iPhone.
            noSeatPos = new Vector3(360, -278, -2);

            selfSeatPos = new Vector3(278, -274, -2);

            bankerEmoPos = new Vector3(0, 170, -3);
            // On iPhone, emote positions for seats 1–8 and the banker use z -3, while seats 9–14
            // below use z -32.
            seatEmo1Pos = new Vector3(81, 170, -3);
            seatEmo2Pos = new Vector3(181, 170, -3);
            seatEmo3Pos = new Vector3(275, 170, -3);
            seatEmo4Pos = new Vector3(354, 120, -3);
            seatEmo5Pos = new Vector3(379, 26, -3);
            seatEmo6Pos = new Vector3(350, -60, -3);
            seatEmo7Pos = new Vector3(295, -90, -3);
            seatEmo8Pos = new Vector3(208, -90, -3);
            seatEmo9Pos = new Vector3(-368, -52, -32);
            seatEmo10Pos = new Vector3(-356, 22, -32);
            seatEmo11Pos = new Vector3(-354, 130, -32);
            seatEmo12Pos = new Vector3(-303, 175, -32);
            seatEmo13Pos = new Vector3(-203, 175, -32);
            seatEmo14Pos = new Vector3(-103, 175, -32);

            // Chip-total labels keep their x on iPhone and mostly shift up about 6 to 11 units in
            // y.
            allChipLabelPlayerPos = new Vector3(-198, 0, -8);
            selfChipLabelPlayerPos = new Vector3(-198, -92, -8);

            allChipLabelPlayerPairPos = new Vector3(-60, -24, -8);
            selfChipLabelPlayerPairPos = new Vector3(-60, -92, -8);

            allChipLabelBankerPos = new Vector3(192, 0, -2);
            selfChipLabelBankerPos = new Vector3(192, -92, -8);

            allChipLabelBankerPairPos = new Vector3(56, -24, -8);
            selfChipLabelBankerPairPos = new Vector3(56, -92, -8);

            allChipLabelTiePos = new Vector3(0, 74, -8);
            selfChipLabelTiePos = new Vector3(0, 9, -8);

            // On iPhone the card slots move up 10 units to y 93 and shift a few units on x,
            // keeping the 34/36 spacing.
            playerPoker1Pos = new Vector3(-235, 93, -2);
            playerPoker2Pos = new Vector3(-201, 93, -2);
            playerPoker3Pos = new Vector3(-167, 93, -2);
            bankerPoker1Pos = new Vector3(162, 93, -2);
            bankerPoker2Pos = new Vector3(198, 93, -2);
            bankerPoker3Pos = new Vector3(232, 93, -2);

            playerPointPos = new Vector3(-200, 50, -3);
            bankerPointPos = new Vector3(194, 50, -3);

            // This iPhone value is the same as the default.
            pokerStartPos = new Vector3(290, 90, 0);
        }
    }

    //获取指定桌面位置的位置指示
    public static Vector3 getSeatPos(int index)
    {
        // 0 is the banker seat, 1–14 are the table seats, -1 is the no-seat spot and -2 is the
        // player's own spot. Any other index also returns noSeatPos; for example, getSeatPos(15)
        // on iPhone gives (360, -278, -2).
        switch(index)
        {
            case 0: return bankerSeatPos;
            case 1: return seatPos1;
            case 2: return seatPos2;
            case 3: return seatPos3;
            case 4: return seatPos4;
            case 5: return seatPos5;
            case 6: return seatPos6;
            case 7: return seatPos7;
            case 8: return seatPos8;
            case 9: return seatPos9;
            case 10:return seatPos10;
            case 11:return seatPos11;
            case 12:return seatPos12;
            case 13:return seatPos13;
            case 14: return seatPos14;
            case -1: return noSeatPos;
            case -2: return selfSeatPos;
            default: return noSeatPos;
        }
    }

    //获取指定桌面的表情给位置指示
    public static Vector3 getSeatEmoPos(int index)
    {
        // Covers only 0 (banker) through 14. Unlike getSeatPos, -1, -2 and every other index fall
        // to the last branch.
        if(index == 0)
        {
            return BaccaratGameConfigs.bankerEmoPos;
        }
        else if(index == 1)
        {
            return BaccaratGameConfigs.seatEmo1Pos;
        }
        else if(index == 2)
        {
            return BaccaratGameConfigs.seatEmo2Pos;
        }
        else if(index == 3)
        {
            return BaccaratGameConfigs.seatEmo3Pos;
        }
        else if(index == 4)
        {
            return BaccaratGameConfigs.seatEmo4Pos;
        }
        else if(index == 5)
        {
            return BaccaratGameConfigs.seatEmo5Pos;
        }
        else if(index == 6)
        {
            return BaccaratGameConfigs.seatEmo6Pos;
        }
        else if(index == 7)
        {
            return BaccaratGameConfigs.seatEmo7Pos;
        }
        else if(index == 8)
        {
            return BaccaratGameConfigs.seatEmo8Pos;
        }
        else if(index == 9)
        {
            return BaccaratGameConfigs.seatEmo9Pos;
        }
        else if(index == 10)
        {
            return BaccaratGameConfigs.seatEmo10Pos;
        }
        else if(index == 11)
        {
            return BaccaratGameConfigs.seatEmo11Pos;
        }
        else if(index == 12)
        {
            return BaccaratGameConfigs.seatEmo12Pos;
        }
        else if(index == 13)
        {
            return BaccaratGameConfigs.seatEmo13Pos;
        }
        else if(index == 14)
        {
            return BaccaratGameConfigs.seatEmo14Pos;
        }
        else
        {
            // (2000, 2000, 0) lies far outside every configured position, which all stay within
            // about ±460 on x and y.
            return new Vector3(2000, 2000, 0);
        }
    }
}
