/*
 * One row in the banker list, showing a player's nickname, gold and level. handleShowData fills
 * the row and keeps the Player record that updateLevel changes later.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class GameBankerListCell : MonoBehaviour
{
    public GameObject nameLabelObject;
    public GameObject creditLabelObject;
    public GameObject levelLabelObject;

    private UILabel nameLabel;
    private UILabel levelLabel;
    private UILabel creditLabel;

    private Player player;
    /// <summary>
    /// Awake runs during Instantiate, so the labels are cached before GameBankerManager calls
    /// handleShowData on a new cell.
    /// </summary>
    void Awake()
    {
        creditLabel = creditLabelObject.GetComponent<UILabel>() as UILabel;
        nameLabel = nameLabelObject.GetComponent<UILabel>() as UILabel;
        levelLabel = levelLabelObject.GetComponent<UILabel>() as UILabel;
    }
    // Use this for initialization
    void Start()
    {
        nameLabelObject.transform.localPosition = new Vector3(nameLabelObject.transform.localPosition.x, nameLabelObject.transform.localPosition.y, -2f);
        levelLabel.transform.localPosition = new Vector3(levelLabel.transform.localPosition.x, levelLabel.transform.localPosition.y, -2f);
        // Puts the labels at z -2 in front of the cell and the cell at z 0; handleShowData repeats
        // this because it runs before Start.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);
    }

    /// <summary>
    /// Needs handleShowData to have run first, since that is where player is created. iPhone shows
    /// the bare level, e.g. 5 gives "5", while other platforms show "Lv.5".
    /// </summary>
    public void updateLevel(int level)
    {
        player.level = level;
        if (Base.IOS_IPHONE)
        {
            levelLabel.text = "" + player.level;
        }
        else
        {
            levelLabel.text = "Lv." + player.level;
        }
    }

    public void handleShowData(string nickname, string goldStr, string username, int level)
    {
        player = new Player();
        player.nickname = nickname;
        player.goldStr = goldStr;
        player.username = username;
        player.level = level;

        // The nickname arrives URL-escaped and is decoded before display, and the gold string is
        // formatted by NumberUtil with 0 as its second argument.
        string tempName = WWW.UnEscapeURL(player.nickname);
        nameLabel.Text = tempName;
        creditLabel.text = NumberUtil.formatLongNumber(player.goldStr, 0);
        if (Base.IOS_IPHONE)
        {
            levelLabel.text = "" + player.level;
        }
        else
        {
            levelLabel.text = "Lv." + player.level;
        }
        nameLabelObject.transform.localPosition = new Vector3(nameLabelObject.transform.localPosition.x, nameLabelObject.transform.localPosition.y, -2f);
        levelLabel.transform.localPosition = new Vector3(levelLabel.transform.localPosition.x, levelLabel.transform.localPosition.y, -2f);
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);

    }
}
