/*
 * One feedback row: assigning content writes the label text and, for the Ask or Answer type, sets
 * the matching icon sprite. MaxHeight copies the label's vertical scale every frame.
 */
using UnityEngine;

public class FPQuestionItemDr : MonoBehaviour {

    public enum FeedType { Ask, Ansewer,none }
    public UISysFontLabel ContentLabel;
    public UISprite Icon;
    private string _content;
    private FeedType _feedType;

    private float _MaxHeight;

    public float MaxHeight
    {
        get { return _MaxHeight; }
        set { _MaxHeight = value; }
    }

    void Update()
    {
        // Updated only here, once per frame, so a read made right after the row is spawned can
        // still return 0.
        MaxHeight = ContentLabel.transform.localScale.y;
    }

    public FeedType feedType{
        get { return _feedType; }
        set { _feedType = value; }
    }
    public string content
    {
        get { return _content; }
        set { 
            _content = value;
            ContentLabel.Text = _content;
            // feedType must already be set; with none, the icon is left unchanged.
            if (feedType == FeedType.Ask)
            {
                changeSprite(Icon, Icon.atlas, "fPanel_support_problem");
            }
            else if(feedType==FeedType.Ansewer)
            {
                changeSprite(Icon, Icon.atlas, "fPanel_support_reply");
            }
                }
    }

    public void changeSprite(UISprite spr, UIAtlas atlas, string spriteName)
    {
        spr.atlas = atlas;
        spr.spriteName = spriteName;
        spr.MakePixelPerfect();
    }
}
