/*
 * Static logging helpers that write plain text, or a byte array as hex digits, to the Unity
 * console.
 */
using UnityEngine;

public static class Debuger
{
    static GameIPHONEMessageShowBoard tmpMsgBoard;

    public static void log(string data) 
    {
        MonoBehaviour.print(data);
    }

    public static void log(byte[] data)
    {
        string rsp = string.Empty;
        Debug.Log(data + "");
        for (int i = 0; i < data.Length; i++)
         {
             // Hex digits are not zero-padded, so 0x0A prints as "a" and 0xFF as "ff".
             rsp += System.Convert.ToString(data[i],16) + " ";
         }
         Debug.Log(data.Length + rsp);
    }
}
