// placeholder, replaced by the scene's builder
public static class TemplateScenes {
	public static void BuildGameScene () { }
	public static void BuildLoadingScene () { }
	public static void BuildGamePlayScene () { }
}
