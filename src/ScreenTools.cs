/*
 * Scales coordinates laid out for a base resolution, 1024 by 768 unless changed, to the current
 * screen. Example: x 512 on a 1920-wide screen gives 960.
 */
using UnityEngine;

public class ScreenTools : MonoBehaviour {

	static int _baseWidth = 1024;
	static int _baseHeight = 768;

	public static void setBaseWidth(int width)
	{
		_baseWidth = width;
	}

	public static void seBaseHeight(int height)
	{
		_baseHeight = height;
	}

	public static float getLocalX(float x)
	{
		return (x / _baseWidth) * Screen.width;
	}

	public static float getLocalY(float y)
	{
		return (y / _baseHeight) * Screen.height;
	}

}
