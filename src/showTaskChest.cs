/*
 * Fills a task-chest popup in one of two modes. The encouragement mode shows the refuel title and
 * the player's winbase amount, with the reward background hidden. The congratulations mode shows
 * the finish title, the player's nickname and the chip amount, with the background shown.
 */
using UnityEngine;

public class showTaskChest : MonoBehaviour {

    public UILabel FlightUptitle;//加油
    public UILabel ReWardtitle;//恭喜
    public UILabel descript;
    public UIButton FightingUpClose;
    public GameObject rewardBG;
    void Start() {

    }
    /// <summary>
    /// Exactly one of the two title labels is left active; the default of true selects the reward
    /// title.
    /// </summary>
    private void SetTitleShow(bool isReward = true) {
        
        if (isReward) {
            this.FlightUptitle.gameObject.SetActive(false);
            this.ReWardtitle.gameObject.SetActive(true);
        }
        else {
            this.FlightUptitle.gameObject.SetActive(true);
            this.ReWardtitle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示加油表情
    /// </summary>
    public void ShowFightingUp() {
        
        SetTitleShow(false);
        FlightUptitle.text = Localization.instance.Get("taskChest_Refuel");
        descript.text = string.Format(Localization.instance.Get("taskChest_RefuelDescript"),(NumberUtil.formatLongNumber(GardeVio.PelteNo.HallInfo.instance.player.winbase.ToString())));
        rewardBG.SetActive(false);
    }
    /// <summary>
    /// 显示恭喜界面
    /// </summary>
    public void ShowCongratulations( long chips) {
        SetTitleShow();

        ReWardtitle.text = Localization.instance.Get("taskChest_finsh");
        descript.text = string.Format(Localization.instance.Get("taskChest_finshDescript"), GardeVio.PelteNo.HallInfo.instance.player.nickname, (NumberUtil.formatLongNumber(chips.ToString())));
        rewardBG.SetActive(true);
    }
    /// <summary>
    /// Destroys the whole popup object, not just this component.
    /// </summary>
    private void close(GameObject e) {
        GameObject.Destroy(this.gameObject);
    }
    private void receiver(GameObject e) {
    }
    void Update() {

    }
}
