/*
 * Shows one bead plate result as a sprite on the same object. Assigning sign stores the value and
 * picks a sprite name for it at once. On iPad or PC this goes through updateShow, which chooses
 * between names for English and default names based on the current localization language. On
 * iPhone it goes through IphoneUpdateShow, which uses the default names in every case. Both fetch
 * the UISprite component at each call, so it must be present before sign is assigned. On any other
 * platform the value is stored but the sprite is left as it was.
 */
using UnityEngine;

public class BaccaratBeadPlateRoadSign : MonoBehaviour {
  private const string BJL_WIN_SIGN = "BJL_WinSign";

  /// <summary>
  /// These numeric values are cast directly from incoming result codes by the bead plate manager,
  /// and the big road manager compares their string forms. Changing any number therefore breaks the
  /// link between received data and both displays.
  /// </summary>
  public enum SIGN {
    PLAYER_WIN = 0,
    BANKER_WIN = 1,
    TIE = 2,
    PLAYER_WIN_P_PAIR = 10,
    BANKER_WIN_P_PAIR = 11,
    TIE_P_PAIR = 12,
    PLAYER_WIN_B_PAIR = 13,
    BANKER_WIN_B_PAIR = 14,
    TIE_B_PAIR = 15,
    PLAYER_WIN_PB_PAIR = 23,
    BANKER_WIN_PB_PAIR = 24,
    TIE_PB_PAIR = 25
  }

  private SIGN _sign;

  /// <summary>
  /// The setter redraws on every assignment, including when the value is unchanged. A later
  /// language switch alone does not redraw; sign must be set again or updateShow called.
  /// </summary>
  public SIGN sign {
    get {
      return _sign;
    }
    set {
      this._sign = value;
      if (Base.IOS_IPAD || Base.PC) {
        updateShow();
      } else if (Base.IOS_IPHONE) {
        IphoneUpdateShow();
      }
    }
  }

  /// <summary>
  /// Picks the sprite name for the iPhone layout with no language check. Each name equals the
  /// non-English name that updateShow uses for the same sign. A value with no matching case leaves
  /// the previous sprite name in place.
  /// </summary>
  public void IphoneUpdateShow() {
    UISprite sprite = gameObject.GetComponent<UISprite>();
    switch (_sign) {
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN:
        sprite.spriteName = "BJL_WinSign10";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN:
        sprite.spriteName = "BJL_WinSign00";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE:
        sprite.spriteName = "BJL_WinSign20";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_P_PAIR:
        sprite.spriteName = "BJL_WinSign12";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_B_PAIR:
        sprite.spriteName = "BJL_WinSign01";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_P_PAIR:
        sprite.spriteName = "BJL_WinSign22";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_P_PAIR:
        sprite.spriteName = "BJL_WinSign02";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_B_PAIR:
        sprite.spriteName = "BJL_WinSign11";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_B_PAIR:
        sprite.spriteName = "BJL_WinSign21";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_PB_PAIR:
        sprite.spriteName = "BJL_WinSign13";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_PB_PAIR:
        sprite.spriteName = "BJL_WinSign03";
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_PB_PAIR:
        sprite.spriteName = "BJL_WinSign23";
        break;
    }
  }

  /// <summary>
  /// Picks the sprite name for iPad and PC. When the localization language is English it uses the
  /// names containing en; otherwise it uses the same names as IphoneUpdateShow. The language is
  /// read at each call, so calling this after a language change switches the set.
  /// </summary>
  public void updateShow() {
    UISprite sprite = gameObject.GetComponent<UISprite>();
    switch (_sign) {
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN:
        // The comparison is an exact string match, so only the value English selects the English
        // names. Any other language name falls to the default set.
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen10";
        } else {
          sprite.spriteName = "BJL_WinSign10";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen00";
        } else {
          sprite.spriteName = "BJL_WinSign00";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen20";
        } else {
          sprite.spriteName = "BJL_WinSign20";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_P_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen12";
        } else {
          sprite.spriteName = "BJL_WinSign12";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_B_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen01";
        } else {
          sprite.spriteName = "BJL_WinSign01";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_P_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen22";
        } else {
          sprite.spriteName = "BJL_WinSign22";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_P_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen02";
        } else {
          sprite.spriteName = "BJL_WinSign02";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_B_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen11";
        } else {
          sprite.spriteName = "BJL_WinSign11";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_B_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen21";
        } else {
          sprite.spriteName = "BJL_WinSign21";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_PB_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen13";
        } else {
          sprite.spriteName = "BJL_WinSign13";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_PB_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen03";
        } else {
          sprite.spriteName = "BJL_WinSign03";
        }
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_PB_PAIR:
        if (Localization.instance.currentLanguage == "English") {
          sprite.spriteName = "BJL_WinSignen23";
        } else {
          sprite.spriteName = "BJL_WinSign23";
        }
        break;
    }
  }
}
