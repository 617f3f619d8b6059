/*
 * Routes socket messages for the game scene: Start subscribes handle to the SocketHandler's
 * OnReceive and OnDestroy removes it. handle logs each head and body, matches the integer head
 * exactly and passes the body string to a GameSceneManager method, while most heads only print.
 * handleDone resets the static current-message fields to their starting values.
 */
using UnityEngine;
/**
 * 处理Socket发送来的没有在SocketHandler中处理的数据
 */
public class GameSocketDataHandler : MonoBehaviour {

    /// <summary>
    /// Fetched in Start, and fetched again in handle if still null.
    /// </summary>
    private GameSceneManager gameSceneManager;
    private SocketHandler socketHandler;
    /// <summary>
    /// Static slots shared by every instance; -1, null and false are the starting values that
    /// handleDone restores.
    /// </summary>
    public static int currentMsgHead = -1;
    public static string currentMsgBody;
    public static bool isHaveData;
    private void Start()
    {
        gameSceneManager = gameObject.GetComponent<GameSceneManager>();
        // ByteSocketHanler.onlyone must already exist when Start runs.
        socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
        // Paired with the removal in OnDestroy; without it the destroyed component would stay
        // subscribed to OnReceive.
        socketHandler.OnReceive += handle;
        Debuger.log("#######################addd  socket handler!!!");
    }

    private void OnDestroy()
    {
        socketHandler.OnReceive -= handle;
    }

    private void Update()
    {
    }

	public void handle(int msgHead, string msgBody) {
		if (gameSceneManager == null) {
			gameSceneManager = gameObject.GetComponent<GameSceneManager>();
		}
		Debug.Log("______#:" +msgHead+"___#:"+msgBody);
		// Heads appear both with and without the 0x0800 prefix and a case matches only its exact
		// value, so 0x3201 alone would fall to default.
		switch (msgHead) {
			case 0x08003200:
				print("有新玩家进入");
                break;
			case 0x08003201:			// 新玩家进入房间
				gameSceneManager.handleEnterRoom(msgBody);
                // Room entry is followed by a SendPartList request on the same socket handler.
                socketHandler.SendPartList();
				print("进入房间");
					break;
			case 0x3202:
				print("有新玩家进入");
					break;
			case 0x3203:
				print("有新玩家进入");
					break;
			case 0x3204:
				print("有新玩家进入");
					break;
			case 0x3205:
				print("有新玩家进入");
					break;
			case 0x3206:
				print("有新玩家进入");
					break;
			case 0x08003207:
				print("有新玩家进入");
					break;
			case 0x08003208:
				print("有新玩家进入");
					break;
			case 0x320B:
				print("有新玩家进入");
					break;
			case 0x320C:
				print("有新玩家进入");
					break;
			case 0x0800320D:
				print("有新玩家进入");
					break;
			case 0x0800320E:
				print("有新玩家进入");
					break;
			case 0x320F:
				print("有新玩家进入");
					break;
			case 0x3210:
				print("有新玩家进入");
					break;
			case 0x08003211:
				print("有新玩家进入");
				// Besides room entry, this is the only head in the 0x32xx group that reaches the
				// manager.
				gameSceneManager.handlePartMsg(msgBody);
					break;
			case 0x08003212:
				print("有新玩家进入");
					break;
			case 0x3213:
				print("有新玩家进入");
					break;
			case 0x08003214:
				print("有新玩家进入");
					break;
			// 0x3001 through 0x3018 only print; 0x3007 has no case and falls to default.
			case 0x3001:
				print("有新玩家进入");
					break;
			case 0x3002:
				print("有新玩家进入");
					break;
			case 0x3003:
				print("有新玩家进入");
					break;
			case 0x3004:
				print("有新玩家进入");
					break;
			case 0x3005:
				print("有新玩家进入");
					break;
			case 0x3006:
				print("有新玩家进入");
					break;
			case 0x3008:
				print("有新玩家进入");
					break;
			case 0x3009:
				print("有新玩家进入");
					break;
			case 0x300A:
				print("有新玩家进入");
					break;
			case 0x300B:
				print("有新玩家进入");
					break;
			case 0x300C:
				print("有新玩家进入");
					break;
			case 0x300D:
				print("有新玩家进入");
					break;
			case 0x300E:
				print("有新玩家进入");
					break;
			case 0x300F:
				print("有新玩家进入");
					break;
			case 0x3010:
				print("有新玩家进入");
					break;
			case 0x3011:
				print("有新玩家进入");
					break;
			case 0x3012:
				print("有新玩家进入");
					break;
			case 0x3013:
				print("有新玩家进入");
					break;
			case 0x3014:
				print("有新玩家进入");
					break;
			case 0x3015:
				print("有新玩家进入");
					break;
			case 0x3016:
				print("有新玩家进入");
					break;
			case 0x3017:
				print("有新玩家进入");
					break;
			case 0x3018:
				print("有新玩家进入");
					break;
			case 0x3075:			//申请上庄
				print("申请合作上庄");
                gameSceneManager.handleBePart(msgBody);
					break;
			case 0x3076:			//取消申请上庄
				print("取消申请合作上庄");
                gameSceneManager.handleUnPart(msgBody);
					break;
			case 0x3077:			//更新上庄列表
				print("获取合作上庄列表");
				gameSceneManager.handlePartList(msgBody);
					break;
			case 0x3019:			//更新玩家信息列表
				gameSceneManager.handlePlayerList(msgBody);
				print("玩家信息列表");
					break;
			// Game start goes to checkCurrentStatus rather than a handle method.
			case 0x0800301A:			//游戏开始消息
                gameSceneManager.checkCurrentStatus(msgBody);
				print("游戏开始");
					break;
			case 0x0800301B:			//游戏内消息
				gameSceneManager.handleGameMsg(msgBody);
				print("游戏内消息");
					break;
			// Consumed with no action, as are 0x3053 and 0x3054.
			case 0x3050:			//增加熟练度
					break;
			case 0x3051:            //申请上庄
                gameSceneManager.handleBankerInfo(msgBody);
				print("申请上庄");
					break;
			case 0x3052:			//房间信息
                gameSceneManager.handleRoomInfo(msgBody);
				print("房间信息");
					break;
			case 0x08003073:            //彩金相关
				print("彩金奖励");
				gameSceneManager.HandleLOTTERYStr(msgBody);
				break;
			case 0x08003074:            //宝箱奖励消息
				print("宝箱奖励");
				gameSceneManager.ShowTaskChestDelay(msgBody);
				break;
			case 0x3053:			// 玩家部分信息下发
					break;
			case 0x3054:			// 道具列表信息下发
					break;
			case 0x3055:			// 坐下
                gameSceneManager.handlePlayerSeatDown(msgBody);
				print("坐下");
					break;
			case 0x3056:			// 玩家下注消息
                gameSceneManager.handleSomeBodyBet(msgBody);
					break;
			case 0x3057:			// 离开座位
                print("离开座位$$$$$$$");
                gameSceneManager.handlePlayerStandUp(msgBody);
					break;
			case 0x3058:			// 处理加倍和重复下注
				print("处理加倍和重复下注");
				gameSceneManager.handleLastBet(msgBody);
					break;
			case 0x08003059:		    // 发送结果
                gameSceneManager.handleGameResult(msgBody);
				print("发送结果");
					break;
			case 0x0800305A:		    // 发送本局输赢情况
				gameSceneManager.handleCurrentGroupInfo(msgBody);
				print("发送本局输赢情况");
					break;
			case 0x0800305B: // 发送表情
				gameSceneManager.handleEmoData(msgBody);
				print("发送表情");
                break;
			case 0x305C:			// 游戏提示信息
				print("游戏提示信息");
					break;
			case 0x305D:			// 玩家使用道具
				print("玩家使用道具");
                gameSceneManager.handleSomeBodyUseItem(msgBody);
					break;
			case 0x0800305E:
				// Coin updates reach the manager, while chip updates under 0x0800305F only print.
				gameSceneManager.handlePlayerCoinUpdate(msgBody);
				print("更新玩家金币");
					break;
			case 0x0800305F:
				print("更新玩家筹码");
					break;
			case 0x3060:			// 好友
				gameSceneManager.handleFriend(msgBody);
				print("好友");
					break;
			case 0x3064:			// 处理群发道具
				print("处理群发道具");
				gameSceneManager.handleMassItemData(msgBody);
					break;
			// Listed after 0x3064; case order has no effect on which case matches.
			case 0x3063:			// 踢人或者被踢
				print("踢人或者被踢");
				gameSceneManager.handleGrabData(msgBody);
					break;
			default:
                // Logs only the body; the head was already logged at the top of handle.
                print("未写处理方法的消息" + msgBody);
					break;
		}
	}

    public static void handleDone()
    {
        // Restores -1, null and false, the values these fields start with.
        currentMsgHead = -1;
        currentMsgBody = null;
        isHaveData = false;
    }
}
