using UnityEngine;

/// <summary>
/// Placeholder for chat socket handling in the friends panel.
/// </summary>
public class FPanelChatSocket : MonoBehaviour {

    public FPanelChatSocket() {
    }

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
	}
}
