// The game's scenes by name and build index, and the events that nothing in the game subscribes to,
// printed as their callers would use them.
using SelleNix;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Set on the first Register call and never cleared, so the event handlers below attach once
	/// per process.
	/// </summary>
	static bool printing;

	public static void Register ()
	{
		Host.RegisterScene ("MainMenu", 1, MainMenuScene.Build);
		Host.RegisterScene ("Level1", 2, LevelScenes.BuildLevel1);
		Host.RegisterScene ("Level2(Shooting)", 3, LevelScenes.BuildLevel2);
		Host.RegisterScene ("GameScene", 4, TemplateScenes.BuildGameScene);
		Host.RegisterScene ("LoadingScene", 5, TemplateScenes.BuildLoadingScene);
		Host.RegisterScene ("GamePlayScene", 6, TemplateScenes.BuildGamePlayScene);
		// Later calls, such as each test's fresh start, still register the scenes again but skip
		// the subscriptions, so no event prints its line twice.
		if (printing)
			return;
		printing = true;
		// Gizmos are drawn after every scene load, whichever scene it is.
		Host.SceneLoaded += name => Host.DrawGizmos ();
		GamePlayManager.OnStartGamePlay += () => Host.Print ("event: game play started");
		SliderController.OnUpdateXFactor += text => Host.Print ("event: x-factor " + text);
		SliderController.OnSetZoomBG += on => Host.Print ("event: zoom background " + (on ? "on" : "off"));
		SliderController.OnTutorialSliderDelegate += () => Host.Print ("event: slider tutorial");
		GSFPSTouchesHandler.onTouchBeginEvent += p => Host.Print ("event: touch begin " + p);
		GSFPSTouchesHandler.onTouchMovEvent += p => Host.Print ("event: touch move " + p);
		GSFPSTouchesHandler.onTouchEndEvent += p => Host.Print ("event: touch end " + p);
	}
}
