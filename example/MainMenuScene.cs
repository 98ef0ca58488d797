// placeholder, replaced by the scene's builder
public static class MainMenuScene {
	public static void Build () { }
}
