/*
 * Only holds inspector-assigned references: a button prefab, its parent panel, four sprite objects
 * and a buy button.
 */
using UnityEngine;

public class BaccaratEmoManager : MonoBehaviour
{
    public GameObject oneEmoButtonPerfab;
    public GameObject parentPanel;
    public GameObject emoSetSprite;
    public GameObject normalTypeSprite;
    public GameObject godPokerTypeSprite;
    public GameObject specialTypeSprite;
    public GameObject buyButton;
}
