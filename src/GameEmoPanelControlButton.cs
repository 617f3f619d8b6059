/*
 * Shows or hides every child of parentPanel and swaps the background between the open and closed
 * sprites; opening also asks GameEmoManager to refresh its buy button and grid.
 */
using UnityEngine;

public class GameEmoPanelControlButton : MonoBehaviour
{
    public UISprite backgroundSprite;
    public GameObject parentPanel;
    public bool isExpend;

    public void OnClick()
    {
        if (Base.IOS_IPAD || Base.PC)
        {
            // On iPad and PC a click toggles the panel; on iPhone it reapplies the current state.
            showPanel(!isExpend);
        }
        else if (Base.IOS_IPHONE) 
        {
            showPanel(isExpend);
        }
    }

    public void showPanel(bool isShow) 
    {
        isExpend = isShow;
        if (isShow)
        {
            backgroundSprite.spriteName = "gameScene_chatEmoOpen_button";
            //afficher les sprites enfant
            Transform iTransform = parentPanel.GetComponent<Transform>();
            foreach (Transform child in iTransform)
            {
                child.gameObject.SetActive(true);
               
            }
            // This object is set active in both branches, so it stays shown even if it is one of
            // the hidden children.
            gameObject.SetActive(true);

            //检查是否要显示购买按钮
            parentPanel.GetComponent<GameEmoManager>().showBuyButton();
        }
        else
        {
            backgroundSprite.spriteName = "gameScene_chatEmoClose_button";

            Transform iTransform = parentPanel.GetComponent<Transform>();
            foreach (Transform child in iTransform)
            {
                child.gameObject.SetActive(false);
            }
            gameObject.SetActive(true);
        }
    }
}
