/*
 * Holds a flat set of string fields on a DependencyObject. Every property forwards to the
 * inherited GET and SET using a key string that matches the property name. Each getter passes
 * string.Empty as the second argument to GET and casts the returned object to string.
 */
using obtarix.framework.data;
using UnityEngine;

public class FPWorkCardItem : DependencyObject
{
	/// <summary>
	/// Adds no setup; all field storage goes through the inherited GET and SET calls.
	/// </summary>
	public FPWorkCardItem()
	{
	
	}
	
	public string pid{
	get{
		// The explicit cast throws InvalidCastException if anything other than a string or null is
		// stored under "pid", so every writer of these keys must store strings.
		return (string)GET("pid",string.Empty);
		}
	set{
		SET("pid",value);
		}
	}
	
	public string pchips{
	get{
		return (string)GET("pchips",string.Empty);
		}
	set{
		SET("pchips",value);
		}
	}
	
	public string pstones{
	get{
		return (string)GET("pstones",string.Empty);
		}
	set{
		SET("pstones",value);
		}
	}
	
	public string poristones{
	get{
		return (string)GET("poristones",string.Empty);
		}
	set{
		SET("poristones",value);
		}
	}
	
	public string bonuscharms{
	get{
		return (string)GET("bonuscharms",string.Empty);
		}
	set{
		SET("bonuscharms",value);
		}
	}
	
	public string bonuschips{
	get{
		return (string)GET("bonuschips",string.Empty);
		}
	set{
		SET("bonuschips",value);
		}
	}
	
	
	/// <summary>
	/// The key literal, not the property name, selects the stored entry, so renaming a property
	/// without changing its literal keeps reading the old key.
	/// </summary>
	public string timelen{
	get{
		return (string)GET("timelen",string.Empty);
		}
	set{
		SET("timelen",value);
		}
	}
	
	public string name{
	get{
		return (string)GET("name",string.Empty);
		}
	set{
		SET("name",value);
		}
	}
	
	public string purpose{
	get{
		return (string)GET("purpose",string.Empty);
		}
	set{
		SET("purpose",value);
		}
	}
	
	public string pclass{
	get{
		return (string)GET("pclass",string.Empty);
		}
	set{
		SET("pclass",value);
		}
	}
	
	public string ptype{
	get{
		return (string)GET("ptype",string.Empty);
		}
	set{
		SET("ptype",value);
		}
	}
	
	public string porichips{
	get{
		return (string)GET("porichips",string.Empty);
		}
	set{
		SET("porichips",value);
		}
	}
	
	public string priceinfo{
	get{
		return (string)GET("priceinfo",string.Empty);
		}
	set{
		SET("priceinfo",value);
		}
	}
	
	public string state{
	get{
		return (string)GET("state",string.Empty);
		}
	set{
		SET("state",value);
		}
	}
	
	public string paykey{
	get{
		return (string)GET("paykey",string.Empty);
		}
	set{
		SET("paykey",value);
		}
	}
	
	public string symbol{
	get{
		return (string)GET("symbol",string.Empty);
		}
	set{
		SET("symbol",value);
		}
	}
	
	/// <summary>
	/// Amounts stay as text with no parsing here, so they must be converted before any arithmetic.
	/// </summary>
	public string money{
	get{
		return (string)GET("money",string.Empty);
		}
	set{
		SET("money",value);
		}
	}
	
	public string omoney{
	get{
		return (string)GET("omoney",string.Empty);
		}
	set{
		SET("omoney",value);
		}
	}
	
	public string icon{
	get{
		return (string)GET("icon",string.Empty);
		}
	set{
		SET("icon",value);
		}
	}
	
	public string payway{
	get{
		return (string)GET("payway",string.Empty);
		}
	set{
		SET("payway",value);
		}
	}
	
	public string upid{
	get{
		return (string)GET("upid",string.Empty);
		}
	set{
		SET("upid",value);
		}
	}
	
	public string type{
	get{
		return (string)GET("type",string.Empty);
		}
	set{
		SET("type",value);
		}
	}
	
	/// <summary>
	/// Dates are likewise plain strings, so any comparison with deaddate needs parsing first.
	/// </summary>
	public string buydate{
	get{
		return (string)GET("buydate",string.Empty);
		}
	set{
		SET("buydate",value);
		}
	}
	
	public string deaddate{
	get{
		return (string)GET("deaddate",string.Empty);
		}
	set{
		SET("deaddate",value);
		}
	}
	
	public string today{
	get{
		return (string)GET("today",string.Empty);
		}
	set{
		SET("today",value);
		}
	}
	
	public string productid{
	get{
		return (string)GET("productid",string.Empty);
		}
	set{
		SET("productid",value);
		}
	}
}
