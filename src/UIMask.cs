/*
 * mask instantiates the MaskPanel prefab and clips it to width by height around the origin. It
 * then adds a texture widget showing texture and returns the panel.
 */
using UnityEngine;

public class UIMask : MonoBehaviour {

    public static GameObject mask(Texture texture, int width, int height)
    {
        GameObject maskPanel = (GameObject)GameObject.Instantiate(Resources.Load("MaskPanel"));
        maskPanel.GetComponent<UIPanel>().clipRange = new Vector4(0 ,0, width, height );
        UITexture tex = NGUITools.AddWidget<UITexture>(maskPanel);
        tex.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        tex.material.mainTexture = texture;
        return maskPanel;
    }
}
