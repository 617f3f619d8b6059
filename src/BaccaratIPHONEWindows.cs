/*
 * On click, moves windowsPanel, if assigned, to (0, 0, -200); with isJustForBaccaratIphone set it
 * also runs closePopListButton's board-toggle click.
 */
using UnityEngine;

public class BaccaratIPHONEWindows : MonoBehaviour
{
    public GameObject windowsPanel;
    public bool isJustForBaccaratIphone;

    void OnClick()
    {
        if (windowsPanel != null)
        {
            windowsPanel.transform.localPosition = new Vector3(0,0,-200);
        }
      
        if (isJustForBaccaratIphone)
        {
            GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
        }
    }
}
