using UnityEngine;

/// <summary>One of the six item buttons of a Baccarat seat; a tap picks item index for that seat's player.</summary>
public class BaccaratInteractButton : MonoBehaviour
{
	public int index;

	void OnClick()
	{
		gameObject.SendMessageUpwards("interactButtonClick", index, SendMessageOptions.DontRequireReceiver);
	}
}
