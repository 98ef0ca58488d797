// placeholder, replaced by the scene's builder
public static class LevelScenes {
	public static void BuildLevel1 () { }
	public static void BuildLevel2 () { }
}
