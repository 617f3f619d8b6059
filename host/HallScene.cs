public static partial class Scenes
{
	static void Hall() { }
}
