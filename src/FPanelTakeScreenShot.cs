/*
 * Captures the whole screen as a PNG when clicked. The coroutine waits for the end of the frame,
 * copies the screen into a texture, encodes it and writes it to Screenshot.png in a per-platform
 * folder, replacing any earlier shot.
 */
using System.Collections;
using UnityEngine;
using System.IO;

public class FPanelTakeScreenShot : MonoBehaviour {

	public void takeShot(){
		
		StartCoroutine(shot());
	}
	
	
	public static IEnumerator shot()
	{
		// Screen pixels are read only after rendering has finished for this frame.
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		// Encode texture into PNG
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		var path = PngPath;
		File.WriteAllBytes(path, bytes);
	}
	
	public static string PngPath
	{
		get
		{
			string tempPath = null;
			
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On iPhone, drops the last five characters and then the last path segment before
				// appending Documents/.
				tempPath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
				tempPath = tempPath.Substring(0, tempPath.LastIndexOf('/')) + "/Documents/";
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				tempPath = Application.persistentDataPath + "/";
			}
			else
			{
				tempPath = Application.persistentDataPath + "/myResource/GameData/";
			}
			Debug.Log(tempPath);
			if (!Directory.Exists(tempPath))
			{
				Directory.CreateDirectory(tempPath);
			}
			return tempPath + "Screenshot.png";
		}
	}
	
	void OnClick(){
		takeShot();
	}
}
