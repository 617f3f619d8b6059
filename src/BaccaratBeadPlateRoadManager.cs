/*
 * Builds the bead plate grid of round results and keeps running banker, player and tie counts
 * shown in three labels. handleBetinfo lays out a whole history in one pass, and addBetResult
 * appends one result at the next free cell. Both give the chosen sign to the sign component and
 * then to addSum, which increments the count for that outcome. signList holds every placed sign
 * object in order, so its length is the index of the next cell. clearAllData resets the counts and
 * destroys those objects; it needs to run before a new history is laid out, because handleBetinfo
 * places its first sign at cell 0 whatever signList already holds.
 */
using UnityEngine;
using System.Collections;

public class BaccaratBeadPlateRoadManager : MonoBehaviour {

  /// <summary>
  /// Backing counts for the three properties below. Write them only through those properties so the
  /// labels stay in step.
  /// </summary>
  private int _bankerWinSum = 0;
  private int _playerWinSum = 0;
  private int _tieWinSum = 0;

  /// <summary>
  /// Each count setter writes to its label, so all three labels must be assigned before any count
  /// changes.
  /// </summary>
  public UILabel bankerWinSumLabel;
  public UILabel playerWinSumLabel;
  public UILabel tieWinSumLabel;

  public GameObject beadPlateRoadSignPrefab;

  /// <summary>
  /// Placed sign objects in placement order. addBetResult uses Count as the next cell index.
  /// </summary>
  private readonly ArrayList signList = new ArrayList();

  /// <summary>
  /// Setting the value also rewrites the label text, so increments made in addSum and resets made
  /// in clearAllData show at once.
  /// </summary>
  public int tieWinSum {
    get { 
      return _tieWinSum;
    }
    set {
      this._tieWinSum = value;
      tieWinSumLabel.text = _tieWinSum.ToString();
    }
  }

  public int bankerWinSum {
    get {
      return _bankerWinSum;
    } set {
      this._bankerWinSum = value;
      bankerWinSumLabel.text = _bankerWinSum.ToString();
    }
  }

  public int playerWinSum {
    get {
      return _playerWinSum;
    } set {
      this._playerWinSum = value;
      playerWinSumLabel.text = _playerWinSum.ToString();
    }
  }

  /// <summary>
  /// Lays out a full result history, one sign per entry, with entry i placed in column i / 6 and
  /// row i % 6. In the DEAL status the last entry is skipped, so 10 entries give 9 signs. An empty
  /// array in DEAL gives a length of -1, and the loop does nothing.
  /// </summary>
  public void handleBetinfo(BaccaratGameSceneManager.Status status, ArrayList betInfoArray, GameObject parentPanel) {
    int length = 0;
    if (status == BaccaratGameSceneManager.Status.DEAL) {
      length = betInfoArray.Count - 1;
    } else {
      length = betInfoArray.Count;
    }
    for (int i = 0; i < length; i++) {
      GameObject prefab = Instantiate(beadPlateRoadSignPrefab) as GameObject;
      prefab.transform.parent = parentPanel.transform;
      // Six cells per column: for i = 13 the column is 13 / 6 = 2 and the row is 13 % 6 = 1, so x
      // moves right by two RowStep units and y moves down by one ColumnStep unit from the start
      // position.
      prefab.transform.localPosition = new Vector3(
        BaccaratGameConfigs.BeadPlateRoadSignStartPos.x + (i / 6) * BaccaratGameConfigs.BeadPlateRoadSignRowStep,
        BaccaratGameConfigs.BeadPlateRoadSignStartPos.y - (i % 6) * BaccaratGameConfigs.BeadPlateRoadSignColumnStep,
        0f);
      // Scale depends on the platform flags. If no flag is set, the prefab keeps its own scale.
      if (Base.IOS_IPAD || Base.PC) {
        prefab.transform.localScale = new Vector3(24f, 23f, 0f);
      } else if (Base.IOS_IPHONE) {
        prefab.transform.localScale = new Vector3(19f, 19f, 0f);
      }

      // Entries are unboxed as double before the int cast, so each element must be a boxed double
      // or the cast throws. The resulting int must equal a SIGN value for a sprite and a count to
      // be set.
      BaccaratBeadPlateRoadSign.SIGN sign = (BaccaratBeadPlateRoadSign.SIGN) (int) (double) betInfoArray[i];
      prefab.GetComponent<BaccaratBeadPlateRoadSign>().sign = sign;
      signList.Add(prefab);

      addSum(sign);
    }
  }

  /// <summary>
  /// Appends one finished round. The sign is picked from the account flags, checking tie first,
  /// then banker, then player, and each is split by which pairs won. If no outcome flag is set, the
  /// initial BANKER_WIN is kept and counted as a banker win.
  /// </summary>
  public void addBetResult(BaccaratAccountData accountData, GameObject parentPanel) {
    BaccaratBeadPlateRoadSign.SIGN sign = BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN;
    if (accountData.tieWin == true) {
      if (accountData.bankerPairWin == true && accountData.playerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.TIE_PB_PAIR;
      } else if (accountData.bankerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.TIE_B_PAIR;
      } else if (accountData.playerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.TIE_P_PAIR;
      } else {
        sign = BaccaratBeadPlateRoadSign.SIGN.TIE;
      }
    } else if (accountData.bankerWin == true) {
      if (accountData.bankerPairWin == true && accountData.playerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_PB_PAIR;
      } else if (accountData.bankerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_B_PAIR;
      } else if (accountData.playerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_P_PAIR;
      } else {
        sign = BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN;
      }
    } else if (accountData.playerWin == true) {
      if (accountData.bankerPairWin == true && accountData.playerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_PB_PAIR;
      } else if (accountData.bankerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_B_PAIR;
      } else if (accountData.playerPairWin == true) {
        sign = BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_P_PAIR;
      } else {
        sign = BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN;
      }
    }

    GameObject prefab = Instantiate(beadPlateRoadSignPrefab) as GameObject;
    prefab.transform.parent = parentPanel.transform;
    // Uses the current sign count as the cell index, so the grid continues where earlier calls
    // stopped. With 6 signs already placed, the seventh goes to the top of column 1.
    prefab.transform.localPosition = new Vector3(
      BaccaratGameConfigs.BeadPlateRoadSignStartPos.x +
      (signList.Count / 6) * BaccaratGameConfigs.BeadPlateRoadSignRowStep,
      BaccaratGameConfigs.BeadPlateRoadSignStartPos.y -
      (signList.Count % 6) * BaccaratGameConfigs.BeadPlateRoadSignColumnStep,
      0f);
    if (Base.IOS_IPAD || Base.PC) {
      prefab.transform.localScale = new Vector3(24f, 23f, 0f);
    } else if (Base.IOS_IPHONE) {
      prefab.transform.localScale = new Vector3(19f, 19f, 0f);
    }

    prefab.GetComponent<BaccaratBeadPlateRoadSign>().sign = sign;

    // Adding only after positioning keeps Count equal to the index the next call will use.
    signList.Add(prefab);
    addSum(sign);
  }

  /// <summary>
  /// Resets the counts through the properties so the labels show 0, then destroys every placed sign
  /// and empties the list so the next appended sign lands in cell 0.
  /// </summary>
  public void clearAllData() {
    tieWinSum = 0;
    bankerWinSum = 0;
    playerWinSum = 0;

    foreach (GameObject go in signList) {
      DestroyImmediate(go);
    }
    signList.Clear();
  }

  /// <summary>
  /// Maps a sign to its outcome regardless of pair flags and increments that count through its
  /// property. A value outside the twelve SIGN members changes nothing.
  /// </summary>
  private void addSum(BaccaratBeadPlateRoadSign.SIGN sign) {
    switch (sign) {
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_P_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_B_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN_PB_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.PLAYER_WIN:
        playerWinSum++;
        break;
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_P_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_B_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN_PB_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.BANKER_WIN:
        bankerWinSum++;
        break;
      case BaccaratBeadPlateRoadSign.SIGN.TIE_P_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.TIE_B_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.TIE_PB_PAIR:
      case BaccaratBeadPlateRoadSign.SIGN.TIE:
        tieWinSum++;
        break;
    }
  }
}
