using System;
using UnityEngine;

namespace GardeVio.PelteNo
{
	/// <summary>
	/// A player: the signed-in one (HallInfo.instance.player, filled from the config's "user") or
	/// one at a table. Each property notifies its bindings when it is set.
	/// </summary>
	public class Player : obtarix.framework.data.DependencyObject
	{
		public Player () : base()
		{
			pos = -1;
			seatIndex = -1;
		}

		public int uid {
			get { return (int)GET("uid", 0); }
			set { SET("uid", value); }
		}

		public string username {
			get { return (string)GET("username", string.Empty); }
			set { SET("username", value); }
		}

		public string nickname {
			get { return (string)GET("nickname", string.Empty); }
			set { SET("nickname", value); }
		}

		public string headImageUrl {
			get { return (string)GET("headImageUrl", string.Empty); }
			set { SET("headImageUrl", value); }
		}

		public long golds {
			get { return (long)GET("golds", 0L); }
			set { SET("golds", value); }
		}

		/// <summary>The golds as text: the server's text sets golds, and the labels read golds.</summary>
		public string goldStr {
			get { return golds.ToString(); }
			set { golds = long.Parse(value); }
		}

		/// <summary>The server's "golds" under its other name: reads and writes golds.</summary>
		public long chip {
			get { return golds; }
			set { golds = value; }
		}

		public int vip {
			get { return (int)GET("vip", 0); }
			set { SET("vip", value); }
		}

		public int level {
			get { return (int)GET("level", 0); }
			set { SET("level", value); }
		}

		public int exps {
			get { return (int)GET("exps", 0); }
			set { SET("exps", value); }
		}

		public int charms {
			get { return (int)GET("charms", 0); }
			set { SET("charms", value); }
		}

		public int stones {
			get { return (int)GET("stones", 0); }
			set { SET("stones", value); }
		}

		public int star {
			get { return (int)GET("star", 0); }
			set { SET("star", value); }
		}

		/// <summary>9 marks an operator.</summary>
		public byte state {
			get { return (byte)GET("state", (byte)0); }
			set { SET("state", value); }
		}

		/// <summary>Non-zero when the player has a bank account.</summary>
		public int isbanker {
			get { return (int)GET("isbanker", 0); }
			set { SET("isbanker", value); }
		}

		public int IsGetVip {
			get { return (int)GET("IsGetVip", 0); }
			set { SET("IsGetVip", value); }
		}

		/// <summary>Above zero for an agent (reseller).</summary>
		public int pay {
			get { return (int)GET("pay", 0); }
			set { SET("pay", value); }
		}

		public string rebate {
			get { return (string)GET("rebate", string.Empty); }
			set { SET("rebate", value); }
		}

		public int salayNum {
			get { return (int)GET("salayNum", 0); }
			set { SET("salayNum", value); }
		}

		/// <summary>Seat at the table: 0 is the banker's, -1 none.</summary>
		public int pos {
			get { return (int)GET("pos", -1); }
			set { SET("pos", value); }
		}

		public int seatIndex {
			get { return (int)GET("seatIndex", -1); }
			set { SET("seatIndex", value); }
		}

		public GameObject playerGameObject {
			get { return (GameObject)GET("playerGameObject", null); }
			set { SET("playerGameObject", value); }
		}

		public long wingolds {
			get { return (long)GET("wingolds", 0L); }
			set { SET("wingolds", value); }
		}

		public long winbase {
			get { return (long)GET("winbase", 0L); }
			set { SET("winbase", value); }
		}

		public int winInfo {
			get { return (int)GET("winInfo", 0); }
			set { SET("winInfo", value); }
		}

		public int lampType {
			get { return (int)GET("lampType", 0); }
			set { SET("lampType", value); }
		}

		public int jjtimes {
			get { return (int)GET("jjtimes", 0); }
			set { SET("jjtimes", value); }
		}

		public int newPlayerFinish {
			get { return (int)GET("newPlayerFinish", 0); }
			set { SET("newPlayerFinish", value); }
		}

		public string newp_bonustype {
			get { return (string)GET("newp_bonustype", string.Empty); }
			set { SET("newp_bonustype", value); }
		}

		public int newp_bonusvalue {
			get { return (int)GET("newp_bonusvalue", 0); }
			set { SET("newp_bonusvalue", value); }
		}
	}
}
