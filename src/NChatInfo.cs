/*
 * Carries one user's chat presence. uid, gold, online flag, room and table are declared record
 * fields, and an AMF object named other carries extra keys that f_other copies into flat
 * properties such as rid, id, nickname and level. The chat handler decodes these from update and
 * online-list packets, and builds one to send the local player's state.
 */
using System;
using UnityEngine;
using FluorineFx.AMF3;


	public class NChatInfo : NDataObject
	{
		public NChatInfo () : base(null)
		{
			golds = 0;
			online = true;
			roomid = string.Empty;
			tableid = 0;

		    	// other starts as an empty object, so callers can add keys at once, as
		    	// CHAT_CHANGE_INFO does. Each structDefine entry pairs a data type with a property
		    	// name, and the AMF entry names f_other as its callback.
		    	other = new FluorineFx.ASObject();
            structDefine.Add(new DataTypeDefine(DataType.INT, "uid", 0, null, null));
			structDefine.Add(new DataTypeDefine(DataType.ULONG, "golds", 0, null, null));
			structDefine.Add(new DataTypeDefine(DataType.BOOLEAN, "online", 0, null, null));
			structDefine.Add(new DataTypeDefine(DataType.UTF, "roomid", 0, null, null));
			structDefine.Add(new DataTypeDefine(DataType.INT, "tableid", 0, null, null));
			structDefine.Add(new DataTypeDefine(DataType.AMF, "other", 0, null, new PreFormatValue(f_other)));

        } 

       /// <summary>
       /// Shared counter: each instance whose uid is read before one is stored takes the next
       /// value, starting at 1000000001, so such entries stay distinct as dictionary keys.
       /// </summary>
       private static int fakeuid=1000000000;

		public int uid {
			get { 
				if (GET ("uid", null) == null) {
					uid = ++fakeuid;
				}
				return ((int)GET("uid", 0)); 
			}
			set { SET("uid", value); }
		}

		public UInt64 golds {
			get { return ((UInt64)GET("golds", 0)); }
			set { SET("golds", value); }
		}
		
		public bool online {
			get { return ((bool)GET("online", true)); }
			set { SET("online", value); }
		}
		
		public String roomid {
			get { return ((String)GET("roomid", string.Empty)); }
			set { SET("roomid", value); }
		}
		
		public int tableid {
			get { return ((int)GET("tableid", 0)); }
			set { SET("tableid", value); }
		}

		
		public FluorineFx.ASObject other {
			get { return ((FluorineFx.ASObject)GET("other", null)); }
			set { SET("other", value); }
		}
		
		
		public int cmd {
			get { return ((int)GET("cmd", 0)); }
			set { SET("cmd", value); }
		}
		
		public int rid {
			get{
            return ((int)GET("rid", 0));
        }
			set {SET("rid", value);
        }
		}
		
        public int id {
			get { return ((int)GET("id", 0)); }
			set { SET("id", value); }
		}
        public string nickname {
			get { return ((String)GET("nickname", string.Empty)); }
			set { SET("nickname", value); }
		}
        
        public string username {
			get { return ((String)GET("username", string.Empty)); }
			set { SET("username", value); }
		}
        
        public int level {
			get { return ((int)GET("level", 0)); }
			set { SET("level", value); }
		}
		
        /// <summary>
        /// A null object is replaced by an empty one. Each key present overrides its property
        /// through a direct cast, so a value of another type throws. golds alone is parsed from its
        /// text form, and a failed parse is logged and leaves golds unchanged.
        /// </summary>
        public void f_other(object o)
        {
            other=(FluorineFx.ASObject)o;
               if (other == null)
            {
                other = new FluorineFx.ASObject();
            }
            if(other.ContainsKey("rid")){
                 rid = (int)other["rid"];
            }	
            if(other.ContainsKey("uid")){
                 uid = (int)other["uid"];
            }	
            if(other.ContainsKey("id")){
                 id = (int)other["id"];
            }	
            if(other.ContainsKey("nickname")){
                 nickname = (string)other["nickname"];
            }	
            if(other.ContainsKey("username")){
                 username = (string)other["username"];
            }	
            if(other.ContainsKey("level")){
                 level = (int)other["level"];
            }		
			if (other.ContainsKey("roomid")) {
				roomid = (string)other["roomid"];
			}
			if (other.ContainsKey("tableid")) {
				tableid = (int)other["tableid"];
			}
			
			if (other.ContainsKey("golds")) {
				try {
					golds = UInt64.Parse(other["golds"].ToString());
				} catch (Exception e) {
					Debug.LogError(other["golds"]);
					Debug.LogException(e);
				}
			
			}		

        } 
    }
