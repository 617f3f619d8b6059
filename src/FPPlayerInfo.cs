/*
 * Player record kept in DependencyObject's keyed storage. Each property writes through SET and
 * reads through GET under a key identical to its own name, with a default when nothing is stored:
 * an empty string for text, 0L for golds and 0 for the int fields. FPBaseInfoDriver fills one with
 * fromObject from a decoded JSON table, and FPBaseValueDriver reads rounds, wins, maxgolds,
 * upbosses and maxbossings from it.
 */
using UnityEngine;
using obtarix.framework.data;
using obtarix.framework.data.binding;

public class FPPlayerInfo:DependencyObject
{
	public FPPlayerInfo():base()
	{
	}
	/// <summary>
	/// The key string and the property name match. If one is renamed without the other, reads fall
	/// back to the default.
	/// </summary>
	public string uid{
		set{
			SET("uid",value);
		}
		get{
			// The (string) cast throws InvalidCastException if a non-string value was stored under
			// the key.
			return (string)GET("uid",string.Empty);
		}
	}
	
	public string gameid{
		set{
			SET("gameid",value);
		}
		get{
			return (string)GET("gameid",string.Empty);
		}
	}
	
	public string rounds{
		set{
			SET("rounds",value);
		}
		get{
			return (string)GET("rounds",string.Empty);
		}
	}
	
	/// <summary>
	/// wins must be numeric text for the same conversions as rounds.
	/// </summary>
	public string wins{
		set{
			SET("wins",value);
		}
		get{
			return (string)GET("wins",string.Empty);
		}
	}
	
	public string upbosses{
		set{
			SET("upbosses",value);	
		}
		get{
			return (string)GET("upbosses",string.Empty);
		}
	}
	
	public string maxbossings{
		set{
			SET("maxbossings",value);	
		}
		get{
			return (string)GET("maxbossings",string.Empty);
		}
	}
	
	public string bosses{
		set{
			SET("bosses",value);	
		}
		get{
			return (string)GET("bosses",string.Empty);
		}
	}
	
	public string roundmaxpop{
		set{
			SET("roundmaxpop",value);	
		}
		get{
			return (string)GET("roundmaxpop",string.Empty);
		}
	}
	
	public string roundwingolds{
		set{
			SET("roundwingolds",value);	
		}
		get{
			return (string)GET("roundwingolds",string.Empty);
		}
	}
	
	public string roundwinscores{
		set{
			SET("roundwinscores",value);	
		}
		get{
			return (string)GET("roundwinscores",string.Empty);
		}
	}
	
	public string betdouble{
		set{
			SET("betdouble",value);	
		}
		get{
			return (string)GET("betdouble",string.Empty);
		}
	}
	
	public string betdoublewin{
		set{
			SET("betdoublewin",value);	
		}
		get{
			return (string)GET("betdoublewin",string.Empty);
		}
	}
	
	public string bosswinall{
		set{
			SET("bosswinall",value);	
		}
		get{
			return (string)GET("bosswinall",string.Empty);
		}
	}
	
	public string loginrooms{
		set{
			SET("loginrooms",value);	
		}
		get{
			return (string)GET("loginrooms",string.Empty);
		}
	}
	
	/// <summary>
	/// FPBaseValueDriver passes maxgolds to long.Parse, so the value must be numeric text.
	/// </summary>
	public string maxgolds{
		set{
			SET("maxgolds",value);	
		}
		get{
			return (string)GET("maxgolds",string.Empty);
		}
	}
	
	public string roomsinfo{
		set{
			SET("roomsinfo",value);	
		}
		get{
			return (string)GET("roomsinfo",string.Empty);
		}
	}
	
	public string gamefriends{
		set{
			SET("gamefriends",value);	
		}
		get{
			return (string)GET("gamefriends",string.Empty);
		}
	}
	
	public string fbonus{
		set{
			SET("fbonus",value);	
		}
		get{
			return (string)GET("fbonus",string.Empty);
		}
	}
	
	public string nickname{
		set{
			SET("nickname",value);	
		}
		get{
			return (string)GET("nickname",string.Empty);
		}
	}
	
	/// <summary>
	/// golds is a long, unlike the text counters. The (long) unboxing succeeds only when a boxed
	/// long was stored; a boxed int would throw InvalidCastException.
	/// </summary>
	public long golds{
		set{
			SET("golds",value);	
		}
		get{
			return (long)GET("golds",0L);
		}
	}
	
	public string username{
		set{
			SET("username",value);	
		}
		get{
			return (string)GET("username",string.Empty);
		}
	}
	
	public string sex{
		set{
			SET("sex",value);	
		}
		get{
			return (string)GET("sex",string.Empty);
		}
	}
	
	/// <summary>
	/// 最大胡番.
	/// </summary>
	/// <returns>
	/// The hu fans.
	/// </returns>
	public int maxHuFans{
		set{
			SET("maxHuFans",value);	
		}
		get{
			// The (int) unboxing needs a stored boxed int; a long under this key would throw
			// InvalidCastException.
			return (int)GET("maxHuFans",0);
		}
	}
	
	/// <summary>
	/// 此用户count称号数.
	/// </summary>
	/// <returns>
	/// The titles.
	/// </returns>
	public int hasTitles{
		set{
			SET("hasTitles",value);	
		}
		get{
			return (int)GET("hasTitles",0);
		}
	}
	
	/// <summary>
	/// 当前称号Index.
	/// </summary>
	/// <returns>
	/// The title.
	/// </returns>
	public int currentTitle{
		set{
			SET("currentTitle",value);	
		}
		get{
			return (int)GET("currentTitle",0);
		}
	}
	/// <summary>
	/// vip等级.
	/// </summary>
	/// <returns>
	/// The vip.
	/// </returns>
	public string vip{
		
		set{
			SET("vip",value);
		}
		
		get{
			// vip is kept as text in this record.
			return (string)GET("vip",string.Empty);
		}
	}
	
	
	/// <summary>
	/// 当前等级经验.
	/// </summary>
	/// <returns>
	/// The exps.
	/// </returns>
	public string exps{
		
		set{
			SET("exps",value);
		}
		
		get{
			return (string)GET("exps",string.Empty);
		}
	}
	
	/// <summary>
	/// 用户等级.
	/// </summary>
	/// <returns>
	/// The level.
	/// </returns>
	public string level{
		
		set{
			SET("level",value);
		}
		
		get{
			return (string)GET("level",string.Empty);
		}
	}
	
	/// <summary>
	/// 用户拥有宝石.
	/// </summary>
	/// <returns>
	/// The stones.
	/// </returns>
	public string stones{
		
		set{
			SET("stones",value);
		}
		
		get{
			return (string)GET("stones",string.Empty);
		}
	}
}
