/*
 * Receives presses but takes no action on them.
 */
using UnityEngine;

public class LoginProducerClick : MonoBehaviour {
    bool opened;
    void OnPress(bool pressed)
    {
        
    }
}
