using  UnityEngine;

/// <summary>
/// Prints a fixed debug message when clicked.
/// </summary>
public class GameChatTextLineName : MonoBehaviour
{


    void OnClick()
    {
        print("selecteeee");
    }
}
