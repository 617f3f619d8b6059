/*
 * Toggles the chat area between compact and enlarged. Enlarging shrinks the table to 0.82, moves
 * it up 60, swaps the sprites, moves the chat background up 50 and shows the chat manager. Going
 * back restores the positions taken in Start, then hides the chat.
 */
using  UnityEngine;

public class GameChatDetailButton : MonoBehaviour {
    public GameObject charAndPlayerListBackground;
    public GameObject tablePanel;
    public GameObject backgroundSprite;
    public bool isShowDetail;
    private Vector3 oldTablePos=new  Vector3(0,0,0);
    private Vector3 oldCharAndPlayerListBackgroundPos = new Vector3(0,0,0);
    // Use this for initialization
    void Start () {
        // These are taken once at start and are the positions the compact state returns to.
        oldTablePos = tablePanel.transform.localPosition;
        oldCharAndPlayerListBackgroundPos = charAndPlayerListBackground.transform.localPosition;
    }
	
    void  OnClick()            //   聊天 放大按钮
    {
        // Resumes any paused tweens on the table before new ones begin.
        iTween.Resume (tablePanel);
        if (isShowDetail) {
            isShowDetail = false;
            // iTween's default is switched to local only around these two calls, so the positions
            // count as local. It is then restored so other tweens are unaffected.
            iTween.Defaults.isLocal = true;
            iTween.ScaleTo (tablePanel, new Vector3 (1f, 1f, 1f), 0.5f);
            iTween.MoveTo (tablePanel, oldTablePos, 0.5f);
            iTween.Defaults.isLocal = false;
            
            charAndPlayerListBackground.GetComponent<UISprite> ().spriteName = "gameScene_chatSmall_bakcground";
            charAndPlayerListBackground.GetComponent<UISprite> ().MakePixelPerfect();
            backgroundSprite.GetComponent<UISprite>().spriteName = "gameScene_chatA_button";
            backgroundSprite.GetComponent<UISprite>().MakePixelPerfect();
            charAndPlayerListBackground.transform.localPosition = oldCharAndPlayerListBackgroundPos;

            GameObject.Find ("ChatBGameObject").GetComponent<HallGameChatManager> ().hide ();
        }else{
            isShowDetail = true;
            iTween.Defaults.isLocal = true;
            iTween.ScaleTo (tablePanel, new Vector3 (0.82f, 0.82f, 0.82f), 0.5f);
            // The 60 up is measured from the table's position when clicked.
            iTween.MoveTo (tablePanel, new Vector3 (tablePanel.transform.localPosition.x, tablePanel.transform.localPosition.y+60, tablePanel.transform.localPosition.z), 0.5f);
            iTween.Defaults.isLocal = false;
            
            
            charAndPlayerListBackground.GetComponent<UISprite> ().spriteName = "gameScene_chatBig_bakcground";
            charAndPlayerListBackground.GetComponent<UISprite> ().MakePixelPerfect ();
            // The 50 up is undone when shrinking, by restoring the saved position rather than
            // subtracting.
            charAndPlayerListBackground.transform.localPosition  = new Vector3( charAndPlayerListBackground.transform.localPosition.x, charAndPlayerListBackground.transform.localPosition.y+50, charAndPlayerListBackground.transform.localPosition.z );
            backgroundSprite.GetComponent<UISprite>().spriteName = "gameScene_chatB_button";
            backgroundSprite.GetComponent<UISprite>().MakePixelPerfect();
            GameObject.Find ("ChatBGameObject").GetComponent<HallGameChatManager> ().show ();
        }
        // The seat manager is given the new state after every toggle.
        InstancesInGame.objOnlyInGame.GetComponent<GamePlayerSeatManager>().changeNonePlayerTable(isShowDetail);
    }

}
