/**
 * 通用消息头定义
 */
public static class GameSocketMSGHead {
	/// <summary>
	/// Equals OGID_ROOMSVR_LOGIN, so this base is also the first room-server ID; it is written in
	/// decimal, and 12800 is 0x3200.
	/// </summary>
	public const int OGID_MSGBASE_ROOMMSGBASE = 12800;	//大厅交换消息
	
	/// <summary>
	/// ORing REQ into an ID leaves the ID unchanged, while ACK sets bit 27 (0x08000000), far above
	/// the largest ID here (0x3214 = 12820), so a reply code can be told apart from a request and
	/// the ID recovered from its low bits.
	/// </summary>
	public const int REQ = 0x00000000;					//请求
	public const int ACK = 0x08000000;					//返回
	
	/// <summary>
	/// Room-server IDs run from 12800 to 12820 (0x3200 to 0x3214) and stay clear of both
	/// hexadecimal blocks below, which end at 0x301B and 0x3077.
	/// </summary>
	public const int OGID_ROOMSVR_LOGIN = 12800;
	public const int OGID_ROOMSVR_ENTERROOM = 12801;
	public const int OGID_ROOMSVR_STARTGAME = 12802;
	public const int OGID_ROOMSVR_BC = 12803;
	public const int OGID_ROOMSVR_IDLE = 12804;
	public const int OGID_ROOMSVR_RETURN_HALL = 12805;
	public const int OGID_ROOMSVR_GETTHPOOLCOINS = 12806;
	public const int OGID_ROOMSVR_GETCANENTERCHANNELS = 12807;
	public const int OGID_ROOMSVR_REQUESTHELPBOX = 12808;
	/// <summary>
	/// 12809 and 12810 are not assigned in this list, so numbering resumes at 12811.
	/// </summary>
	public const int OGID_ROOMSVR_REFRESH = 12811;
	public const int OGID_ROOMSVR_CHECKMISSIONRULE = 12812;
	public const int OGID_ROOMSVR_ONQUERYFREECHARGEINFO = 12813;
	public const int OGID_ROOMSVR_REQUPDATEMONEY = 12814;
	public const int OGID_ROOMSVR_SENDIMMERSEINFO = 12815;
	public const int OGID_ROOMSVR_SENDSERVERSTATUSREADY = 12816;
	public const int OGID_ROOMSVR_SENDMSG = 12817;
	public const int OGID_ROOMSVR_PVP = 12818;
	public const int OGID_ROOMSVR_BET = 12819;
	public const int OGID_ROOMSVR_TEST = 12820;



	/// <summary>
	/// General game IDs count up by one from this base, 0x3001 to 0x301B; a new entry needs a value
	/// not already taken in any block.
	/// </summary>
	public const int OGID_MSG_BASE 					= 0x00003000;
	public const int OGID_ENTERCHANNEL 				= 0x00003001;
	public const int OGID_EXITCHANNEL 				= 0x00003002;
	public const int OGID_ESCAPE					= 0x00003003;
	public const int OGID_TRUSTEXIT					= 0x00003004;
	public const int OGID_ACKERR					= 0x00003005;
	public const int OGID_GAMEOVERALL				= 0x00003006;
	public const int OGID_GAMEBREAK					= 0x00003007;
	public const int OGID_TRUSTPLAY					= 0x00003008;
	public const int OGID_GAMEREENTER				= 0x00003009;
	public const int OGID_SVRPROPERTY				= 0x0000300A;
	public const int OGID_CLIENTSETUP				= 0x0000300B;
	public const int OGID_GAMECOINCHG				= 0x0000300C;
	public const int OGID_NOTIFY_MSG                = 0x0000300D;
	public const int OG_RGS_MULTIPLE				= 0x0000300E;
	public const int OG_RGS_STARTGAME				= 0x0000300F;
	public const int OG_RGS_NOTIFYTIP				= 0x00003010;
	public const int OG_RGS_ROOMPROPERTY			= 0x00003011;
	public const int OG_USERREGISTER				= 0x00003012;
	public const int OGID_PLAYERLEAVE				= 0x00003013;
	public const int OGID_GAME_CHANGESEAT			= 0x00003014;
	public const int OGID_ROOM_CHANGESEAT			= 0x00003015;
	public const int OGID_SEND_CARDER				= 0x00003016;
	public const int OGID_ROOM_CLIENTSTANDUP		= 0x00003017;
	public const int OGID_GAME_BUYGAMECOIN			= 0x00003018;
	public const int OGID_GAME_USERLIST				= 0x00003019;
	public const int OGID_GAME_STATE				= 0x0000301A;
	public const int OGID_GAME_MSG					= 0x0000301B;

	/// <summary>
	/// Baccarat IDs start just above this base at 0x3051; the sequence skips some values, for
	/// example 0x3065, 0x3066, 0x3068 and 0x3069, so a new ID must be checked against the whole
	/// list, not just the last entry.
	/// </summary>
	public const int GLID_BASE_BACCARAT = 0x00003050;
	public const int GLID_BACCARAT_BOSS_INFO	= 0x00003051;
	public const int GLID_BACCARAT_ROOM_INFO	= 0x00003052;
	public const int GLID_BACCARAT_CONTINUE	= 0x00003053;
	public const int GLID_BACCARAT_DESK_INFO	= 0x00003054;
	public const int GLID_BACCARAT_PLACE	= 0x00003055;
	public const int GLID_BACCARAT_BET		= 0x00003056;
	public const int GLID_BACCARAT_STANDUP	= 0x00003057;
	public const int GLID_BACCARAT_LASTBET 	= 0x00003058;
	public const int GLID_BACCARAT_RESULT 	= 0x00003059;
	public const int GLID_BACCARAT_BETINFO 	= 0x0000305A;
	public const int GLID_BACCARAT_PLAYER_SMILIE = 0x0000305B;
	public const int GLID_BACCARAT_FIGHT_INFO = 0x0000305C;
	public const int GLID_BACCARAT_USE_PROP = 0x0000305D;
	public const int GLID_BACCARAT_PLAYER_COIN = 0x0000305E;
	public const int GLID_BACCARAT_PLAYER_CHIP = 0x0000305F;
	public const int GLID_BACCARAT_FRIEND = 0x00003060;
	public const int GLID_BACCARAT_BONUS = 0x00003061;
	public const int GLID_BACCARAT_BUY_SMILE = 0x00003062;
	public const int GLID_BACCARAT_GRAB = 0x00003063;
	public const int GLID_BACCARAT_MPRO = 0x00003064;
    public const int GLID_BACCARAT_LIGHTAWARD = 0x00003067;
	public const int GLID_BACCARAT_RELIFE = 0x0000306A;
    public const int GLID_BACCARAT_CANRELIFE = 0x0000306B;
    public const int GLID_BACCARAT_LIGHTTYPE = 0x0000306C;
    /// <summary>
    /// Numbering jumps from 0x306C to 0x3073 here, and the last five IDs then run consecutively to
    /// 0x3077.
    /// </summary>
    public const int GLID_BACCARAT_LOTTERY = 0x00003073;
    public const int GLID_BACCARAT_BOX = 0x00003074;
    public const int GLID_BACCARAT_BEPART = 0x00003075;
    public const int GLID_BACCARAT_UNPART = 0x00003076;
    public const int GLID_BACCARAT_PARTNERS = 0x00003077;
}
