using UnityEngine;

/// <summary>The game's sound effects. This build has no audio device, so each is logged.</summary>
public static class SoundsManager
{
	static void play(string sound)
	{
		Debug.Log("sound " + sound);
	}

	public static void PlayGameBg() { play("game_bg"); }
	public static void FLY_CARD() { play("fly_card"); }
	public static void FLY_CHIP() { play("fly_chip"); }
	public static void FLY_MORECHIP() { play("fly_morechip"); }
	public static void JACKPOT_LONG() { play("jackpot_long"); }
	public static void JACKPOT_SHORT() { play("jackpot_short"); }
}
