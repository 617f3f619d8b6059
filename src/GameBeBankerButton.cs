/*
 * A single button with two modes. While IsShow is true it sends a request to become banker or to
 * step down, depending on IsBanker; while IsShow is false it makes a seated player stand up. The
 * isBanker and isShow setters switch the mode and the visuals, and onlyOne lets other code reach
 * the instance.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class GameBeBankerButton : MonoBehaviour
{

    private bool IsBanker = false;
    private bool IsShow = true;
    public GameObject Apply;
    public GameObject Cancel;

    void Awake()
    {
        Cancel.SetActive(false);
    }

    /// <summary>
    /// In stand-up mode a player counts as seated when selfPlayer exists and pos is not -1. On
    /// iPhone the pop list is closed whether or not they are seated, but only a seated player sends
    /// the stand-up.
    /// </summary>
    void OnClick()
    {
        if (IsShow)
        {
            if (IsBanker)
            {
                ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendNoBeBanker();
            }
            else
            {
                ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendBeBanker();
            }
            return;
        }
        else
        {
            bool isSitDown = false;
            if (GamePlayerData.GetInstance().selfPlayer != null && GamePlayerData.GetInstance().selfPlayer.pos != -1)
            {
                isSitDown = true;
                if (Base.IOS_IPHONE)
                {
                    GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
                }
            }
            else
            {
                isSitDown = false;
                if (Base.IOS_IPHONE)
                {
                    GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
                }
            }
            if (isSitDown)
            {
                ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendStandUp();
                return;
            }
        }
    }

    /// <summary>
    /// Set in Start, so it stays null until this button's first frame.
    /// </summary>
    public static GameBeBankerButton onlyOne = null;

    // Use this for initialization
    void Start()
    {
        onlyOne = this;
    }

    /// <summary>
    /// Setting this always returns the button to banker mode (IsShow true) and shows either the
    /// cancel view or the apply view with its label.
    /// </summary>
    public bool isBanker
    {
        get
        {
            return IsBanker;
        }
        set
        {
            IsBanker = value;
            IsShow = true;
            if (IsBanker)
            {
                BGTools.FindChild(gameObject, "Background").GetComponent<UISprite>().spriteName = "gameScene_cancelBeBankerButton";
                Cancel.SetActive(true);
                Apply.SetActive(false);
            }
            else
            {
                BGTools.FindChild(gameObject, "Background").GetComponent<UISprite>().spriteName = "BJL_BeBanker_new";
                Cancel.SetActive(false);
                Apply.SetActive(true);
                Apply.GetComponent<UILabel>().text = Localization.instance.Get("applybanker");
            }
        }
    }

    /// <summary>
    /// Only false changes the visuals, to the "Applycancel" label; setting true leaves them as they
    /// are until isBanker is set.
    /// </summary>
    public bool isShow
    {
        get
        {
            return IsShow;
        }
        set
        {
            IsShow = value;
            if (!IsShow)
            {
                BGTools.FindChild(gameObject, "Background").GetComponent<UISprite>().spriteName = "BJL_BeBanker_new";
                Apply.SetActive(true);
                Apply.GetComponent<UILabel>().text = Localization.instance.Get("Applycancel");
            }
        }
    }
}
