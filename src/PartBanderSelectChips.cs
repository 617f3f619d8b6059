/*
 * Lets the player pick how many chips to commit. Start refuses when the player is the current
 * banker. Otherwise it either starts the amount at minPartChip with the slider and buttons shown,
 * or shows a recharge prompt when chip is below minPartChip. The buttons move currChips by 100,000
 * and the slider sets it from golds in steps of 10,000. OnClickApply sends the amount or opens a
 * recharge panel, depending on whether the slider is visible, and the selector is then destroyed.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class PartBanderSelectChips : MonoBehaviour {
    private const long offChips = 100000;
    private const long sliderOffChips = 10000;
    public GameObject chipsLabel;
    public GameObject slider;
    public GameObject addBtn;
    public GameObject subBtn;
    public GameObject btnLabel;


    public GameObject info;

    long currChips;

    GameChipManager chipManager;
    BaccaratChipManager baccaratChipManager;
	// Use this for initialization
	void Start () {
        // One of the two managers is expected on GameSceneManager; OnClickApply reads the
        // GameChipManager when it is present, else the BaccaratChipManager.
        GameObject sceneManager = GameObject.Find("GameSceneManager");
        chipManager = sceneManager.GetComponent<GameChipManager>();
        baccaratChipManager = sceneManager.GetComponent<BaccaratChipManager>();

        // The panel is destroyed in this case on every platform, but the message shows only on
        // iPhone or iPad.
        if (GamePlayerData.GetInstance().bankerPlayer != null && GamePlayerData.GetInstance().bankerPlayer.uid == HallInfo.instance.player.uid) {
            if (Base.IOS_IPHONE) {
                GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beBankerFaild2", string.Empty));
            } else if (Base.IOS_IPAD) {
                GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("beBankerFaild2", string.Empty));
            }
            DestroyImmediate(this.gameObject);
            return;
        }

        if (HallInfo.instance.player.chip >= HallInfo.instance.currentRoomInfo.minPartChip) {
            currChips = HallInfo.instance.currentRoomInfo.minPartChip;
            // The slider shows currChips as a fraction of golds, e.g. 200,000 of 1,000,000 gives
            // 0.2.
            slider.GetComponent<UISlider>().sliderValue = (float)(currChips) / HallInfo.instance.player.golds;
            chipsLabel.GetComponent<UILabel>().text = Localization.instance.Get("part_label_chuci") + NumberUtil.formatAddDou(HallInfo.instance.currentRoomInfo.minPartChip.ToString());
            btnLabel.GetComponent<UILabel>().text = Localization.instance.Get("part_btn_chuci");
            info.SetActive(false);
        } else {
            chipsLabel.GetComponent<UILabel>().text = Localization.instance.Get("part_label_lesschip");
            info.GetComponent<UILabel>().text = string.Format(Localization.instance.Get("part_label_rech"), NumberUtil.formatLongNumber(HallInfo.instance.currentRoomInfo.minPartChip.ToString(), 3));
            btnLabel.GetComponent<UILabel>().text = Localization.instance.Get("novicev_Recharge");
            // Hiding the slider is what later makes OnClickApply open a recharge panel instead of
            // sending the amount.
            slider.SetActive(false);
            addBtn.SetActive(false);
            subBtn.SetActive(false);
        }

    }

    public void OnClickAdd() {
        currChips += offChips;
        // e.g. 900,000 plus 100,000 with golds of 950,000 is capped to 950,000.
        if (currChips > HallInfo.instance.player.golds) {
            currChips = HallInfo.instance.player.golds;        
        }
        slider.GetComponent<UISlider>().sliderValue = (float)(currChips) / HallInfo.instance.player.golds;
        chipsLabel.GetComponent<UILabel>().text = Localization.instance.Get("part_label_chuci") + NumberUtil.formatAddDou(currChips.ToString());

    }

    public void OnClickSub() {
        currChips -= offChips;
        // The floor is minPartChip, e.g. 250,000 minus 100,000 with a minimum of 200,000 gives
        // 200,000.
        if (currChips < HallInfo.instance.currentRoomInfo.minPartChip) {
            currChips = HallInfo.instance.currentRoomInfo.minPartChip;
        }
        slider.GetComponent<UISlider>().sliderValue = (float)(currChips) / HallInfo.instance.player.golds;
        chipsLabel.GetComponent<UILabel>().text = Localization.instance.Get("part_label_chuci") + NumberUtil.formatAddDou(currChips.ToString());

    }

    void OnSliderChange(float  value) {
        // The amount is golds times the slider value, rounded down to a multiple of 10,000; e.g.
        // 1,234,567 × 0.5 = 617,283 becomes 610,000. A value of 1 skips the rounding so all golds
        // can be chosen, and a result below minPartChip is raised to it and the slider is moved
        // back.
        currChips = (long)(HallInfo.instance.player.golds * value);
        if (value != 1) {
            currChips = (currChips / sliderOffChips) * sliderOffChips;
            if (currChips < HallInfo.instance.currentRoomInfo.minPartChip) {
                currChips = HallInfo.instance.currentRoomInfo.minPartChip;
                slider.GetComponent<UISlider>().sliderValue = (float)(currChips) / HallInfo.instance.player.golds;
            }
        }
        chipsLabel.GetComponent<UILabel>().text = Localization.instance.Get("part_label_chuci") + NumberUtil.formatAddDou(currChips.ToString());
    }


    public void OnClickApply() {
        if (slider.activeSelf) {
            // The amount sent is the one shown, currChips, as chosen by the slider or the +/- buttons.
            // The request is refused if the amount exceeds golds minus four times what is bet at
            // the table (Pai Gow's myAreaTotalCoins[4], Baccarat's [5]), e.g. 1,000,000 - 4 × 50,000
            // allows up to 800,000.
            long bet = chipManager != null ? chipManager.myAreaTotalCoins[4] : baccaratChipManager.myAreaTotalCoins[5];
            if ((HallInfo.instance.player.golds - bet * 4) < currChips) {
                if (Base.IOS_IPHONE) {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beBankerFail", string.Empty));
                } else if (Base.IOS_IPAD || Base.PC) {
                    GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("beBankerFail", string.Empty));
                }
            } else {
                ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendBePart(currChips);
            }
        } else {
            // The recharge prefab depends on the platform; on builds that are neither iPhone, iPad
            // nor PC none is created and the selector just closes.
            GameObject recharge = null;
            if (Base.IOS_IPHONE) {
                recharge = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Recharge/FPanel-Recharge")) as GameObject;
                recharge.transform.parent = LoginSceneManager.rootPanel.transform;
                recharge.transform.localPosition = new Vector3(FPanelHelper.scrW(), 0, -200);
            } else if (Base.IOS_IPAD || Base.PC) {
                recharge = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Recharge/FPanel-Recharge")) as GameObject;
                recharge.transform.parent = LoginSceneManager.rootPanel.transform;
                recharge.transform.localPosition = new Vector3(0, 0, -250);
            }
            if (recharge != null) {
                recharge.transform.localScale = new Vector3(1, 1, 1);
            }

        }

        // The selector closes in every branch, including when the amount is refused.
        DestroyImmediate(this.gameObject);
    }

}
