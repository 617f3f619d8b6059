/*
 * Holds one winner record as string properties kept through DependencyObject's GET and SET under
 * their own names, empty when unset; analyzeStarList fills one per JSON entry.
 */
using UnityEngine;
using obtarix.framework.data;
public class WinnerInfo:DependencyObject  {
		
	public string uid 
	{ get { return (string)GET( "uid" , string.Empty );  } set { SET( "uid" , value ); } }
	public string nickname 
	{ get { return (string)GET( "nickname" , string.Empty );  } set { SET( "nickname" , value ); } }	//昵称
	public string username 
	{ get { return (string)GET( "username" , string.Empty );  } set { SET( "username" , value ); } }	//用户名
	public string changes 
	{ get { return (string)GET( "changes" , string.Empty );  } set { SET( "changes" , value ); } }	//元宝数量
	public string time 
	{ get { return (string)GET( "time" , string.Empty );  } set { SET( "time" , value ); } }
		
	

}
