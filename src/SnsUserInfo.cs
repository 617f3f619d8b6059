/*
 * Stores the user's friend lists, golds and level as ArrayLists under string keys in the
 * DependencyObject's GET/SET store, reached through one shared instance; each getter casts, so a
 * non-ArrayList under a key fails on read.
 */
using System.Collections;
using UnityEngine;
using obtarix.framework.data;


public class SnsUserInfo : DependencyObject {

	private static SnsUserInfo _instance = null;
	
	public SnsUserInfo() {
		// Each construction replaces the shared instance, so instance returns the latest one
		// built.
		_instance = this;
		init();
	}

	protected void init()
	{
		//gamefriends
		this.gameFriends = new ArrayList();

	}

	public static SnsUserInfo instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SnsUserInfo();
			}
			return _instance;
		}		
	}



	public ArrayList inGameFriends
	{
		get
		{
			return (ArrayList)GET("inGameFriends",null);
		}
		set
		{
			SET("inGameFriends", value);
		}
	}

	public ArrayList gameFriends
	{
		get
		{
			return (ArrayList)GET("gameFriends",null);
		}
		set
		{
			SET("gameFriends", value);
		}
	}

	public ArrayList olineGameFriends
	{
		get
		{
			return (ArrayList)GET("olineGameFriends",null);
		}
		set
		{
			SET("olineGameFriends", value);
		}
	}
	
	public ArrayList noGameFriends
	{
		get
		{
			return (ArrayList)GET("noGameFriends",null);
		}
		set
		{
			SET("noGameFriends", value);
		}
	}
	
	public ArrayList allNoGameFriends
	{
		get
		{
			return (ArrayList)GET("allNoGameFriends",null);
		}
		set
		{
			SET("allNoGameFriends", value);
		}
	}
	
	public ArrayList golds
	{
		get
		{
			return (ArrayList)GET("golds",null);
		}
		set
		{
			SET("golds", value);
		}
	}
	
	public ArrayList level
	{
		get
		{
			return (ArrayList)GET("level",null);
		}
		set
		{
			SET("level", value);
		}
	}
}
