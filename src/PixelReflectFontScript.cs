using UnityEngine;

/// <summary>
/// Holds a label reference for font display; no behaviour yet.
/// </summary>
public class PixelReflectFontScript : MonoBehaviour {
	public UILabel title;

	public PixelReflectFontScript() {
	}

	// Use this for initialization
	public void Start () {
	}
}
