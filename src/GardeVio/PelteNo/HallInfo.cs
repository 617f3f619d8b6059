using System.Collections;
using System.Collections.Generic;

namespace GardeVio.PelteNo
{
	/// <summary>The hall's state for the run: the signed-in player, the rooms and who is online.</summary>
	public class HallInfo
	{
		static HallInfo _instance;

		public static HallInfo instance {
			get {
				if (_instance == null) {
					_instance = new HallInfo();
				}
				return _instance;
			}
		}

		public Player player = new Player();
		/// <summary>The room being entered or played.</summary>
		public RoomInfo currentRoomInfo;
		/// <summary>The rooms of the hall (roomtype 1) and the others.</summary>
		public List<RoomInfo> roomlist = new List<RoomInfo>();
		public List<RoomInfo> roomlistOther = new List<RoomInfo>();
		/// <summary>Who is online, by uid (from the chat server).</summary>
		public Dictionary<int, NChatInfo> onlineListSort = new Dictionary<int, NChatInfo>();
		/// <summary>The emoticon packs owned and until when.</summary>
		public BetterList<SmileObj> smileArr = new BetterList<SmileObj>();
		/// <summary>The server's clock, in seconds.</summary>
		public long systime;
		public string sysboard = string.Empty;
		public Hashtable roomsLottery;
		public Hashtable fourhour;
		public ArrayList growing;
	}
}
