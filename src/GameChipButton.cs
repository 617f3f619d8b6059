using  UnityEngine;

/// <summary>
/// A chip choice button. A click sends its index to the game chip manager while clicks are enabled.
/// setEnableClick stores that flag and changes the look. On iPad and PC a disabled chip turns its
/// sprite fully transparent. On iPhone it hides the parent during play, and otherwise shows the
/// disabled chip sprite.
/// </summary>
public class GameChipButton : MonoBehaviour {
    public delegate void Clicked (int index) ;
    public  int index;
    public  Clicked  clicked;
    private  bool isEnableClick=true;
    // Use this for initialization
    void Start () {
        clicked = new Clicked (InstancesInGame.objOnlyInGame.GetComponent<GameChipManager> ().chipButtonClicked);
    }
	
    void OnClick(){
        // Binds to the manager's handler if no delegate is set when clicked.
        if (clicked == null) {
            clicked = new Clicked (InstancesInGame.objOnlyInGame.GetComponent<GameChipManager> ().chipButtonClicked);
        }
        if (isEnableClick) {
            clicked (index);
        }
    }

    public void setEnableClick(bool inIsEnableClick,bool isGaming=false)
    {
        isEnableClick = inIsEnableClick;
        if (inIsEnableClick) {
            enableClick();
        }
        else{
            disableClick(isGaming);
        }
    }

    /// <summary>
    /// Shows or hides the whole button object.
    /// </summary>
    public void  showColor(bool isColor){
        if (isColor) {
            base.gameObject.SetActive(true);

        } else {
            base.gameObject.SetActive(false);
        }
    }

    public void  enableClick(){
        // The sprite name counts from one: index 0 uses "gameScene_chip1_button".
        BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().spriteName =  "gameScene_chip" + (index + 1) + "_button";
        if (Base.IOS_IPAD || Base.PC) {
            gameObject.GetComponent<UIButtonColor>().enabled = true;
            BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().alpha = 1f;  
        } else if (Base.IOS_IPHONE) {
            // On iPhone this shows the parent again, which disableClick hides during play.
            gameObject.transform.parent.gameObject.SetActive(true);
        }
    }

    public void  disableClick(bool isGaming = false){
        // The colour effect is turned off on every platform; only enableClick turns it back on,
        // and only on iPad and PC.
        gameObject.GetComponent<UIButtonColor>().enabled = false;
        if (Base.IOS_IPAD || Base.PC) {
            BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().alpha = 0f;
        } else if (Base.IOS_IPHONE) {
            if(isGaming){
                gameObject.transform.parent.gameObject.SetActive(false);
            }else{
                BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().spriteName = "gameScene_chipDisable";
            }
        }
    }
}
