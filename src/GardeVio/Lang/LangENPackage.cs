/*
 * Holds the English text table as one static dictionary that maps message keys to display strings.
 * LangPack registers it under the en_US code and reads it through getLang when English is the
 * active language. Entries containing {0}, {1} or {2} are composite format templates whose
 * placeholders are filled by argument index, not by where they sit in the sentence. For example,
 * "show_lotter_to_broadcast" places {2} before {1}, so the caller's third argument appears ahead
 * of the second. Several keys map to string.Empty, so a lookup on them succeeds but yields nothing
 * to show.
 */
using System.Collections.Generic;
namespace GardeVio.Lang
{
	/// <summary>
	/// Static holder with the table as its only member; the table is built once, when the class is
	/// first touched.
	/// </summary>
	public static class LangENPackage
	{
		/// <summary>
		/// Built by a collection initializer that calls Add for each pair, so a repeated key throws
		/// ArgumentException during type initialization, surfacing as TypeInitializationException
		/// and leaving the class unusable. Keys use the default case-sensitive string comparer, so
		/// "chat_system" and "CHAT_SYSTEM" would be separate entries. The field is public and
		/// mutable, so any entry changed elsewhere is seen by every later lookup through LangPack.
		/// Bracketed tags and "\n" sequences stay in the strings verbatim and are passed on
		/// unchanged to whatever renders them.
		/// </summary>
		public static Dictionary<string, string> lang_EN = new Dictionary<string, string>
		{
			{
				"getvip_success",
				"Congratulations! Claimed 3-day VIP successfully."
			},
			{
				"getvip_fail",
				"We are sorry you get VIP fail!"
			},
			{
				"chat_system2",
				"[9EDE00]System:[-] "
			},
			{
				"chat_toyou2",
				"[ACA044]" + "{0}" + "[ACA015] To Me:[-] "
			},
			{
				"chat_tosome2",
				"[ACA015]To [ACA044]" + "{0}" + ":[-] "
			},
			{
				"chat_system",
				"System:"
			},
			{
				"chat_toyou",
				"To Me:"
			},
			{
				"chat_tosome",
				"To " + "{0}" + ":"
			},
			{
				"appcenterLoading",
				"Loading..."
			},
			{
				"nomoneyNotice",
				"You have no money!\nGo to shop by clicking 'OK'!"
			},
			{
				"noticetitle",
				"Attention Please"
			},
			{
				"paylocalwarn",
				"The goods and chips you had bought from here “login with PC” Thus you should use it only right here with your device It can’t synchronization with your other IOS devices,If you need to unify it, pls login with your facebook"
			},
			{
				"comingsoon",
				"It would be pushed-out soon, pls waites with patience."
			},
			{
				"newversion",
				"New Version!"
			},
			{
				"currentRoomWarn",
				"You are in the room Please leave the room now"
			},
			{
				"currentInRoomWarn",
				"Are you sure to enter the room?"
			},
			{
				"pay_success_props",
				"Bought succeed,please check it in my property"
			},
			{
				"pay_success",
				"Bought succeed,your goods  were already in your account, any questions pleas link us"
			},
			{
				"upload_photo_fail",
				"Failed to transmit,pls try again later, if there were any problem pleas link us"
			},
			{
				"feed_premessage0",
				"Support me forever！"
			},
			{
				"feed_premessage1",
				"Come here to play,no matter busy or not"
			},
			{
				"feed_premessage2",
				"I'll  be the banker soon"
			},
			{
				"feed_premessage3",
				string.Empty
			},
			{
				"feed_premessage4",
				string.Empty
			},
			{
				"feed_premessage5",
				string.Empty
			},
			{
				"feed_action0",
				"To click to gets  good luck"
			},
			{
				"get_chips_ok",
				"Congratulations,you have get " + "{0}" + " chips!"
			},
			{
				"next_get_chips",
				"You will get " + "{0}" + " chips next time!"
			},
			{
				"see_big_road_need_vip",
				"You aren't vip and can't look up Trend Card!"
			},
			{
				"none_activity",
				"coding the funtion, please look forward to it"
			},
			{
				"none_network",
				"Please make sure to connect to the Internet!"
			},
			{
				"sms_pay_submit",
				"The item would " + "{0}" + " yuan, please submit it."
			},
			{
				"feed_action1_ipad",
				"Play PelteNoHD with  IPAD"
			},
			{
				"feed_caption_ipad",
				"PelteNoHD for iPad"
			},
			{
				"feed_action3_ipad",
				"Earn chips to exchange iphone5,GALAXY S4"
			},
			{
				"feed_action1",
				"Play with iPhone 5"
			},
			{
				"feed_caption",
				"PelteNo for iPhone"
			},
			{
				"feed_action3",
				"Earn chips to exchange iPad Mini,GALAXY NOTE II"
			},
			{
				"feed_action2_ipad",
				"Click Here,become the king"
			},
			{
				"feed_action2",
				"Click Here,become the king"
			},
			{
				"mail_nomoney",
				"The less money you had"
			},
			{
				"mail_noperson",
				"Couldn’t found the addressee"
			},
			{
				"mail_status1",
				"The message you operated have been deleted！"
			},
			{
				"mail_status2",
				"Can’t draw chips once again！"
			},
			{
				"mail_needvip",
				"Only VIP could draw chips"
			},
			{
				"mail_mingolds",
				"To send chips must more than"
			},
			{
				"mail_notitle",
				"Please put a subject to the message"
			},
			{
				"welcome_message",
				"Welcome to the world of PelteNo,enjoy your time"
			},
			{
				"chip_not_enough_room",
				"Too few chips, Can’t enter the room"
			},
			{
				"chip_over",
				"Too more chips ! Please choose the higher room！"
			},
			{
				"chip_not_enough_banker",
				"On banker be asked " + "{0}" + "chips, not enough chipps for ask for banker, try again after paied."
			},
			{
				"ask_banker_need_chip",
				"Apply for banker be asked " + "{0}" + "chips"
			},
			{
				"chip_not_enough_SIT",
				"Not enough chips  for ask for player"
			},
			{
				"sit_need_chips_tip",
				"In player must bets more than " + "{0}" + " \n with " + "{1}" + " chips can be sit"
			},
			{
				"enter_room_tip",
				"You should take less then " + "{0}" + " chips to enter"
			},
			{
				"no_enough_chips_for_banker",
				"Sorry,you could not to be banker, you need more chips "
			},
			{
				"no_enough_chips_pre",
				"Sorry,you need more chips to rebet!"
			},
			{
				"no_enough_chips_double_pre",
				"Sorry, you need more chips to double rebet!"
			},
			{
				"exit_banker_warning",
				"In banker,Stand up automatically！"
			},
			{
				"exit_banker_box",
				"Are you going to leave？It will Stand up automatically next round"
			},
			{
				"banker_return_hall",
				"If you back to hall you will lose certain chips during on banker"
			},
			{
				"player_return_hall",
				"If you back to hall you will lose certain chips after bet"
			},
			{
				"need_stand_up",
				"If want to changing seat, stand up pls"
			},
			{
				"is_seat",
				"If want to apply for banker, stand up pls"
			},
			{
				"system_message",
				string.Empty
			},
			{
				"system_notice",
				"System message"
			},
			{
				"into_the_game",
				"Into the room"
			},
			{
				"leave_the_game",
				"Leave the room "
			},
			{
				"system_banker",
				"System in banker"
			},
			{
				"on_banker",
				"on banker"
			},
			{
				"up_level",
				"Raise up the level "
			},
			{
				"get_room_info",
				"Get rooms info"
			},
			{
				"get_room_list",
				"Get rooms list"
			},
			{
				"get_user_info",
				"Get payers info"
			},
			{
				"get_baccarat_friends",
				"Gets the baccarats friends info"
			},
			{
				"checking_user_info",
				"checking users info"
			},
			{
				"in_banker",
				"in baker"
			},
			{
				"FEED_FIRST_LOGIN_title",
				"Actually played the PelteNo"
			},
			{
				"FEED_FIRST_LOGIN_content",
				"Come here to draw the money"
			},
			{
				"FEED_BANKER_title",
				"I'am in banker now"
			},
			{
				"FEED_BANKER_content",
				"To be banker, makes money, let's go"
			},
			{
				"FEED_BANKER_TWENTY_title",
				"Just 20th round"
			},
			{
				"FEED_BANKER_TWENTY_content",
				"I have not make money enough yet,I'll be right back"
			},
			{
				"FEED_WIN_FIRST_title",
				"Just earned money so easy"
			},
			{
				"FEED_WIN_FIRST_content",
				"Come here with us, just enjoy your times"
			},
			{
				"FEED_WIN_LEOPARD_title",
				"Battle downe leopard"
			},
			{
				"FEED_WIN_LEOPARD_content",
				"Leopard beyond everything"
			},
			{
				"FEED_WIN_22_title",
				"Obtain 5 times chips if you get the leopard"
			},
			{
				"FEED_WIN_22_content",
				"Leopard is strongest one, let's  try it"
			},
			{
				"FEED_WIN_9_title",
				"I got PelteNo"
			},
			{
				"FEED_WIN_9_content",
				"Perfect！Gets 4 times chips form HappNine"
			},
			{
				"FEED_WIN_8_title",
				"Achieve 8 points"
			},
			{
				"FEED_WIN_8_content",
				"Reached the 8 points,triple chips"
			},
			{
				"FEED_WIN_7_title",
				"Achieve 7 points"
			},
			{
				"FEED_WIN_7_content",
				"Excellent,double chips！"
			},
			{
				"FEED_SEND_CHIP_title",
				"Times to obtain your fortune"
			},
			{
				"FEED_SEND_CHIP_content",
				"Given you some chips Let you join in PelteNo"
			},
			{
				"FEED_DAY_SIGN_title",
				"Gets lots of chips in  PelteNo"
			},
			{
				"FEED_DAY_SIGN_content",
				"Draw chips everyday"
			},
			{
				"FEED_IS_FAN_title",
				"I have the fans of PelteNo alreade"
			},
			{
				"FEED_IS_FAN_content",
				"Fans of PelteNo can gets lots of chips"
			},
			{
				"FEED_PARTBANKER_title",
				" What a marvelous experince in banker partnership！"
			},
			{
				"FEED_PARTBANKER_content",
				"Come on with me, fellows, and gain more!"
			},
			{
				"ADD_BACCARAT_FRIEND",
				"Hope to make friend with you"
			},
			{
				"ADD_BACCARAT_FRIEND_SUCCEED",
				"Already has been your baccarat friend"
			},
			{
				"login_reward",
				"successfully logged in for " + "{0}" + " days to get " + "{1}" + " chips"
			},
			{
				"offline_message",
				"You lost the connecting.\n we link you to the latest room"
			},
			{
				"win_chip",
				"Win chips in this round："
			},
			{
				"win_exps",
				"Gain exp value："
			},
			{
				"chat0",
				"public"
			},
			{
				"chat1",
				"private"
			},
			{
				"chat2",
				"system"
			},
			{
				"chat3",
				"game"
			},
			{
				"wisperTo",
				"To 1%"
			},
			{
				"wisperFrom",
				"1% To Me"
			},
			{
				"tab_platform_fb",
				"online baccarat friends"
			},
			{
				"tab_platform_qq",
				"QQ Friends"
			},
			{
				"tab_online",
				"Online Players"
			},
			{
				"gameFriendTab_title",
				"My Friends"
			},
			{
				"roomPeopleTab_title",
				"Online Players"
			},
			{
				"enter_room_info",
				"entrance terms ：{0}\n terms of on banker  ：{1}"
			},
			{
				"JJ_GOLD_LINE",
				"We will give you " + "{0}" + " chips for free because you have not enough"
			},
			{
				"room_full",
				"full,to find another "
			},
			{
				"not_open",
				"Pls wait with patience "
			},
			{
				"system_tips",
				"rules of counting scor ：\n Leopard 5times \n 9points 4times \n 8points 3times\n 7points 2times\n other points count double "
			},
			{
				"system_notice_tips",
				"Dealer have Double experiences and banker also stronger then player in the same number of points  after become the dealer."
			},
			{
				"become_fan_reward",
				"given " + "{0}" + " chips for free "
			},
			{
				"fan_reward",
				"Congratulation!You receiveed " + "{0}" + "for fans reward!"
			},
			{
				"become_fan",
				"Congratulation!You become  the fans "
			},
			{
				"reinvite_reward",
				"Invests another " + "{0}" + " FB friends, you will obtain " + "{1}" + " chips!"
			},
			{
				"write_chip_bank",
				"Input the num"
			},
			{
				"alert",
				"Alert"
			},
			{
				"no_bank_tip",
				"Please get VIP to unlock Bank function."
			},
			{
				"input_null",
				"Empty input!"
			},
			{
				"input_integer",
				"Only integer  "
			},
			{
				"no_bank_in_game",
				"sorry,It is prohibited to use in the game!"
			},
			{
				"bank_outin_success",
				"success to access!\nBank Now:" + "{0}" + "\nGame Now:" + "{1}"
			},
			{
				"no_name_null",
				"Name filed cannot be empty"
			},
			{
				"change_name_fail",
				"fail to change name, please try again!"
			},
			{
				"change_name_success",
				"successed to change name"
			},
			{
				"select_friend",
				"Pls choose a friend"
			},
			{
				"no_receive_null",
				"Addressee cannot be empty"
			},
			{
				"no_id_null",
				"Please select a friend or input id only"
			},
			{
				"no_title_null",
				"Subject of mail cannot be empty"
			},
			{
				"no_content_null",
				"Emails contents cannot be empty "
			},
			{
				"question_answer",
				"Your question will be answered soon！"
			},
			{
				"question_newanswer",
				"We will answer your question as soon as possible, pls be patient!"
			},
			{
				"sorry_fail",
				"failure feedback"
			},
			{
				"no_receive_day",
				"You have not took chips yet！"
			},
			{
				"receive_day",
				"You have took chips today"
			},
			{
				"receiving",
				"Congratulation!\nGet login bonus "
			},
			{
				"chip",
				" chips "
			},
			{
				"receive_fail",
				"failure to draw "
			},
			{
				"buy_fail",
				" Buy fail,not existing goods  "
			},
			{
				"money_noenough",
				"buy fail, insufficient gold"
			},
			{
				"spend",
				"spend"
			},
			{
				"room_name",
				"Room"
			},
			{
				"betleast",
				"Ante "
			},
			{
				"basechip",
				"Stakes"
			},
			{
				"minboss",
				"BeBanker"
			},
			{
				"online",
				"Players"
			},
			{
				"state",
				"State"
			},
			{
				"yourchiplow",
				"unavailable chips"
			},
			{
				"leave",
				"Offline"
			},
			{
				"hall",
				"Hall"
			},
			{
				"beBankerFail",
				"Chips is too less to become banker"
			},
			{
				"bePartFail",
				"you can not to become banker"
			},
			{
				"unPartFail",
				"Operate Failed！"
			},
			{
				"beBankerFaild2",
				" Co-Banker"
			},
			{
				"cantSendItem",
				"Only seated player can use property!"
			},
			{
				"inRoomResult1",
				"Entered the room, start game"
			},
			{
				"inRoomResult2",
				"You are in another game, pls quit and enter again"
			},
			{
				"inRoomResult3",
				"Please wait...relaoding"
			},
			{
				"inRoomResult4",
				"The room you try to enter is not exist"
			},
			{
				"inRoomResult5",
				"Your chip stakes isn't fit for this room"
			},
			{
				"inRoomResult6",
				"Abnormal account state,try again later"
			},
			{
				"inRoomResult7",
				"You are logged in other places!"
			},
			{
				"inRoomResult8",
				"Sorry, room is full!"
			},
			{
				"inRoomResult9",
				"This account logged in other places"
			},
			{
				"inRoomResult10",
				"you didn't bet on past 10 rounds,now you need more chips "
			},
			{
				"inRoomResultX",
				"Unknown error"
			},
			{
				"bankerCantBet",
				"Banker can’t bet now"
			},
			{
				"CantBetPlayerAndBanker",
				"You cannot bet Player and Banker at same round!"
			},
			{
				"noTimeBet",
				"Bet time over, can't bet more"
			},
			{
				"seatResult1",
				"Too few chips"
			},
			{
				"seatResult2",
				"Already have seat"
			},
			{
				"seatResult3",
				"The seat has been taking up"
			},
			{
				"betCoinResult1",
				"It's problem with chips where selected!"
			},
			{
				"betCoinResult2",
				"Having too few chips to play!"
			},
			{
				"betCoinResult4",
				"Cannot bet more than banker’s chips"
			},
			{
				"betCoinResult5",
				"Must take chips over the rooms'base-bet limitation"
			},
			{
				"beFrientSuccessedHead",
				"Add game friend success\n"
			},
			{
				"beFriendResultM1",
				"Wrong parameters"
			},
			{
				"beFriendResultM2",
				"Non exsisting opponent"
			},
			{
				"beFriendResultM3",
				"This player already be your friend"
			},
			{
				"beFriendResultM4",
				"Friends number be limited"
			},
			{
				"beFriendResult0",
				"Add success"
			},
			{
				"beFriendResult1",
				"You are the opponent's friend"
			},
			{
				"emoErrorStand",
				"Only seated player could use eomticon!"
			},
			{
				"emoError",
				"Unavailable emoticon\ndid not buy!"
			},
			{
				"bankerStandUp",
				"Stand up in next round"
			},
			{
				"betLastResult1",
				"Did not bet down last round"
			},
			{
				"betLastResult2",
				"Need More Chips"
			},
			{
				"betLastResult3",
				"Do not over banker‘s chips"
			},
			{
				"svHUDTextEnteringRoom",
				"Entering Room..."
			},
			{
				"svHUDTextExitingRoom",
				"Leaving Room..."
			},
			{
				"massItem",
				"mass-sending property"
			},
			{
				"unlimited",
				"Unlimited"
			},
			{
				"remain",
				"Last "
			},
			{
				"day",
				" days"
			},
			{
				"failure",
				"property failure to used"
			},
			{
				"havenofriend",
				"You have on friends"
			},
			{
				"buy_success",
				"Bought succeed"
			},
			{
				"please_recharge",
				"Your chip is insufficient, please recharge"
			},
			{
				"makefriend",
				"make friend with you"
			},
			{
				"besure",
				"Are you sure?"
			},
			{
				"delsuccess",
				"Delete Success"
			},
			{
				"delfail",
				"Delete fail"
			},
			{
				"nochip",
				"Don't have chips"
			},
			{
				"get_bank_chips_ok",
				"Get " + "{0}" + " chips successfully!\nYou have " + "{1}" + " chips now."
			},
			{
				"failfindemail",
				"Can't find this Email"
			},
			{
				"getonce",
				"Just get once!"
			},
			{
				"notoyou",
				"Can't send to yourself!"
			},
			{
				"cansendingame",
				"You can not send coins in the game!"
			},
			{
				"full",
				"FULL"
			},
			{
				"idle",
				"IDLE"
			},
			{
				"busy",
				"BUSY"
			},
			{
				"show_lotter_to_broadcast",
				"{0} won the jackpot of {2} chips at {1}!"
			},
			{
				"award_rebate",
				"You received a VIP rebate of {0} chips."
			},
			{
				"award_rebate_error",
				"Claiming the rebate failed."
			},
			{
				"award_lottery",
				"Congratulations! You won {0} chips from the jackpot!"
			},
			{
				"relife_prompt",
				"Change your luck for {0} chips?"
			}
		};
	}
}
