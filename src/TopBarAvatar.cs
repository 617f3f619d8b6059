using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// The player's avatar in the hall's top bar ("Playerhead" on iPhone, under "TopBar" on iPad and
/// PC), loaded by the BitmapUtils beside it.
/// </summary>
[RequireComponent(typeof(BitmapUtils))]
public class TopBarAvatar : MonoBehaviour
{
	void Start()
	{
		freshDownloadHeadImage();
	}

	/// <summary>Loads the avatar again, past the image cache (after the player changed it).</summary>
	public void freshDownloadHeadImage()
	{
		BitmapUtils head = GetComponent<BitmapUtils>();
		head.isReplace = true;
		head.username = HallInfo.instance.player.username;
		head.imageUrl = Configs.HttpServerAvatarUrl + HallInfo.instance.player.username;
	}
}
