/*
 * Downloads an image from a URL and shows it on this object's UITexture in place of a placeholder
 * object. downLoadStart runs the coroutine, which on success gives the texture a new material,
 * copies the placeholder's local transform and destroys the placeholder. OnDestroy frees the
 * created material and texture.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class FPDownLoadPic : MonoBehaviour {

	private Material mMat;
	private Texture2D mTex;
	
	public GameObject uiFilledSpriteObj;
	
	public void downLoadStart(string url)
	{
		StartCoroutine(downLoadRoutine(url));
	}

	private System.Collections.IEnumerator downLoadRoutine(string url)
	{
	    Debug.LogWarning(url);

		WWW www = new WWW(url);	
		yield return www;
		mTex = www.texture;
		if(mTex != null)
		{
			UITexture uiTexture = GetComponent<UITexture>();
			if(uiTexture.material == null)
			{
				mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
			}	
			else
			{
				// Copies the assigned material so setting mainTexture below leaves the original
				// material unchanged.
				mMat = new Material(uiTexture.material);
			}
			uiTexture.material = mMat;
			mMat.mainTexture = mTex;
			uiTexture.transform.localPosition = uiFilledSpriteObj.transform.localPosition;
			uiTexture.transform.localRotation = uiFilledSpriteObj.transform.localRotation;
			uiTexture.transform.localScale = uiFilledSpriteObj.transform.localScale;
			
			Destroy(uiFilledSpriteObj);	
		}
		www.Dispose();
	}
	
	void OnDestroy()
	{
		if(mMat != null)
		{
			Destroy(mMat);	
		}
		if(mTex != null)
		{
			Destroy(mTex);	
		}
	}
}
