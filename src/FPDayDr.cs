/*
 * Drives one day cell of a daily-reward strip: setting dayType swaps the cell's day sprite, tints
 * the title label and shows or hides the now marker. dayNum must be assigned before dayType,
 * because the setter reads _dayNum to choose between the two sprites of the now and none cases.
 */
using UnityEngine;

public class FPDayDr : MonoBehaviour {
    public UISprite now;
    public UISprite day;
    public UILabel title; 
    public enum DayType { had, now, none }

    private int _dayNum;
    /// <summary>
    /// Starts as none, but nothing is drawn for it until dayType is assigned, because the setter
    /// below is the only place the visuals change.
    /// </summary>
    private DayType _dayType=DayType.none;

    public int dayNum
    {
        set { _dayNum = value; }
    }

    /// <summary>
    /// Hides the now marker up front, so a cell that is never given a dayType stays unmarked.
    /// </summary>
    void Awake()
    {
        now.gameObject.SetActive(false);
    }
    public DayType dayType
    {
        get { return _dayType; }
        set
        {
            _dayType = value;
            switch (_dayType)
            {
                case DayType.had:
                    if (Localization.instance.currentLanguage == "TW")
                    {
                        changeSprite(day, day.atlas, "received_cn");
                    }
                    else
                    {
                        changeSprite(day, day.atlas, "receive_en");
                    }
                    title.color = new Color(255f, 255f, 255f);
                    now.gameObject.SetActive(false);
                    break;
                case DayType.now:
                    // Only dayNum 6 picks the alternate sprite; any other value, including an
                    // unset 0, falls through to the common one.
                    if (_dayNum == 6)
                    {
                        changeSprite(day, day.atlas, "seventhday");
                    }
                    else
                    {
                        changeSprite(day, day.atlas, "getaward");
                    }
                    title.color = new Color(255f, 255f, 0f);
                    now.gameObject.SetActive(true);
                    break;
                case DayType.none:
                    if (_dayNum == 6)
                    {
                        changeSprite(day, day.atlas, "sevendayfailedGet");
                    }
                    else
                    {
                        changeSprite(day, day.atlas, "failedGet");
                    }
                    title.color = new Color(93f / 255f, 93f / 255f, 93f / 255f);
                    now.gameObject.SetActive(false);
                    break;
            }
            Debug.Log(now.gameObject.active + "DayType=" + _dayType + "num=" + _dayNum);
        }
    }
    /// <summary>
    /// Static, so other code can reuse it. It reassigns the atlas and sprite name, then
    /// MakePixelPerfect resizes the sprite to the new image's native size.
    /// </summary>
    public static void changeSprite(UISprite spr, UIAtlas atlas, string spriteName)
    {
        spr.atlas = atlas;
        spr.spriteName = spriteName;
        spr.MakePixelPerfect();
    }
}
