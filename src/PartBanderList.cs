/*
 * Lists the players returned by GameBePartBtn.onlyOne.GetPartBanderList, with buttons to join or
 * leave. Start sets leftPartChips to totlePartChip minus GetChips() and binds it one way to
 * SetLeftChips. Each change then updates the label, hides both buttons at zero or below and
 * rebuilds the rows. OnClickBePart opens the chip selector and onClickUnPart sends a cancel over
 * the socket; both close the panel.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;
using obtarix.framework.data.binding;

public class PartBanderList : MonoBehaviour {
    /// <summary>
    /// Holds the open instance; Awake destroys an earlier one, so opening the list twice leaves
    /// only the newest.
    /// </summary>
    public static GameObject panel = null;
	public GameObject grid;
    public GameObject bePartBtn;
    public GameObject unPartBtn;
    public GameObject noItemInfo;

    public GameObject leftChipsLabel;

    /// <summary>
    /// Write-only so it can serve as the binding target named "SetLeftChips".
    /// </summary>
    public long SetLeftChips {
        set {
            leftChipsLabel.GetComponent<UILabel>().text = string.Format(Localization.instance.Get("part_leftchips"), NumberUtil.formatAddDou(value.ToString()));
            if (value <= 0) {
                bePartBtn.SetActive(false);
                unPartBtn.SetActive(false);
            }
            CreateList();
        }
    }


	// Use this for initialization
	void Awake () {
		if (panel!=null) {
			DestroyImmediate(panel);		
		}
		panel = this.gameObject;
    }

    void Start() {
        // Without onlyOne, Start returns before binding, so the label, rows and buttons keep their
        // prefab state.
        if (GameBePartBtn.onlyOne == null) {
            return;
        }
        // e.g. a totlePartChip of 5,000,000 with 3,000,000 from GetChips() leaves 2,000,000.
        HallInfo.instance.currentRoomInfo.leftPartChips = HallInfo.instance.currentRoomInfo.totlePartChip - GameBePartBtn.onlyOne.GetChips();
        Binding.bind(HallInfo.instance.currentRoomInfo,
                    this,
                    new Hashtable { { "leftPartChips", "SetLeftChips" } },
                    BindingMode.ONE_WAY
        );


        // Statue 2 hides both buttons. Otherwise a player already in the list keeps both, while a
        // new player loses the leave button and the join button is centered at x 0.
        if (GameBePartBtn.onlyOne.Statue == 2) {
            bePartBtn.SetActive(false);
            unPartBtn.SetActive(false);

        } else {
            bool chucibander = false;
            if (GameBePartBtn.onlyOne.GetPlayerByUid(HallInfo.instance.player.uid) != null) {
                chucibander = true;
            }
            if (chucibander) {
                bePartBtn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("part_btn_chucicon");

            } else {
                unPartBtn.SetActive(false);
                bePartBtn.transform.localPosition = new Vector3(0, bePartBtn.transform.localPosition.y, bePartBtn.transform.localPosition.z);
                bePartBtn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("part_btn_chuci");

            }
        }
    }

	void CreateList(){

		// Children are destroyed in reverse order because DestroyImmediate removes each one at
		// once, which would shift the indices of a forward loop.
		for (int i = grid.transform.childCount - 1; i >= 0; i--) {
			DestroyImmediate(grid.transform.GetChild(i).gameObject);
		}
		grid.GetComponent<UIGrid>().Reposition();
        // The empty state is shown first and swapped for the grid only when the list has entries.
        noItemInfo.SetActive(true);
        grid.transform.parent.gameObject.SetActive(false);
        if (GameBePartBtn.onlyOne.GetPartBanderList()!=null && GameBePartBtn.onlyOne.GetPartBanderList().Count > 0) {
            noItemInfo.SetActive(false);
            grid.transform.parent.gameObject.SetActive(true);
            foreach (Player player in GameBePartBtn.onlyOne.GetPartBanderList()) {
                if (player != null) {
                    GameObject item = Instantiate(Resources.Load("PartBanderItem")) as GameObject;
                    if (item != null) {
                        // Removing the row's own UIPanel makes its widgets belong to the grid's
                        // panel, which then draws and clips them.
                        DestroyImmediate(item.GetComponent<UIPanel>());
                        item.transform.parent = grid.transform;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        bool vip = false;
                        if (player.vip > 0) {
                            vip = true;
                        }
                        item.GetComponent<PartBanderItem>().SetInfo(player.nickname, player.golds, vip, player.username);
                    }
                }
            }
            grid.GetComponent<UIGrid>().Reposition();
        }


    }

    public void OnClickBePart() {
        GameObject selStakeChips = Instantiate(Resources.Load("PartBander-SelectChips")) as GameObject;
        if (selStakeChips != null) {
            selStakeChips.transform.parent = LoginSceneManager.rootPanel.transform;
            selStakeChips.transform.localPosition = new Vector3(0, 0, -250);
            selStakeChips.transform.localScale = Vector3.one;
        }
        DestroyImmediate(this.gameObject);
    }

    public void onClickUnPart() {
        ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendCencalBePart();
        DestroyImmediate(this.gameObject);
    }
}
