/*
 * Fills one player row. SetInfo sets the name, chip count and VIP mark, keeps the username and
 * requests that user's avatar, which requestSuccessedTexture then shows as a UITexture over the
 * avatar sprite.
 */
using UnityEngine;

public class PartBanderItem : MonoBehaviour, BGIRequestResult {
    public GameObject nameLabel;
    public GameObject chipsLabel;
    public GameObject vipSprite;
    public GameObject avator;

    string username;
    UITexture ut;
    /// <summary>
    /// Reset by SetInfo, so each new player gets its own retry.
    /// </summary>
    bool retried;

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {

    }

    void BGIRequestResult.requestFail(int requestTag) {
        // A failed avatar download is requested again once with the same URL.
        if (!retried) {
            retried = true;
            freshDownloadHeadImage();
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {

        if (ut == null) {
            // The UITexture is created on the first success only and reused after that.
            ut = NGUITools.AddWidget<UITexture>(avator);
        }
        ut.transform.parent = avator.transform.parent;
        ut.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        ut.material.mainTexture = FPBitmap.cutTexture((Texture2D)texure, base.gameObject);
        ut.transform.localScale = new Vector3(50, 50, 1);
        ut.GetComponent<UITexture>().pivot = UIWidget.Pivot.Left;
        // Placed at the sprite's x and y with z -5 and one depth above it, so it draws on top; it
        // starts at alpha 0 and fades to 1 over one second.
        ut.transform.localPosition = new Vector3(avator.transform.localPosition.x, avator.transform.localPosition.y, -5);
        ut.alpha = 0f;
        ut.depth = avator.GetComponent<UISprite>().depth + 1;
        TweenAlpha.Begin(ut.gameObject, 1.0f, 1f);
    }

    // Use this for initialization
    void Start() {
    }

    public void SetInfo(string name, long chips, bool vip, string username) {
        nameLabel.GetComponent<UISysFontLabel>().Text = name;
        chipsLabel.GetComponent<UILabel>().text = NumberUtil.formatAddDou(chips.ToString()) + Localization.instance.Get("chip");
        vipSprite.SetActive(vip);
        this.username = username;
        retried = false;
        freshDownloadHeadImage();
    }

    /// <summary>
    /// 头像下载
    /// </summary>
    public void freshDownloadHeadImage() {
        string url = Configs.HttpServerAvatarUrl + username;
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, url, 1, 20f, true, true);
    }
}
