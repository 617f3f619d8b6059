/*
 * Runs the program from its first scene with a tablet platform, taps the guest button, and checks
 * the hall's printed scene for a room name and the player's own nickname with no logged errors.
 */
using GardeVio.PelteNo;
using UnityEngine;
using Xunit;

// The start (host/): its scene table and the user's commands, as Program runs them.
public class HostTests
{
	[Fact]
	public void TheProgramStartsAtLoginAndAGuestTapReachesTheHallWithItsRoomsAndPlayers()
	{
		World.Reset();
		var s = World.Server;
		PlayerPrefs.SetInt("autoLogin", 0);
		Scenes.SetPlatform("tablet");
		Engine.sceneLoader = Scenes.Load;
		Application.LoadLevel(Scenes.FirstScene);
		Engine.Step();
		Commands.Run("click GuestButton", Time.time);
		// The hall is ready only once the online list holds the player's own uid.
		World.RunUntil(() => Global.isInHall() && HallInfo.instance.onlineListSort.ContainsKey(HallInfo.instance.player.uid));
		Engine.Step();
		string hall = Commands.Print(null);
		// Dropping '\r' lets the check hold whatever line ending Print uses.
		Assert.StartsWith("scene HallScene\n", hall.Replace("\r", ""));
		Assert.Contains("Name  \"Pai Gow Novice\"", hall);
		Assert.Contains("Name  \"" + HallInfo.instance.player.nickname + "\"", hall);
		Assert.Empty(Debug.errors);
		World.Reset();
	}
}
