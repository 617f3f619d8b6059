using System;
using System.Net;
using GameServer;
using UnityEngine;

/// <summary>
/// What every test starts from: a fresh engine (no objects, clock at 0), the device answering
/// unpaid, empty PlayerPrefs, and one game server stand-in for the whole run, with short rounds,
/// that the client's HTTP reaches as its proxy.
/// </summary>
public static class World
{
	static Servers servers;

	public static Servers Server {
		get {
			if (servers == null) {
				GameServerSettings fast = new GameServerSettings {
					ShuffleSeconds = 0.3, BetSeconds = 6, BetDoneSeconds = 0.3, DealSeconds = 0.3,
					CompareSeconds = 0.6, BaccaratResultSeconds = 0.6, BetweenRoundsSeconds = 0.3, Seed = 7
				};
				servers = GameServerHost.Start(0, 0, 0, fast);
				WWW.proxy = new WebProxy("http://127.0.0.1:" + servers.HttpPort);
			}
			return servers;
		}
	}

	public static void Reset()
	{
		Debug.output = null;
		Engine.Reset();
		Device.Reset();
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Screen.width = 1024;
		Screen.height = 768;
	}

	/// <summary>
	/// Runs frames until the condition holds; fails the test after the given real seconds. The
	/// frame clock keeps to real time, as the program's does, so that the client's clocks and
	/// timeouts agree with the servers' phases and replies.
	/// </summary>
	public static void RunUntil(Func<bool> condition, double seconds = 10)
	{
		DateTime start = DateTime.UtcNow, last = start;
		while (!condition()) {
			DateTime now = DateTime.UtcNow;
			if ((now - start).TotalSeconds > seconds) throw new TimeoutException("condition not reached in " + seconds + " s");
			Engine.Step(Math.Clamp((float)(now - last).TotalSeconds, 0.001f, 0.1f));
			last = now;
			System.Threading.Thread.Sleep(5);
		}
	}
}
