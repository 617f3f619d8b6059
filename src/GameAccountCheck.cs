/*
 * Holds a static account region flag, which is NONE until assigned, together with account-check
 * and scene-switch entry points.
 */
using UnityEngine;

public static class GameAccountCheck
{
	public static AccountType accountType = AccountType.NONE;
		
	public enum AccountType{
		NONE,//本能状态，未赋值
		CHINA,
		OTHER,
	}
	
	public static void checkAccountLocal(){
	}
	
	public static void switchToScene(string json){
	}
	
}
