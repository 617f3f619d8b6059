/*
 * Lays out the big road. Consecutive wins by the same side stack down a column, and a change of
 * side starts a new column at the top. A tie takes no new cell; its sign is placed at the last
 * sign's position with a running tie count. HandleBetInfo builds this from a whole history of
 * result codes, and AddResult4BigRoad appends one round from account flags. Both read and update
 * _lastSignPos, _continueTieTimes and _stateList, so appended rounds continue exactly where the
 * history stopped. Each platform branch repeats the same placement rules with its own prefab and
 * scale. ClearData resets this shared state and destroys the signs, and it needs to run before a
 * fresh history is built.
 */
using System;
using UnityEngine;
using System.Collections;

public class BaccaratBigRoadManager : MonoBehaviour {
  public GameObject BigRoadSignPrefab;
  public GameObject BigRoadIphoneSignPrefab;

  /// <summary>
  /// Number of ties in a row at the current position. It is passed to each sign's ShowSign and set
  /// back to 0 whenever a banker or player sign follows an earlier sign.
  /// </summary>
  private int _continueTieTimes;
  /// <summary>
  /// Local position of the most recently placed sign. Every next position is computed from it, and
  /// ties reuse it unchanged.
  /// </summary>
  private Vector3 _lastSignPos;
  private readonly ArrayList _signList = new ArrayList();
  /// <summary>
  /// One outcome per placed sign in play order: 0 for player, 1 for banker and 2 for tie.
  /// AddResult4BigRoad stores -1 when no outcome flag is set.
  /// </summary>
  private readonly ArrayList _stateList = new ArrayList();

  void Awake() {
    // When either prefab is unassigned, only the object's name is logged as an error, and the
    // component keeps running.
    if (!CheckComponent()) {
      Debug.LogError("" + gameObject.name);
    }
  }

  private bool CheckComponent() {
    // The bool casts use the Unity object conversion, which is false for both null and destroyed
    // objects.
    return (bool)BigRoadSignPrefab && (bool)BigRoadIphoneSignPrefab;
  }

  /// <summary>
  /// Builds the road from a whole history of result codes, which must be in play order. Each entry
  /// is reduced to a state and then placed relative to _lastSignPos by comparing it with the
  /// previous entry. The first entry is placed at BigRoadSignStartPos whatever signs already exist.
  /// </summary>
  public void HandleBetInfo(ArrayList betInfoArr, GameObject parentPanel) {
    GameObject obj = null;
    // A code that matches none of the lists below keeps the array default of 0 and is laid out as
    // a player win.
    int[] stateArr = new int[betInfoArr.Count];
    for (int i = 0; i < betInfoArr.Count; i++) {
      
      // Codes are compared by their string form, so any boxed type works as long as it prints as a
      // plain integer.
      if (betInfoArr[i].ToString() == "2" || /* tie */
        betInfoArr[i].ToString() == "12" || /* tie + player pair */
        betInfoArr[i].ToString() == "15" || /* tie + banker pair */
        betInfoArr[i].ToString() == "25" /* tie + banker pair + player pair */) {
        stateArr[i] = 2;
      }
      if (betInfoArr[i].ToString() == "1" || /* banker win */
        betInfoArr[i].ToString() == "11" || /* banker win + player pair */
        betInfoArr[i].ToString() == "14" || /* banker win + banker pair */
        betInfoArr[i].ToString() == "24" /* banker win + banker pair + player pair */) {
        stateArr[i] = 1;
      }
      if (betInfoArr[i].ToString() == "0" || /* player win */
        betInfoArr[i].ToString() == "10" || /* player win + player pair */
        betInfoArr[i].ToString() == "13" || /* player win + banker pair */
        betInfoArr[i].ToString() == "23" /* player win + banker pair + player pair */) {
        stateArr[i] = 0;
      }
      _stateList.Add(stateArr[i]);

      if (Base.IOS_IPAD || Base.PC) {
        obj = Instantiate(BigRoadSignPrefab) as GameObject;
        Transform objTransform = obj.transform;
        objTransform.parent = parentPanel.transform;
        // The first entry always takes the start cell, and a tie there still adds to
        // _continueTieTimes.
        if (i == 0) {
          objTransform.localPosition = BaccaratGameConfigs.BigRoadSignStartPos;
          if (stateArr[i] == 2) {
            _continueTieTimes++;
          }
        } else if (stateArr[i] == stateArr[i - 1]) {
          if (stateArr[i] == 2) {
            _continueTieTimes++;
            objTransform.localPosition = _lastSignPos;
          } else {
            _continueTieTimes = 0;
            if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
              objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
            } else {
              objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
            }
          }
        } else if (stateArr[i] == 2) {
          _continueTieTimes++;
          objTransform.localPosition = _lastSignPos;
        } else {
          // The current entry is a win that differs from the previous entry. The loop walks back
          // past ties to the nearest non-tie entry, so for banker, tie, tie, banker the second
          // banker stays in the first banker's column.
          _continueTieTimes = 0;
          int lastState = -1;
          for (int j = i; j > 0; j--) {
            if (stateArr[j-1] != 2) {
              lastState = stateArr[j - 1];
              break;
            }
          }
          // If only ties come before this entry, lastState stays -1 and the sign starts a new
          // column.
          if (lastState == stateArr[i]) {
            if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
              objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
            } else {
              objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
            }
          } else {
            _continueTieTimes = 0;
            objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y ,-5);
          }
        }
        // Every placed sign, ties included, becomes the reference for the next one.
        _lastSignPos = objTransform.localPosition;
        obj.transform.localScale = new Vector3(24f, 23f, 0f);
      } else if (Base.IOS_IPHONE) {
        // The iPhone branch applies the same rules with the iPhone prefab and a 19 by 19 scale.
        obj = Instantiate(BigRoadIphoneSignPrefab) as GameObject;
        Transform objTransform = obj.transform;
        objTransform.parent = parentPanel.transform;
        if (i == 0) {
          objTransform.localPosition = BaccaratGameConfigs.BigRoadSignStartPos;
          if (stateArr[i] == 2) {
            _continueTieTimes++;
          }
        } else if (stateArr[i] == stateArr[i - 1]) {
          if (stateArr[i] == 2) {
            _continueTieTimes++;
            objTransform.localPosition = _lastSignPos;
          } else {
            _continueTieTimes = 0;
            if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
              objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
            } else {
              objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
            }
          }
        } else if (stateArr[i] == 2) {
          _continueTieTimes++;
          objTransform.localPosition = _lastSignPos;
        } else {
          _continueTieTimes = 0;
          int lastState = -1;
          for (int j = i; j > 0; j--) {
            if (stateArr[j-1] != 2) {
              lastState = stateArr[j - 1];
              break;
            }
          }
          if (lastState == stateArr[i]) {
            if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
              objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
            } else {
              objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
            }
          } else {
            _continueTieTimes = 0;
            objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y ,-5);
          }
        }
        _lastSignPos = objTransform.localPosition;
        obj.transform.localScale = new Vector3(19f, 19f, 0f);
      }

      // The raw code is cast straight to BigRoadSign, so that enum's numeric values must equal the
      // incoming codes. Only the first entry passes true as the last ShowSign argument.
      BaccaratBigRoadSign.BigRoadSign bigRoadSign = (BaccaratBigRoadSign.BigRoadSign) (Convert.ToInt32(betInfoArr[i].ToString()));
      obj.GetComponent<BaccaratBigRoadSign>().ShowSign(bigRoadSign , _continueTieTimes, i == 0);
      _signList.Add(obj);
    }
  }

  /// <summary>
  /// Appends one finished round. The sign type is chosen from the account flags, checking tie
  /// first, then banker, then player. currentState records 2, 1 or 0, and stays -1 when no outcome
  /// flag is set.
  /// </summary>
  public void AddResult4BigRoad(BaccaratAccountData accountData, GameObject parentPanel) {
    int currentState = -1;
    BaccaratBigRoadSign.BigRoadSign signType = BaccaratBigRoadSign.BigRoadSign.None;
    if (accountData.tieWin) {
      currentState = 2;
      if (accountData.bankerPairWin && accountData.playerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.Tie_BothPair;
      } else if (accountData.bankerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.Tie_BankerPair;
      } else if (accountData.playerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.Tie_PlayPair;
      } else {
        signType = BaccaratBigRoadSign.BigRoadSign.Tie_NeitherPair;
      }
    } else if (accountData.bankerWin) {
      currentState = 1;
      if (accountData.bankerPairWin && accountData.playerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.BankerWin_BothPair;
      } else if (accountData.bankerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.BankerWin_BankerPair;
      } else if (accountData.playerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.BankerWin_PlayPair;
      } else {
        signType = BaccaratBigRoadSign.BigRoadSign.BankerWin_NeitherPair;
      }
    } else if (accountData.playerWin) {
      currentState = 0;
      if (accountData.bankerPairWin && accountData.playerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.PlayWin_BothPair;
      } else if (accountData.bankerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.PlayWin_BankerPair;
      } else if (accountData.playerPairWin) {
        signType = BaccaratBigRoadSign.BigRoadSign.PlayWin_PlayPair;
      } else {
        signType = BaccaratBigRoadSign.BigRoadSign.PlayWin_NeitherPair;
      }
    }

    GameObject obj;
    // _stateList holds states, not raw codes, so only the strings 0, 1 and 2 below can match. The
    // pair codes in these lists never apply here, and a stored -1 leaves lastState at -1.
    int count = _stateList.Count;
    int lastState = -1;
    if (count > 0) {
      if (_stateList[count - 1].ToString() == "2" || /* tie */
          _stateList[count - 1].ToString() == "12" || /* tie + player pair */
          _stateList[count - 1].ToString() == "15" || /* tie + banker pair */
          _stateList[count - 1].ToString() == "25" /* tie + banker pair + player pair */) {
        lastState = 2;
      }
      if (_stateList[count - 1].ToString() == "1" || /* banker win */
        _stateList[count - 1].ToString() == "11" || /* banker win + player pair */
        _stateList[count - 1].ToString() == "14" || /* banker win + banker pair */
        _stateList[count - 1].ToString() == "24" /* banker win + banker pair + player pair */) {
        lastState = 1;
      }
      if (_stateList[count - 1].ToString() == "0" || /* player win */
        _stateList[count - 1].ToString() == "10" || /* player win + player pair */
        _stateList[count - 1].ToString() == "13" || /* player win + banker pair */
        _stateList[count - 1].ToString() == "23" /* player win + banker pair + player pair */) {
        lastState = 0;
      }
    }

    if (Base.IOS_IPAD || Base.PC) {
      obj = Instantiate(BigRoadSignPrefab) as GameObject;
      Transform objTransform = obj.transform;
      obj.transform.parent = parentPanel.transform;

      // An empty state list means no sign has been placed yet, so this round takes the start cell.
      if (_stateList.Count == 0) {
        objTransform.localPosition = BaccaratGameConfigs.BigRoadSignStartPos;
      } else if (accountData.bankerWin == true && lastState == 1 || /* banker win */
      accountData.playerWin == true && lastState == 0 || /* player win */
      accountData.tieWin == true && lastState == 2 /* tie */) {
        // Same state as the previous sign: a tie stays on the last sign, and a repeated win moves
        // down one row or wraps to the next column after the sixth row, as in HandleBetInfo.
        if (accountData.tieWin == true) {
          _continueTieTimes++;
          objTransform.localPosition = _lastSignPos;
        } else {
          _continueTieTimes = 0;
          if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
            objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
          } else {
            objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
          }
        }
      } else if (accountData.tieWin == true) {
        _continueTieTimes++;
        objTransform.localPosition = _lastSignPos;
      } else {
        // Walks back to the latest non-tie state. If only ties come before, no state is found, the
        // comparison below fails and the sign opens a new column.
        string stateStr = string.Empty;
        for (int i = _stateList.Count; i > 0; i--) {
          if (_stateList[i - 1].ToString() != "2") {
            stateStr = _stateList[i - 1].ToString();
            break;
          }
        }
        // A win for the same side as the latest non-tie sign, with ties in between, continues that
        // column. A win for the other side starts a new column at the top.
        if (stateStr == "1" && accountData.bankerWin == true || stateStr == "0" && accountData.playerWin == true) {
          _continueTieTimes = 0;
          if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
            objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
          } else {
            objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
          }
        } else {
          _continueTieTimes = 0;
          objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
        }
      }
      _lastSignPos = objTransform.localPosition;
      obj.transform.localScale = new Vector3(24f, 23f, 0f);

      // Appended signs always pass false as the last ShowSign argument.
      obj.GetComponent<BaccaratBigRoadSign>().ShowSign(signType, _continueTieTimes, false);

      _signList.Add(obj);
      // The state is stored after placement, so the next call compares against this round.
      _stateList.Add(currentState);
    } else if (Base.IOS_IPHONE) {
      // The iPhone branch applies the same rules with the iPhone prefab and a 19 by 19 scale.
      obj = Instantiate(BigRoadIphoneSignPrefab) as GameObject;
      Transform objTransform = obj.transform;
      obj.transform.parent = parentPanel.transform;

      if (_stateList.Count == 0) {
        objTransform.localPosition = BaccaratGameConfigs.BigRoadSignStartPos;
      } else if (accountData.bankerWin == true && lastState == 1 || /* banker win */
      accountData.playerWin == true && lastState == 0 || /* player win */
      accountData.tieWin == true && lastState == 2 /* tie */) {
        if (accountData.tieWin == true) {
          _continueTieTimes++;
          objTransform.localPosition = _lastSignPos;
        } else {
          _continueTieTimes = 0;
          if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
            objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
          } else {
            objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
          }
        }
      } else if (accountData.tieWin == true) {
        _continueTieTimes++;
        objTransform.localPosition = _lastSignPos;
      } else {
        string stateStr = string.Empty;
        for (int i = _stateList.Count; i > 0; i--) {
          if (_stateList[i - 1].ToString() != "2") {
            stateStr = _stateList[i - 1].ToString();
            break;
          }
        }
        if (stateStr == "1" && accountData.bankerWin == true || stateStr == "0" && accountData.playerWin == true) {
          _continueTieTimes = 0;
          if (_lastSignPos.y <= BaccaratGameConfigs.BigRoadSignStartPos.y - 5 * BaccaratGameConfigs.BigRoadSignRowStep) {
            objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
          } else {
            objTransform.localPosition = new Vector3(_lastSignPos.x, _lastSignPos.y - BaccaratGameConfigs.BigRoadSignRowStep, -5);
          }
        } else {
          _continueTieTimes = 0;
          objTransform.localPosition = new Vector3(_lastSignPos.x + BaccaratGameConfigs.BigRoadSignColumnStep, BaccaratGameConfigs.BigRoadSignStartPos.y, -5);
        }
      }
      _lastSignPos = objTransform.localPosition;
      obj.transform.localScale = new Vector3(19f, 19f, 0f);

      obj.GetComponent<BaccaratBigRoadSign>().ShowSign(signType, _continueTieTimes, false);

      _signList.Add(obj);
      _stateList.Add(currentState);
    }
  }

  /// <summary>
  /// Resets the tie count and the reference position, destroys all signs and empties both lists.
  /// The next sign from either method then takes the start cell.
  /// </summary>
  public void ClearData() {
    _continueTieTimes = 0;
    _lastSignPos = BaccaratGameConfigs.BigRoadSignStartPos;
    foreach (GameObject obj in _signList) {
      DestroyImmediate(obj);
    }
    _signList.Clear();
    _stateList.Clear();
  }
}
