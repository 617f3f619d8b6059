/*
 * Shows one email in full and handles reading its body, taking its attached golds and deleting it.
 * Assigning fpEmail requests the body right away. Each request carries a tag for content, get
 * golds or delete, and the tag routes the response to setEmailConten, dealGetGoldsMsg or the
 * delete cleanup. Deleting goes through a warning dialog whose Sure button calls alertSureOnClick.
 * The badge sprite and avatar texture are handed in by the inbox row.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPEmailReadDriver : MonoBehaviour, BGIRequestResult {
	public const int FPEmailContent = 0x03;
	public const int FPEmailGetGolds = 0x06;
	public const int FPEmailDel = 0x07;
	public FPEmail _fpEmail;
	public GameObject emailContentObj;
	public GameObject emailContentGrid;
	public GameObject inboxTab;
	public GameObject WriteEmailTab;
	public GameObject LookEmailObj;
    public UIFilledSprite FP_Email_noGolds_noread;

    private Texture _profileTexture;

	void BGIRequestResult.requestSuccessed(string responeStr,int requestTag){
		if(requestTag==FPEmailContent ){
		    Debug.Log(responeStr);
		    setEmailConten(responeStr);
		} else if (requestTag == FPEmailGetGolds) {
            dealGetGoldsMsg(responeStr);
        } else if (requestTag == FPEmailDel) {
            // After a delete, the labels are blanked, the inbox drops this email through
            // refreshNative, and the read view hides itself.
            cleanData();
            inboxTab.GetComponent<FPInboxDriver>().refreshNative(fpEmail);
            gameObject.SetActive(false);
        }
	}
	
	void BGIRequestResult.requestFail(int requestTag){
		// Only content failures are logged; failed gold or delete requests leave the view
		// unchanged.
		if(requestTag==FPEmailContent){
		    Debuger.log("FPEmail get content  fail!" + fpEmail.pid);
		}
	}

	void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag){
	}

	public FPEmail fpEmail {
		set {
			_fpEmail = value; downLoadContent();
		}
		get {
			return _fpEmail;
		}
	}

    /// <summary>
    /// Replaces any existing Texture child with a new UITexture placed over DefaultProfile. It
    /// takes the same parent and scale, the same x and y, z -55 and one depth higher, then fades
    /// from alpha 0 to 1 over one second. The material is copied, or created with the
    /// Unlit/Transparent Colored shader, so setting mainTexture does not change a material that
    /// other widgets share.
    /// </summary>
    public Texture profileTexture {
        set {
            _profileTexture = value;
            UIFilledSprite profileImage = transform.FindChild("DefaultProfile").GetComponent<UIFilledSprite>();
            if (profileImage == null) {
                Debug.LogWarning("profileImage is null");
            } else {
                Debug.LogWarning("profileImage is not null");
            }
            
            if (transform.FindChild("Texture") != null) {
                Destroy(transform.FindChild("Texture").gameObject);
            }
            UITexture profileTexture = NGUITools.AddWidget<UITexture>(gameObject);
            profileTexture.transform.parent = profileImage.transform.parent;
            if (profileTexture.material == null) {
                profileTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            } else {
                profileTexture.material = new Material(profileTexture.material); 
            }
            profileTexture.material.mainTexture = _profileTexture;
            profileTexture.transform.localScale = profileImage.transform.localScale;
            profileTexture.gameObject.transform.localPosition = new Vector3(profileImage.transform.localPosition.x, profileImage.transform.localPosition.y, -55);
            profileTexture.alpha = 0;
            profileTexture.depth = profileImage.depth + 1;
            TweenAlpha.Begin(profileTexture.gameObject, 1.0f, 1);
        }
        get {
            return _profileTexture;
        }
    }
	
	public void EmailReadReplyOnClick(){
		UICheckbox checkbox = WriteEmailTab.GetComponent<UICheckbox>();
		checkbox.isChecked = true;
		LookEmailObj.SetActive(false);
		WriteEmailTab.GetComponent<FPWriteEmailTabDriver>().fpEmail = _fpEmail;
		
	}

	public void downLoadContent(){
		// The body is fetched by pid; the title, sender and golds come from fpEmail itself.
		string url = Configs.HttpServerUrl+"/main/mail.php?sessionKey="+UserData.sessionKey+"&ac=read&pid="+fpEmail.pid;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPEmailContent,20,false,false);
	}
	/* "read":{"ps":"im @¥%…―™*qaz!…@#$%^&*(45656"} */
	public void setEmailConten(string emailContent){
		UILabel EmailTitle = transform.FindChild("EmailTitle").GetComponent<UILabel>();
		UILabel EmailUserAndDate = transform.FindChild("EmailUserAndDate").GetComponent<UILabel>();
		UILabel EmailContentlable = emailContentObj.GetComponent<UILabel>();
		UILabel EmailExtraGolds = transform.FindChild("EmailExtraGolds").GetComponent<UILabel>();
		
		EmailTitle.Text = fpEmail.title;
		EmailExtraGolds.Text = fpEmail.golds;
		EmailUserAndDate.Text = fpEmail.nickname + "  " + FPDateUtils.getMyDate("yyyy-MM-dd hh:mm:ss", _fpEmail.sendtime);
		EmailContentlable.Text = analyzeEmailContent(emailContent);
		// Repositioning the grid lets it lay out again after the body label's text changes.
		emailContentGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Expects a JSON object holding read.ps and returns that string. A response without read.ps
	/// throws rather than returning empty.
	/// </summary>
	public string analyzeEmailContent(string content){
		Hashtable hash = MiniJSON.jsonDecode(content) as Hashtable;
		return ((Hashtable)hash["read"]) ["ps"].ToString();
	}
	
	public void delEmailOnClick(){
		// The Sure button of this warning sends alertSureOnClick to this object, so the delete
		// request only goes out after confirmation.
		GameObject alertDialog = FPAlertDialog.show(gameObject, "alertSureOnClick", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("besure"));
		Vector3 v = alertDialog.transform.localPosition;
		v.z = -600.0f;
		alertDialog.transform.localPosition = v;
	}
	
	public void alertSureOnClick(){
		Debug.Log("i am alertSureOnClick!  wonderful!");
		// pids is sent as a bracketed list holding just this email's pid, for example pids=[42].
		string url = Configs.HttpServerUrl+"/main/mail.php?sessionKey="+UserData.sessionKey+"&ac=delete&pids=["+fpEmail.pid+"]";
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPEmailDel,20,false,false);
	}
	
	public void GetEmailGolds(){
        
        Debug.Log("GetEmailGolds");

        // golds is compared as a string, so only exactly "0" counts as having no golds.
        if (fpEmail.golds == "0") {
            FPAlertDialog.show(gameObject,"success", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("nochip"));
            return;
        }

		string url = Configs.HttpServerUrl+"/main/mail.php?sessionKey="+UserData.sessionKey+"&ac=getgolds&pid="+fpEmail.pid;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPEmailGetGolds,20,false,false);
        
        // The badge is removed as soon as the request is sent, before the server answers.
        if (FP_Email_noGolds_noread != null) {
            Destroy(FP_Email_noGolds_noread.gameObject);
            FP_Email_noGolds_noread = null;
        }

	}

	/// <summary>
	/// An empty response is ignored. For status "0", the player's chips are updated, the label
	/// and golds show "0". Statuses "1" and "2" show messages, and any other status is
	/// silent.
	/// </summary>
	public void dealGetGoldsMsg (string responeStr) {
		if (responeStr == string.Empty) {
			return;
		}

		Hashtable hash = (Hashtable)MiniJSON.jsonDecode (responeStr);
		string golds = hash["golds"].ToString ();
		string usergolds = hash["usergolds"].ToString ();
		string status = hash ["status"].ToString ();
		if (status == "0") {
		   string desc =  string.Format(LangPack.getLang("get_bank_chips_ok"), golds, usergolds);
		   // The player's balance is replaced by usergolds, not added to. With golds "500" and
		   // usergolds "1500", the player ends with 1500 and this email's golds become "0".
		   HallInfo.instance.player.golds = System.Convert.ToInt64 (usergolds);
		   transform.FindChild("EmailExtraGolds").GetComponent<UILabel>().Text = "0";
		   fpEmail.golds = "0";
		   FPAlertDialog.show(gameObject,"success", FPAlertDialog.AlertStyle.Message,desc);
		} else if (status == "1") {
		   FPAlertDialog.show(gameObject,"success", FPAlertDialog.AlertStyle.Message,LangPack.getLang("failfindemail"));
		} else if (status == "2") {
		   FPAlertDialog.show(gameObject,"success", FPAlertDialog.AlertStyle.Message,LangPack.getLang("getonce"));
		}
	}

	/// <summary>
	/// Resets the view's labels, with golds set to "0" and the rest to empty.
	/// </summary>
	public void cleanData() {
		UILabel EmailTitle = transform.FindChild("EmailTitle").GetComponent<UILabel>();
		UILabel EmailUserAndDate = transform.FindChild("EmailUserAndDate").GetComponent<UILabel>();
		UILabel EmailContentlable = emailContentObj.GetComponent<UILabel>();
		UILabel EmailExtraGolds = transform.FindChild("EmailExtraGolds").GetComponent<UILabel>();
		
		EmailTitle.Text = string.Empty;
		EmailExtraGolds.Text = "0";
		EmailUserAndDate.Text = string.Empty;;
		EmailContentlable.Text = string.Empty;
	}
}
