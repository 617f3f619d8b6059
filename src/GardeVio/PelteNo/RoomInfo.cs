/*
 * Describes one room as named properties stored through the base class's GET and SET, with each
 * getter naming the default returned while its property is unset. It also keeps three plain
 * collections that handleCoinsList rebuilds from coinsListStr. onlineNum and onlineNumStat, the
 * counters the chat handler adjusts, never store a negative value.
 */
using System;
using System.Collections.Generic;
using GardeVio.PelteNo;

namespace GardeVio.PelteNo
{
	public class RoomInfo : obtarix.framework.data.DependencyObject
	{

		public List<long> coinsList = new List<long>();
		public List<int> coinsIndexList = new List<int>();//所有筹码index列表
		public Dictionary<int, int> coinsIndexListSort = new Dictionary<int, int>();
		public bool onlineNumByChatUpdate = false;
				
		public RoomInfo () : base()
		{
		}
		
		public String id {
			get { return ((String)GET("id", String.Empty)); }
			set { SET("id", value); }
		}
		
		public int roomtype {
			get { return ((int)GET("roomtype", 0)); }
			set { SET("roomtype", value); }
		}
		
		public int rid {
			get { return ((int)GET("rid", 0)); }
			set { SET("rid", value); }
		}
		
		public int minbosscoin {
			get { return ((int)GET("minbosscoin", 0)); }
			set { SET("minbosscoin", value); }
		}
		
		public String baseChip {
			get { return ((String)GET("baseChip", String.Empty)); }
			set { SET("baseChip", value); }
		}
		
		public String roomid {
			get { return ((String)GET("roomid", String.Empty)); }
			set { SET("roomid", value); }
		}
		
		public int tableid {
			get { return ((int)GET("tableid", 0)); }
			set { SET("tableid", value); }
		}
		
		public String tableName {
			get { return ((String)GET("tableName", String.Empty)); }
			set { SET("tableName", value); }
		}
		
		public int betLeast {
			get { return ((int)GET("betLeast", 0)); }
			set { SET("betLeast", value); }
		}
		
		public int onlineNumStat {
			get { return ((int)GET("onlineNumStat", 0)); }
			set {
				if (value < 0) {
					value = 0;
				}
				SET("onlineNumStat", value);
			}
		}

		/// <summary>
		/// Negative values are stored as 0, as in onlineNumStat, so decrementing a room at 0 leaves
		/// it at 0 rather than -1.
		/// </summary>
		public int onlineNum {
			get { return ((int)GET("onlineNum", 0)); }
			set
			{
				if (value < 0) {
					value = 0;
				}
				SET("onlineNum", value);
			}
		}

		public int onlineMaxNum {
			get { return ((int)GET("onlineMaxNum", 0)); }
			set {  SET("onlineMaxNum", value); }
		}
		
		public int minBringChip {
			get { return ((int)GET("minBringChip", 0)); }
			set { SET("minBringChip", value); }
		}
		
		public String coinsListStr {
			get { return ((String)GET("coinsListStr", String.Empty)); }
			set { SET("coinsListStr", value); }
		}
		
		public int maxBringChip {
			get { return ((int)GET("maxBringChip", 0)); }
			set { SET("maxBringChip", value); }
		}
		
		
		public int maxBanker {
			get { return ((int)GET("maxBanker", 10)); }
			set { SET("maxBanker", value); }
		}
		
		/// <summary>
		/// Rebuilds all three collections from coinsListStr, which must be set first. For example,
		/// "100|500" gives coinsList [100, 500], gives coinsIndexList the RoomData index of each
		/// coin, and maps each index back to its position 0 or 1 in coinsIndexListSort. Two coins
		/// sharing an index make Dictionary.Add throw, and a non-numeric entry makes long.Parse
		/// throw after the collections were cleared.
		/// </summary>
		public void handleCoinsList()
		{
			String[] arr = coinsListStr.Split('|');
			coinsIndexList.Clear();
			coinsList.Clear();
			coinsIndexListSort.Clear();
			for(int i = 0; i < arr.Length; i++)
			{
				long c = long.Parse(arr[i]);
				coinsList.Add(c);
				int index = RoomData.getCoinIndex(c);
				coinsIndexList.Add(index);
				coinsIndexListSort.Add(index, i);
				
			}
		}
		
		public int type {
			get { return ((int)GET("type", 1)); }
			set { SET("type", value); }
		}
		
		public String lottery {
			get { return ((String)GET("lottery", "000")); }
			set { SET("lottery", value); }
		}
		
		public Int64 minPartChip {
			get { return ((Int64)GET("minPartChip", 0L)); }
			set { SET("minPartChip", value); }
		}
		
		public Int64 totlePartChip {
			// When unset, defaults to minbosscoin times 1.5, truncated: 1000 gives 1500, and 3
			// gives 4.
			get { return ((Int64)GET("totlePartChip", (long)(minbosscoin*1.5))); }
			set { SET("totlePartChip", value); }
		}
		
		public Int64 leftPartChips {
			// When unset, falls back to totlePartChip, which may itself be the derived default;
			// the setter stores negatives as 0.
			get { return ((Int64)GET("leftPartChips", totlePartChip)); }
			set {		
				Int64 v = value;
				if (v < 0)
					v = 0;
				SET("leftPartChips", v);
			}
		}
	}
}
