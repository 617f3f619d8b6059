/*
 * Shows one gold-ranking row: ShowItem fills the formatted gold and nickname labels and requests
 * the player's avatar image. When the texture arrives, PaintAvatar replaces the Profile
 * placeholder with a fading-in UITexture. It then shows the VIP flag when vip is above zero.
 */
using GardeVio;
using UnityEngine;
using GardeVio.PelteNo;


public class FPanelFriendGoldRankItem : MonoBehaviour,BGIRequestResult
{

   

    public UILabel golds;
    public UISysFontLabel nickname;
  

    public UISprite vipFlag;

    private FriendInfo info;

    private const int avatarTag = 1;

    private void Awake()
    {
        vipFlag.gameObject.SetActive(false);
    }

    public void ShowItem(FriendInfo info)
    {
        this.info = info;
        if (info != null)
        {
            this.golds.Text = NumberUtil.formatLongNumber(this.info.golds);
            this.nickname.Text = this.info.nickname;
           BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl + this.info.username, avatarTag, 20f, false, false);
        }
    }

    /// <summary>
    /// Copies the placeholder's parent, scale, position and depth onto a new UITexture, then
    /// destroys the placeholder. The UITexture gets its own material instance, so setting
    /// mainTexture does not change other rows that share a material.
    /// </summary>
    void PaintAvatar(Texture texture)
    {
        UIFilledSprite frame = transform.FindChild("Profile").GetComponent<UIFilledSprite>();
        UITexture uitexture = NGUITools.AddWidget<UITexture>(this.gameObject);
        uitexture.transform.parent = frame.transform.parent;
        if (uitexture.material == null)
        {
            uitexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        }
        else{
            uitexture.material = new Material(uitexture.material);
        }
        uitexture.material.mainTexture = texture;
        uitexture.transform.localScale = frame.transform.localScale;
        uitexture.gameObject.transform.localPosition = frame.transform.localPosition;
        // Starts fully transparent and tweens alpha to 1 over one second.
        uitexture.alpha = 0;
        uitexture.depth = frame.depth;
        Destroy(frame.gameObject);
        TweenAlpha.Begin(uitexture.gameObject, 1, 1f);
        vipFlag.gameObject.SetActive(info.vip > 0);
    }

    public void requestSuccessed(string responeStr, int requestTag)
    {
     
    }

    public void requestSuccessedTexture(Texture texture, int requestTag)
    {
        if (requestTag == avatarTag)
        {
            PaintAvatar(texture);
        }
    }

    public void requestFail(int requestTag)
    {
       
    }
}
