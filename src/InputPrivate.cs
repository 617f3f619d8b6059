using UnityEngine;

/// <summary>
/// The chat input of the iPad and PC screens ("Input"): when a private chat starts from a player's
/// card, its name label says whom the text goes to.
/// </summary>
public class InputPrivate : MonoBehaviour
{
	public void PrivateChat()
	{
		BGTools.FindChild(gameObject, "NameFontLabel").GetComponent<UISysFontLabel>().Text =
			string.Format(LangPack.getLang("chat_tosome", "你對{0}說:"), UserInfoPanel.insance._nickname);
	}
}
