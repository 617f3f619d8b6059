/*
 * Loads a remote image for a sprite. Setting imageUrl or calling reloadImage hides the UISprite on
 * this object and requests the image. The returned texture goes on a UITexture that is created
 * once as a sibling and reused on later loads. It is placed at this object's position with MyScale
 * and faded in. Clicking opens the user info panel for username.
 */
using UnityEngine;

public class BitmapUtils : MonoBehaviour ,BGIRequestResult{
	
	private const int HTTP_TAG_GETIMAGE = 1;

	public void requestSuccessed(string responeStr, int requestTag){
		
	}
	
	
	public void requestFail(int requestTag){
		
	}

	public void requestSuccessedTexture(Texture texure, int requestTag){
        // Responses that arrive while this object is disabled or inactive are dropped, which
        // leaves the sprite hidden.
        if (gameObject == null || !enabled || !gameObject.active)
        {
            return;
        }

		// The test is also true when ut has been destroyed, so a fresh widget is built in that
		// case.
		if(!ut){
			ut = NGUITools.AddWidget<UITexture>(gameObject);
			ut.transform.parent = gameObject.transform.parent;
			if (ut.material == null) {
				ut.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			}else{
				ut.material = new Material(ut.material);
			}
            
			ut.gameObject.layer = gameObject.layer;
		}
		
		ut.material.mainTexture = texure;
        ut.transform.localScale = MyScale;
			
		ut.gameObject.transform.localPosition = this.transform.localPosition;
		ut.alpha = 0;
		TweenAlpha.Begin(ut.gameObject, 1, 1, 0);
        TweenAlpha.Begin (gameObject, 1, 1, 0);
	}
	
	private string _imageUrl;
	public bool isReplace=false;
	
	public Vector3 MyScale;
	public string username;
	public UITexture ut;
	public string imageUrl{
		set{
			_imageUrl = value;
				replaceImage();
		}
		
		get{
			return _imageUrl;
		}
		
	}
	public void reloadImage()
	{
        if (!enabled)
        {
            return;
        }
		isReplace = true;
			
			//渐隐
			gameObject.GetComponent<UISprite> ().alpha = 0;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, HTTP_TAG_GETIMAGE, 20f, false, false);
	}
	
	public void replaceImage()
	{
        if (!enabled)
        {
            return;
        }
		//渐隐
		gameObject.GetComponent<UISprite> ().alpha = 0;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, HTTP_TAG_GETIMAGE, 20f, false, false);
	}


	//点击头像弹出个人信息小界面
	private void OnClick(){
        UserInfoPanel.newUserInfo(username, 0L);
    }
}
