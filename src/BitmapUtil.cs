/*
 * Returns a new 10 by 10 RGBA32 texture with mipmaps enabled.
 */
using UnityEngine;

public static class BitmapUtil
{
    public static Texture2D draw(GameObject go)
    {
        Texture2D t = new Texture2D(10, 10, TextureFormat.RGBA32, true);
        return t;
    }
}
