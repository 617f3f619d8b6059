/*
 * Downloads an image, crops it to a centred square and shows it as a fading-in UITexture beside
 * this object. This object is then destroyed unless isReplace is set. Setting imageUrl cancels any
 * pending request and starts a new one, and the request id stays in urlId until the response
 * arrives or the object is destroyed. The MyPostion, MyRotate and MyScale setters override the
 * transform copied onto the new texture.
 */
using UnityEngine;

public class FPBitmap : MonoBehaviour,BGIRequestResult{
	
	private const int HTTP_TAG_GETIMAGE = 1;

	private string _imageUrl;
	public bool isReplace=false;
	
	private Vector3 _MyScale;
	private bool isManualScale = false;
	
    private Quaternion _MyRotate;
    private bool isManualRotate = false;
    private Vector3 _MyPostion;
    private bool isManualPostion = false;
    public bool isCach = false;
    private int urlId = -1;
	public void requestSuccessed(string responeStr, int requestTag){
		
	}
	
	
	public void requestFail(int requestTag){
		
	}
	
	
	public void requestSuccessedTexture(Texture texure, int requestTag){
		urlId = -1;
        // Images narrower than 10 pixels count as failed. "&debug=g" is appended and the request
        // retried once; a second narrow image is not retried.
        if (texure.width < 10)
        {
            Debug.LogWarning(texure.width);
            if (!_imageUrl.EndsWith("&debug=g"))
            {
                _imageUrl += "&debug=g";
                replaceImage();
            }
        }
        else
        {
            // The widget is created under this object and then moved to its parent, so it survives
            // if this object is destroyed below.
            UITexture ut = NGUITools.AddWidget<UITexture>(gameObject);
            ut.transform.parent = transform.parent;
            if (ut.material == null)
            {
                ut.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            }
            else
            {
                // Each widget gets its own material copy, so setting mainTexture does not change a
                // shared material.
                ut.material = new Material(ut.material);
            }

            Texture2D tex = cutTexture((Texture2D)texure);
            ut.material.mainTexture = tex;

            if (isManualPostion)
            {
                ut.transform.localPosition = _MyPostion;
            }
            else
            {
                ut.gameObject.transform.localPosition = this.transform.localPosition;
            }

            if (isManualRotate)
            {
                ut.transform.localRotation = _MyRotate;
            }
            else
            {
                ut.transform.localRotation = transform.localRotation;
            }

            if (isManualScale)
            {
                ut.transform.localScale = _MyScale;
            }
            else
            {
                ut.transform.localScale = transform.localScale;
            }

            ut.alpha = 0;
            if (gameObject != null)
            {
                if (!this.isReplace)
                {
                    // Destroy is deferred to the end of the frame, so gameObject.active can still
                    // be read on the next line.
                    Destroy(gameObject);
                }
                ut.gameObject.SetActive(gameObject.active);
            }
            TweenAlpha.Begin(ut.gameObject, 1, 1);
        }
	}
	public Vector3 MyScale{
		set{
			_MyScale = value;
			// Once set, the manual flag stays true; nothing in this class clears it.
			isManualScale = true;
		}
		get{
			return _MyScale;
			
		}	
	}
    public Quaternion MyRotate
    {
        set
        {
            _MyRotate = value;
            isManualRotate = true;
        }
        get
        {
            return _MyRotate;

        }
    }
    public Vector3 MyPostion
    {
        set
        {
            _MyPostion = value;
            isManualPostion = true;
        }
        get
        {
            return _MyPostion;

        }
    }
	public string  imageUrl{
		set{
			_imageUrl = value;
            if (imageUrl != null)
            {
                Debug.Log(imageUrl);
            }
            // Only the response to the newest URL is awaited.
            if (urlId != -1)
            {
                BGHttpRequest.cancelRequest(urlId);
                urlId = -1;
            }
			replaceImage();
		}
		get{
			return _imageUrl;
		}
	}
	public void reloadImage()
	{
			// Unlike replaceImage, this always passes the flag pair used when isCach is true, and
			// it does not cancel a pending request.
			isReplace = true;
		urlId = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, HTTP_TAG_GETIMAGE, 20f, false, false);
	}
	
	public void replaceImage()
	{
        if (isCach)
        {
            urlId = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, HTTP_TAG_GETIMAGE, 20f, false, false);
        }
        else
        {
            urlId = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, HTTP_TAG_GETIMAGE, 20f, true, true);
        }
	}
	
	public static Texture2D cutTexture(Texture2D tex) {

		int height = tex.height;
		
		int width = tex.width;
		
		int y = 0;
		
		int x = 0;

		// The shorter side becomes the square's edge; for example, a 200x100 texture gives a
		// 100x100 crop starting at (50, 0).
		if (height <= width) {
			
			y = height;
			
			x = height;
		} else {
			y = width;
			
			x = width;
		}
		Color[] pix = tex.GetPixels ((width - x) / 2, (height - y) / 2, x, y, 0);
		
		Texture2D result = new Texture2D (x, y, TextureFormat.ARGB32, false);


		result.SetPixels (0, 0, x, y, pix);
		
		result.Apply ();
		
		return result;
		
	}

	/// <summary>
	/// Uses the local x and y scale of targetReplace as the target width and height.
	/// </summary>
	public static Texture2D cutTexture(Texture2D tex,GameObject targetReplace){
		return cutTexture(tex,targetReplace.transform.localScale.x,targetReplace.transform.localScale.y);
	}
	public static Texture2D cutTexture(Texture2D tex,float width,float height){
		int height2 = tex.height;
		
		int width2 = tex.width;
		
		int y = 0;
		
		int x = 0;
		
		// Target aspect is height over width; for example, a 300x200 texture with target 100x50
		// gives a rate of 0.5 and a height of 150, so the crop is 300x150 from (0, 25).
		float baseRate = height / width;
		
		Debug.Log("key="+baseRate);
		int resultHeight = (int)(width2 * baseRate);
		
		int resultWidth = 0;
		
		// When the crop would be taller than the texture, the full height is kept and the width
		// narrowed instead; target 50x100 (rate 2) on a 300x200 texture gives a 100x200 crop from
		// (100, 0).
		if (resultHeight > height2) {
			resultWidth = (int) (height2 / baseRate);
			
			resultHeight = height2;
		} else {
			resultWidth = width2;
		}
		
		y = resultHeight;
		
		x = resultWidth;

		Color[] pix = tex.GetPixels ((width2 - x) / 2, (height2 - y) / 2, x, y, 0);
		
		Texture2D result = new Texture2D (x, y, TextureFormat.ARGB32, false);
		

		result.SetPixels (0, 0, x, y, pix);
		
		result.Apply ();
		// The source texture is destroyed here, so callers must not use tex afterwards; the
		// one-argument overload keeps it.
		Destroy(tex);
		return result;
		
	}
    private void OnDestroy()
    {
        // Cancels an outstanding download started by this component.
        if (urlId != -1)
        {
            BGHttpRequest.cancelRequest(urlId);
            urlId = -1;
        }
    }
}
