/*
 * Builds a Hashtable from alternating key, value arguments.
 */
using UnityEngine;
using System.Collections;

public static class DataUtil
{
	//Hashtable辅助类
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length/2);
		// With an odd count the last argument is dropped after the warning, so Hash("a", 1, "b")
		// gives {"a": 1}. Hashtable.Add throws on a repeated key.
		if (args.Length %2 != 0) {
			Debug.LogWarning("Tween Error: Hash requires an even number of arguments!");
			for(int i = 0; i <= args.Length-2;){
				hashTable.Add(args[i], args[i+1]);
				i = i +2;
			}
			return hashTable;
		}else{
			for(int i = 0; i <= args.Length-1;){
				hashTable.Add(args[i],args[i+1]);			
				i = i +2;
			}
			return hashTable;
		}	
	}
}
