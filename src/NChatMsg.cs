/*
 * Holds one chat message: a type code from the constants below, the sender's and receiver's ids,
 * names and nicknames, and the text, declared in that order as record fields. result sits outside
 * those fields, and the receiving handler fills it from the packet.
 */
using System;
using FluorineFx.AMF3;

	public class NChatMsg : NDataObject
	{	public const byte TYPE_ALL = 2;
		public const byte TYPE_WORLD = 1;
		public const byte TYPE_PRIVATE = 0;
		public const byte TYPE_ROOM = 3;
		public const byte TYPE_RESULT_SYSTEM = 200;
		public const byte TYPE_RESULT_BROADCAST = 201;
		public const byte TYPE_GAME_BROADCAST = 203;
		public const byte TYPE_JACKPOT = 204;
        public const byte TYPE_GM=202;
        public const byte TYPE_BLOCK=255;
		
		public NChatMsg (UnityEngine.Object objectSrc = null) : base(null)
		{
			// type starts as 1 (TYPE_WORLD), and ids and names start as 0 or empty; msg gets no
			// initial value.
			type = 1;
			toid = 0;
			tonick = string.Empty;
			toname = string.Empty;
			fromid = 0;
			fromname = string.Empty;
			fromnick = string.Empty;
			structDefine.Add (new DataTypeDefine (DataType.BYTE, "type", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.INT, "fromid", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.UTF, "fromname", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.UTF, "fromnick", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.INT, "toid", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.UTF, "toname", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.UTF, "tonick", 0, null, null));
			structDefine.Add (new DataTypeDefine (DataType.UTF, "msg", 0, null, null));
		}
		
		public byte type {
			get {
				// An unset type is stored as TYPE_WORLD on the first read, so later reads find it
				// set.
				if (GET ("type", null) == null) {
					SET ("type", (byte)TYPE_WORLD);
				}
				return (byte)GET("type", (byte)TYPE_WORLD);
			}
			set { SET("type", value); }
		}
		
		public int fromid {
			get { return ((int)GET("fromid", 0)); }
			set { SET("fromid", value); }
		}
		
		public String fromnick {
			get { return ((String)GET("fromnick", string.Empty)); }
			set { SET("fromnick", value); }
		}
		
		public String fromname {
			get { return ((String)GET("fromname", string.Empty)); }
			set { SET("fromname", value); }
		}
		
		public String tonick {
			get { return ((String)GET("tonick", string.Empty)); }
			set { SET("tonick", value); }
		}
		
		public String toname {
			get { return ((String)GET("toname", string.Empty)); }
			set { SET("toname", value); }
		}
		
		public int toid {
			get { return ((int)GET("toid", 0)); }
			set { SET("toid", value); }
		}
		
		public String msg {
			// Unlike the other strings, msg reads as null until it is set.
			get { return ((String)GET("msg", null)); }
			set { SET("msg", value); }
		}
		
		public int result {
			get { return ((int)GET("result", 0)); }
			set { SET("result", value); }
		}
	}
