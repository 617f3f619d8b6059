using UnityEngine;

/// <summary>
/// The chat input in a game ("Input"): the button that clears a private chat (CearChatInput,
/// hidden in games) shows only while a private chat is on.
/// </summary>
public class ChangeSend : MonoBehaviour
{
	public GameObject clearButton;

	public void changeButton(bool isPrivate)
	{
		clearButton.SetActive(isPrivate);
	}
}
