/*
 * Routes server messages for the Baccarat scene. Start subscribes handle to the OnReceive event of
 * the SocketHandler on ByteSocketHanler.onlyone. Each message head then selects one
 * BaccaratGameSceneManager method, which receives the raw body string. Three heads are only
 * logged, and any unlisted head falls through to the default log line. The static head, body and
 * flag form a shared message slot that handleDone clears; Awake calls it so each new instance
 * starts with an empty slot.
 */
using UnityEngine;
using LitJson;

public class BaccaratGameDataSocketHandler : MonoBehaviour
{
    /// <summary>
    /// Both references are fetched in Start rather than serialized; handle fetches the scene
    /// manager again if it is still null.
    /// </summary>
    BaccaratGameSceneManager gameSceneManager;
    SocketHandler socketHandler;
    /// <summary>
    /// Static fields outlive any single instance. In this class they are only written by
    /// handleDone, which resets them to -1, null and false.
    /// </summary>
    public static int currentMsgHead = -1;
    public static string currentMsgBody;
    public static bool isHaveData = false;//判断当前有没有数据要处理
    void Awake()
    {
        // Awake runs before Start, so the shared slot is cleared before any message can reach
        // handle.
        handleDone();
    }
    // Use this for initialization
    void Start()
    {
        gameSceneManager = this.gameObject.GetComponent<BaccaratGameSceneManager>();
        socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
        //订阅信息对应的处理方法
        socketHandler.OnReceive += handle;
        Debuger.log("#######################addd  socket handler!!!");
    }
    void OnDestroy()
    {
        // Removing the subscription stops the shared socket's event from invoking handle on this
        // destroyed component. It depends on Start having assigned socketHandler.
        socketHandler.OnReceive -= handle;
    }
    // Update is called once per frame
    void Update()
    {

    }
    //解析与X秒不同的消息进行处理
    public void handle(int msgHead, string msgBody)
    {
        // handle is public and can be called directly, so the scene manager is fetched here as
        // well if Start has not run yet.
        if (gameSceneManager == null)
        {
            gameSceneManager = this.gameObject.GetComponent<BaccaratGameSceneManager>();
        }
        Debug.Log("______msgHead:" + msgHead + "_________msgbody:" + msgBody);
        // Heads are matched as literal integers. 134230528, 134230110 and 134230111 only print,
        // and so does any head not listed, such as the -1 that handleDone stores.
        switch(msgHead)
        {
            case 134230528: print("有新玩家进入"); break; //有新用户进入游戏

            case 12313: //房间内的玩家列表

                print("房间内的玩家列表");
                gameSceneManager.handlePlayerList(msgBody);
                break;

            case 134230042: //游戏内的状态信息

                print("游戏内的状态信息");
                gameSceneManager.checkCurrentStatus(msgBody);
                break;

            case 134230043: //游戏消息

                print("游戏消息");
                gameSceneManager.handleGameMsg(msgBody);
                break;

            case 12369: //申请上庄

                print("申请上庄");
                gameSceneManager.handleBankerInfo(msgBody);
                break;
            
            case 12405: //申请合作上庄

                print("申请合作上庄");
                gameSceneManager.handleBePart(msgBody);
                break;
            case 12406: //取消申请合作上庄
				
                print("取消申请合作上庄");
                gameSceneManager.handleUnPart(msgBody);
                break;
            case 12407: //获取合作上庄列表
				
                print("获取合作上庄列表");
                gameSceneManager.handlePartList(msgBody);
                break;

            case 134230545: //全服游戏内广播
				
                print("全服游戏内广播");
                gameSceneManager.handlePartMsg(msgBody);
                break;

            case 12370: //房间信息

                print("房间信息");
                gameSceneManager.handleRoomInfo(msgBody);
                break;

            case 12373: //坐下

                print("坐下");
                gameSceneManager.handlePlayerSeatDown(msgBody);
                break;

            case 12374: //下注

                print("下注");
                gameSceneManager.handleSomeBodyBet(msgBody);
                break;

            case 12375://站起

                print("站起");
                gameSceneManager.handlePlayerStandUp(msgBody);
                break;

            case 134230105: //结算结果

                print("结算结果");
                gameSceneManager.handleResult(msgBody);
                break;

            case 134230106: //本局输赢情况

                print("本局输赢情况");
                gameSceneManager.handleBetInfo(msgBody);
                break;

            case 134230107: //发送表情

                // Unlike the other cases, the handler runs before the log line is printed.
                gameSceneManager.handleEmoData(msgBody);
                print("发送表情");
                break;

            case 12381: //使用道具

                print("使用道具");
                gameSceneManager.handleSomeBodyUseItem(msgBody);
                break;

            case 134230110: print("更新玩家金币"); break; //更新玩家金币

            case 134230111:  print("所下筹码"); break; //所下筹码


            case 12384: //添加删除好友

                print("添加删除好友");
                gameSceneManager.handleFriend(msgBody);
                break;
            case 134230529: //进入房间

                print("进入房间");
                gameSceneManager.handleEnterRoom(msgBody);
                // The part-list request is sent only after handleEnterRoom has processed the room
                // body.
                socketHandler.SendPartList();
                break;

            case 12376: //处理加倍和重复下注
                print("处理加倍和重复下注");
                gameSceneManager.handleLastBet(msgBody);
                break;
                
            case 12388: //处理群发道具
                print("处理群发道具");
                gameSceneManager.handleMassItemData(msgBody);
                break;
            case 134230119: {print("明灯奖励"); //明灯奖励
                    gameSceneManager.handleLightAward(msgBody);
                    break;
                }
            case 134230131: //彩金奖励
                {
                    print("彩金奖励");
                    gameSceneManager.HandleLOTTERYStr(msgBody);
                    break;
                }
            case 134230132:  //宝箱
                {
                    print("宝箱奖励");
                    gameSceneManager.ShowTaskChestDelay(msgBody);
                    break;
                }

            case 12394: //复活信息

                print("复活信息");
                gameSceneManager.handleRelife(msgBody);
                break;

            case 134230123: //能否复活

                print("能否复活");
                gameSceneManager.handleCanRelife(msgBody);
                break;

            case 134230124: //明灯类型和次数

                print("明灯类型和次数");
                gameSceneManager.handleLightType(msgBody);
                break;

            case 12387: //踢人或者被踢

                print("踢人或者被踢");
                gameSceneManager.handleGrabData(msgBody);
                break;

            default: print("未写处理方法的消息"); break; //未写处理方法的消息
        }
    }

    //将接受信息状态复位
    public static void handleDone()
    {
        currentMsgHead = -1;
        currentMsgBody = null;
        isHaveData = false;
    }
}
