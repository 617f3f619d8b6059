/*
 * Shows one popup at a time. Show destroys any earlier one, instantiates the prefab under
 * rootPanel, sets its text and turns on exactly one of the share, bePart and win sections by TYPE.
 * WIN also starts a countdown that closes the popup by itself. The share and join buttons act and
 * then close the popup through OnClickCencal, which clears the static panel.
 */
using UnityEngine;

public class PartBanderMessage : MonoBehaviour {
    public static GameObject panel = null;
    public GameObject infoLabel;
    public GameObject select;
    public GameObject share;
    public GameObject bePart;
    public GameObject win;

    public enum TYPE {
        SHARE,
        BEPART,
        WIN
    }

    /// <summary>
    /// Per-instance countdown: SetTime shows 3, 2 and 1 a second apart, then on the fourth call
    /// shows 0 and closes at once, about three seconds after Show.
    /// </summary>
    int time = 3;
    public static void Show(TYPE type, string msg) {

        if (panel != null) {
            DestroyImmediate(panel);
        }

        panel = Instantiate(Resources.Load("PartBander-Message")) as GameObject;
        if (panel != null) {
            panel.transform.parent = LoginSceneManager.rootPanel.transform;
            panel.transform.localPosition = new Vector3(368, -150f, -500);
            panel.transform.localScale = Vector3.one;
            panel.GetComponent<PartBanderMessage>().infoLabel.GetComponent<UILabel>().text = msg;
            switch (type) {
                case TYPE.SHARE:
                    panel.GetComponent<PartBanderMessage>().share.SetActive(true);
                    panel.GetComponent<PartBanderMessage>().bePart.SetActive(false);
                    panel.GetComponent<PartBanderMessage>().win.SetActive(false);
                    break;
                case TYPE.BEPART:
                    panel.GetComponent<PartBanderMessage>().share.SetActive(false);
                    panel.GetComponent<PartBanderMessage>().bePart.SetActive(true);
                    panel.GetComponent<PartBanderMessage>().win.SetActive(false);
                    break;
                case TYPE.WIN:
                    panel.GetComponent<PartBanderMessage>().share.SetActive(false);
                    panel.GetComponent<PartBanderMessage>().bePart.SetActive(false);
                    panel.GetComponent<PartBanderMessage>().win.SetActive(true);
                    panel.GetComponent<PartBanderMessage>().SetTime();
                    break;
            }
        }
    }
	// Use this for initialization
	void Start () {
	
	}

    public void SetShare() {
        // Toggles the check that OnClickShare reads before sending the feed.
        select.SetActive(!select.activeSelf);
    }

    public void OnClickShare() {
        if (select.activeSelf) {
            GardeVio.Social.FeedRequest.seedFeed(FeedNO.FEED_PARDBANKER, null, string.Empty);
        }
        OnClickCencal();
    }

    public void OnClickBePart() {
        GameObject selStakeChips = Instantiate(Resources.Load("PartBanderList")) as GameObject;
        if (selStakeChips != null) {
            selStakeChips.transform.parent = LoginSceneManager.rootPanel.transform;
            selStakeChips.transform.localPosition = new Vector3(0, 0, -250);
            selStakeChips.transform.localScale = Vector3.one;
        }
        OnClickCencal();
    }

    public void OnClickCencal() {
        // Clearing panel first means the next Show finds no popup to destroy.
        panel = null;
        DestroyImmediate(this.gameObject);
    }

    public void SetTime() {
        win.GetComponent<UILabel>().text = string.Format(Localization.instance.Get("part_btn_time"), time);

        time--;
        if (time < 0) {
            OnClickCencal();
          
        } else {
            // Invoke reschedules SetTime by its name, so the method name must stay as it is.
            Invoke("SetTime", 1f);
        }
    }
}
