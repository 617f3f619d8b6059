public static partial class Scenes
{
	static void Hall() { }
	static void PaiGow() { }
	static void Baccarat() { }
}
