/*
 * Switches the bet history view between the bead plate road and the big road. Update applies the
 * two flags to the panels' children on every frame. The big road opens only for players with a
 * nonzero vip. Any other player gets a prompt, and the bead plate checkbox is checked again.
 */
using  GardeVio.PelteNo;
using  UnityEngine;

public class GameBetInfoTabBtn : MonoBehaviour {
    public GameObject beadPlateRoadPanel;
    public GameObject bigRoadPanel;
    public UICheckbox beadPlateRoadCheckBox;
    public  GameObject  parentPanel ;

    private bool isShowBeadPlateRoad = false;
    private bool isShowBigRoad = false;

    void Awake()
    {
        // Logs the object's name if any inspector reference is missing.
        if (!beadPlateRoadPanel || !bigRoadPanel || !beadPlateRoadCheckBox ||!parentPanel)
        {
            Debug.LogError("" + gameObject.name);
        }
    }
    void Start () {
        NGUITools.SetActiveChildren(beadPlateRoadPanel, false);
        NGUITools.SetActiveChildren(bigRoadPanel, false);
        ShowBeadPlateRoadPanel();
    }
	 
    void Update () {
        if (isShowBeadPlateRoad)
        {
            NGUITools.SetActiveChildren(beadPlateRoadPanel, true);
            // The big road is shown or hidden through its parent's children, and the bead plate
            // through its own children.
            NGUITools.SetActiveChildren(bigRoadPanel.transform.parent.gameObject, false);
        }

        if (isShowBigRoad)
        {
            NGUITools.SetActiveChildren(bigRoadPanel.transform.parent.gameObject, true);
            NGUITools.SetActiveChildren(beadPlateRoadPanel, false);
        }
    }

    void ShowBeadPlateRoadPanel()
    {
        isShowBeadPlateRoad = true;
        isShowBigRoad = false;
    }

    void ShowBigRoadPanel()
    {
        if (HallInfo.instance.player.vip != 0)
        {
            isShowBigRoad = true;
            isShowBeadPlateRoad = false;
        }
        else
        {
            ShowPrompt();
            // Puts the tab selection back on the bead plate, since the big road was refused.
            beadPlateRoadCheckBox.isChecked = true;
        }
    }

    void ShowPrompt(){
        // iPad and PC show the message inside parentPanel; iPhone uses its own board.
        if (Base.IOS_IPAD || Base.PC) {
            GameMessageBoxBuilder.show(parentPanel, LangPack.getLang("see_big_road_need_vip", ""));
        } else if (Base.IOS_IPHONE) {
            GameIPHONEMessageShowBoard.showBoard (LangPack.getLang("see_big_road_need_vip", ""));
        }
    }
}
