using UnityEngine;
using obtarix.framework.data;

/// <summary>
/// 邮件数据类型.
/// </summary>
public class FPEmail : DependencyObject {
	
	/// <summary>
    /// 收件人ID.
    /// </summary>
	public string toid{
		get{ 
			// Each getter reads its key through GET with a fallback value, so the key string must
			// match the one used in SET exactly.
			return (string)GET("toid","0");
		}set{ 
			SET("toid",value);
		}
	}
	
    /// <summary>
    /// 邮件ID.
    /// </summary>
	public string pid{
		get{ 
			return (string)GET("pid","0");
		}set{
			SET("pid",value);
		}
	}
	
    /// <summary>
    /// 发件人用户名
    /// </summary>
	public string username{
		get{
			// With no username stored, a fixed placeholder name is returned instead of null.
			return (string)GET("username","Valnelio");
		}
		set{
			SET("username",value);
		}
	}
	
    /// <summary>
    /// 发件人昵称
    /// </summary>
	public string nickname{
		get{
			// With no nickname stored, this falls back to a fixed placeholder as well.
			return (string)GET("nickname","PelteNo");
		}
		set{
			SET("nickname",value);
		}
	}
	
    /// <summary>
    /// 发件人ID
    /// </summary>
	public string fromid{ 
		get{ 
			return (string)GET("fromid","0");
		}set{ 
			SET("fromid",value);
		}
	}

    /// <summary>
    /// 邮件性别.
    /// </summary>
	public string gender{ 
		get{ 
			return (string)GET("gender","f");
		}set{ 
			SET("gender",value);
		}
	}

    /// <summary>
    /// 邮件金币
    /// </summary>
	public string golds{ 
		get{ 
			return (string)GET("golds","0");
		}set{ 
			SET("golds",value);
		}
	}

    /// <summary>
    /// 邮件发送时间
    /// </summary>
	public string sendtime{ 
		get{ 
			return (string)GET("sendtime","0");
		}set{ 
			SET("sendtime",value);
		}
	}

    /// <summary>
    /// 邮件阅读时间
    /// </summary>
	public string readtime{ 
		get{ 
			return (string)GET("readtime","0");
		}set{ 
			SET("readtime",value);
		}
	}

    /// <summary>
    /// 邮件时间线.
    /// </summary>
	public string dateline{ 
		get{ 
			return (string)GET("dateline","0");
		}set{ 
			SET("dateline",value);
		}
	}
   
    /// <summary>
    /// 邮件状态.
    /// </summary>
	public string state{ 
		get{ 
			return (string)GET("state","0");
		}set{ 
			SET("state",value);
		}
	}

    /// <summary>
    /// 标题
    /// </summary>
	public string title{ 
		get{ 
			// An unset title reads as placeholder text, so list views never see an empty title.
			return (string)GET("title","no title email!");
		}set{ 
			SET("title",value);
		}
	}
}
