/*
 * Drives one inbox row: assigning fpEmail fills the title, sender and date, requests the sender's
 * avatar and picks a badge sprite from the email's read state and attached golds. The Look and
 * Reply buttons hand the same email to the read view or the write tab. Look also passes on the
 * badge and the row's avatar texture, so the read view can show them and later remove the badge.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FPEmailItemDriver : MonoBehaviour {
	public const int FPEmailStateNRNG = 0;
	public const int FPEmailStateYRNG = 1;
	public const int FPEmailStateYRYG = 3;
	public GameObject WriteEmailTab;
	public GameObject LookEmailObj;
	public GameObject InboxList;

	private FPEmail _fpEmail;
	public UILabel title;
	public UILabel dateinfo;
    private UIFilledSprite FP_Email_noGolds_noread;

	/// <summary>
	/// Checking the write tab's UICheckbox switches to that tab, and the write tab is given this
	/// row's email.
	/// </summary>
	public void ButtonReplyOnClick(){
		UICheckbox checkbox = WriteEmailTab.GetComponent<UICheckbox>();
		checkbox.isChecked = true;
		WriteEmailTab.GetComponent<FPWriteEmailTabDriver>().fpEmail = _fpEmail;
	}
	
	public void ButtonLookOnClick(){
		InboxList.SetActive(false);
        LookEmailObj.SetActive(true);
		FPEmailReadDriver emailReadDriver = LookEmailObj.GetComponent<FPEmailReadDriver>();
		emailReadDriver.fpEmail = _fpEmail;
        
        string id = string.Empty;
        // The public golds field is overwritten on every Look click. Zero or negative golds remove
        // the badge. Positive golds show it as FP_Email_not_getG and hand it to the read view,
        // whose GetEmailGolds destroys it.
        golds = System.Convert.ToInt64(fpEmail.golds);
        if (golds == 0) {

            if (FP_Email_noGolds_noread != null) {
                Debug.LogWarning("FP_Email_noGolds_noread is not null");
                Destroy(FP_Email_noGolds_noread.gameObject);
            } else {
                Debug.LogWarning("FP_Email_noGolds_noread is null");
            }
            
        } else if (golds > 0) {
            id = "FP_Email_not_getG";
            if (FP_Email_noGolds_noread != null) {
                FP_Email_noGolds_noread.gameObject.SetActive(true);
                emailReadDriver.FP_Email_noGolds_noread = FP_Email_noGolds_noread;
            }
            
        } else {
            if (FP_Email_noGolds_noread != null) {
                Destroy(FP_Email_noGolds_noread.gameObject);
            }
        }
        if (FP_Email_noGolds_noread != null) {
            changeSprite(FP_Email_noGolds_noread, FP_Email_noGolds_noread.atlas, id);   
        }
        
        // The row's avatar is passed on as a texture, not reloaded; the read view's profileTexture
        // builds its own widget from it.
        if (transform.FindChild("Texture") != null) {
            UITexture dpTexture = transform.FindChild("Texture").GetComponent<UITexture>();
            if (dpTexture != null) {
                emailReadDriver.profileTexture = dpTexture.material.mainTexture;
            }
        }
        
	}

    public FPEmail fpEmail {
        set {
            _fpEmail = value;
            UIFilledSprite DefaultProfile = transform.FindChild("DefaultProfile").GetComponent<UIFilledSprite>();
            FP_Email_noGolds_noread = transform.FindChild("FP_Email_noGolds_noread").GetComponent<UIFilledSprite>();
            
            int state = System.Convert.ToInt32(fpEmail.state);
            long golds = System.Convert.ToInt64(fpEmail.golds);
            string id = "FP_Email_noGolds_noread";

            FP_Email_noGolds_noread.gameObject.SetActive(true);
            // state and golds are parsed from strings. For example, state "1" with golds "500"
            // gives FP_Email_not_getG, while state "1" with golds "0", state 3 or any other pair
            // destroys the badge. Destroy waits until the end of the frame, so changeSprite below
            // still reaches the badge.
            if (state == 0 && golds == 0) {
                id = "FP_Email_noGolds_noread";
                FP_Email_noGolds_noread.gameObject.SetActive(true);
            } else if (state == 0 && golds > 0) {
                id = "FP_Email_HasGold_noread";
                FP_Email_noGolds_noread.gameObject.SetActive(true);
            } else if (state == 1 && golds == 0) {
                Destroy(FP_Email_noGolds_noread.gameObject);
            }else if (state == 1 && golds > 0) {
                id = "FP_Email_not_getG";
                FP_Email_noGolds_noread.gameObject.SetActive(true);
            } else if (state == 3) {
                Destroy(FP_Email_noGolds_noread.gameObject);
            } else {
                Destroy(FP_Email_noGolds_noread.gameObject);
            }
            
            changeSprite(FP_Email_noGolds_noread, FP_Email_noGolds_noread.atlas, id);
            
            title.text = fpEmail.title;
            dateinfo.text = fpEmail.nickname + "  " + FPDateUtils.getMyDate("yyyy-MM-dd hh:mm:ss", fpEmail.sendtime);
            
            FPBitmap dpBtimap = transform.FindChild("DefaultProfile").GetComponent<FPBitmap>();
            // The avatar URL is the avatar base URL followed directly by the sender's username.
            dpBtimap.imageUrl = Configs.HttpServerAvatarUrl + fpEmail.username;  
        }
        get {
            return _fpEmail;
        }
    }
	/// <summary>
	/// MakePixelPerfect resizes the widget to the new sprite's own pixel size.
	/// </summary>
	public static void changeSprite(UIFilledSprite spr, UIAtlas atlas, string spriteName)
	{
		spr.atlas = atlas;
		spr.spriteName = spriteName;
		spr.MakePixelPerfect();
	}
	
	public long golds;
}
