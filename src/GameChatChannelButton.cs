/*
 * A chat channel tab. A click passes channelIndex to the clicked delegate, and toNormal or
 * toSelected change its sprite, size and isEnabled. When no ChatBGameObject exists, Start leaves
 * the tab as it is; otherwise channel 1 starts selected.
 */
using  UnityEngine;

public class GameChatChannelButton : MonoBehaviour {
    public delegate void Clicked (int index);
    public enum ChannelType
    {
        PERSON = 0,
        PUBLIC=1,
        WORLD=2
    }
    public  int channelIndex;               //按钮  对应 聊天频道
    public  GameObject background;
    public Clicked clicked;
    public  bool  isEnabled = true;
    //选择按钮  是否可以再点击
    // Use this for initialization
    void Start () {
        if(  GameObject.Find ("ChatBGameObject")==null){
            return;
        }

        if (channelIndex == 1) {
            toSelected ();
        }
    }
	
    void OnClick ()
    {
        // clicked must be set before the first click, because it is invoked without a null check.
        clicked(channelIndex);
    }

    public void toNormal ()
    {
        background.GetComponent<UISprite>().spriteName = "gameScene_ChatChannel_N";
        background.transform.localScale = new Vector3(47,24,0);
        background.GetComponent<UISprite> ().MakePixelPerfect ();
        isEnabled = true;
    }

    public void toSelected ()
    {
        background.GetComponent<UISprite>().spriteName = "gameScene_ChatChannel_S";
        background.transform.localScale = new Vector3(59,24,0);
        background.GetComponent<UISprite> ().MakePixelPerfect ();
        // A selected tab reports isEnabled false, which marks it as not clickable again.
        isEnabled = false;
    }
}
