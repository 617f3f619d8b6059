/**
 * 系统消息
 */
public enum FeedNO {
	/// <summary>
	/// Values are implicit and count up from 0 in declaration order. Inserting or reordering a
	/// member shifts every later value.
	/// </summary>
	FEED_FIRST_LOGIN,
	FEED_BANKER, /*上庄*/
	FEED_BANKER_TWENTY, /*上庄超20局*/
	FEED_WIN_FIRST, /*赢得开门红*/
	FEED_WIN_LEOPARD, /*赢得豹子*/
	FEED_DAY_LOGIN,
	FEED_WIN_AA, /*豹子AA*/
	FEED_WIN_KK, /*豹子KK*/
	FEED_WIN_QQ, /*豹子QQ*/
	FEED_WIN_JJ, /*豹子JJ*/
	FEED_WIN_1010, /*豹子1010*/
	FEED_WIN_99, /*豹子99*/
	FEED_WIN_88, /*豹子88*/
	FEED_WIN_77, /*豹子77*/
	FEED_WIN_66, /*豹子66*/
	FEED_WIN_55, /*豹子55*/
	FEED_WIN_44, /*豹子44*/
	FEED_WIN_33, /*豹子33*/
	FEED_WIN_22, /*豹子22*/
	FEED_WIN_9, /*赢得过丰厚大礼*/
	FEED_WIN_8, /*赢得过丰厚大礼*/
	FEED_WIN_7, /*赢得过丰厚大礼*/
	FEED_DAY_SIGN,
	FEED_SEND_CHIP, /*赠送游戏币给其他玩家成功*/
	FEED_IS_FAN, /*是否是粉丝*/
	FEED_PARDBANKER /*交庄*/
}
