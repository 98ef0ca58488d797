// The MainMenu scene (build index 1): the menu handler with its screens, dialogs and buttons, the
// ads, billing, sound and notification objects, and the cross-promotion image.
using TorteTo;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

public static class MainMenuScene
{
	public static void Build ()
	{
		// The menu's fields are set one by one after Add, rather than in a setup lambda. The
		// buttons below bind the menu's methods on this instance.
		GameObject handlerObject = Obj ("MenuHandler");
		Menus_Script_Handler menu = Add<Menus_Script_Handler> (handlerObject);
		menu.enableHints_loadingScreen = true;
		menu.usingAboutUs_Dialoug = true;
		menu.aboutUs_text = "This game is made by a small team. Thank you for playing!";
		menu.fb_Link = "https://www.facebook.com/thisgame.example";
		menu.youTube_Link = "https://www.youtube.com/thisgame.example";
		menu.twitterLink = "https://twitter.com/thisgame_example";
		menu.gPlus_Link = "https://plus.google.com/thisgame.example";
		menu.privacyLink = "https://thisgame.example/privacy";

		GameObject canvas = Obj ("Canvas");

		// The main menu screen.
		GameObject mainMenu = menu.main_menu_screen = Obj ("MainMenu", canvas);
		menu.PlayButton = Btn ("PlayButton", mainMenu, menu.playButton).gameObject;
		Btn ("SettingsButton", mainMenu, () => menu.settingsDialoug (true));
		menu.aboutUsButton = Btn ("AboutUsButton", mainMenu, () => menu.aboutUsDialoug (true)).gameObject;
		menu.noAbout_US_MoreApps = Btn ("MoreAppsButton", mainMenu, menu.moreAppsButton).gameObject;
		Btn ("RateUsButton", mainMenu, menu.rateUSButton);
		Btn ("PrivacyButton", mainMenu, menu.privacyPolicy);
		Btn ("FacebookButton", mainMenu, menu.visitFacebook);
		Btn ("YouTubeButton", mainMenu, menu.visitYoutube);
		Btn ("TwitterButton", mainMenu, menu.visitTwitter);
		Btn ("GooglePlusButton", mainMenu, menu.visitGooglePlus);
		// Each purchase button also shows the purchase sheet, which the store's answer hides.
		menu.RemoveAdsButton = Btn ("RemoveAdsButton", mainMenu, () => {
			menu.inAppSheet.SetActive (true);
			menu.RemoveAdsButtonPressed ();
		}).gameObject;
		GameObject promo = Obj ("CrossPromo", mainMenu);
		// Fully transparent, so the promo area shows nothing yet still has an Image.
		Add<Image> (promo, i => i.color = new Color (1f, 1f, 1f, 0f));
		CustomCrossPromo crossPromo = Add<CustomCrossPromo> (promo, c => c.ApplicationPackage = "com.example.thisgame");
		// The promo's button forwards its click to the CustomCrossPromo on the same object.
		Add<Button> (promo).onClick.AddListener (crossPromo.onClick);

		// Level selection: 12 level buttons, 4 a page, each locked (lock child 0) and not interactable.
		GameObject selection = menu.level_selection = Obj ("LevelSelection", canvas, false);
		GameObject[] pages = { Obj ("Page1", selection), Obj ("Page2", selection), Obj ("Page3", selection) };
		menu.page1 = pages [0];
		menu.page2 = pages [1];
		menu.page3 = pages [2];
		menu.level = new GameObject[12];
		// i / 4 picks the page: buttons 1–4 go on Page1, 5–8 on Page2, and 9–12 on Page3.
		// levelNumber is declared inside the loop, so each lambda captures its own number rather
		// than the final i.
		for (int i = 0; i < 12; i++) {
			int levelNumber = i + 1;
			Button button = Btn ("LevelButton" + levelNumber, pages [i / 4], () => menu.PlayLevel (levelNumber));
			button.interactable = false;
			// Lock is the button's first child.
			Obj ("Lock", button.gameObject);
			menu.level [i] = button.gameObject;
		}
		menu.arrowLeft = Btn ("ArrowLeft", selection, menu.ArrowLeft).gameObject;
		menu.arrowRight = Btn ("ArrowRight", selection, menu.ArrowRight).gameObject;
		Btn ("BackButton", selection, menu.backButton);
		// Built the same way as RemoveAdsButton: the sheet is shown, then the purchase starts.
		menu.unlockAllButton = Btn ("UnlockAllButton", selection, () => {
			menu.inAppSheet.SetActive (true);
			menu.unlockAllButtonPressed ();
		}).gameObject;
		menu.watchVideoButton = Btn ("WatchVideoButton", selection, menu.watchVideoPressed).gameObject;
		menu.restore = Btn ("RestoreButton", selection, menu.RestoreButtonClick).gameObject;

		// Dialogs, the purchase sheet and the loading screen with its hints.
		GameObject settings = menu.settings_Dialoug = Obj ("SettingsDialog", canvas, false);
		// The quality levels are 1, 2 and 3. Only the medium check mark starts active.
		menu.lowCheck = Obj ("LowCheck", Btn ("LowButton", settings, () => menu.changeQuality_Settings (1)).gameObject, false);
		menu.mediumCheck = Obj ("MediumCheck", Btn ("MediumButton", settings, () => menu.changeQuality_Settings (2)).gameObject);
		menu.highCheck = Obj ("HighCheck", Btn ("HighButton", settings, () => menu.changeQuality_Settings (3)).gameObject, false);
		Btn ("SettingsCloseButton", settings, () => menu.settingsDialoug (false));

		GameObject aboutUs = menu.aboutUs_Dialoug = Obj ("AboutUsDialog", canvas, false);
		menu.aboutUs_Text_UI = Label ("AboutUsText", aboutUs);
		Btn ("AboutUsCloseButton", aboutUs, () => menu.aboutUsDialoug (false));

		menu.inAppSheet = Obj ("InAppSheet", canvas, false);

		GameObject loading = menu.loadingScreenObject = Obj ("LoadingScreen", canvas);
		// The hint label on the loading screen gets three hint lines.
		Add<Hint_Populate_Data> (Label ("Hint", loading).gameObject, h => h.hint_data = new[] {
			"Press the door button to open a house.",
			"Transform into Fighter Mom to beat the thugs.",
			"Park the car in the marked zone."
		});

		// Billing, ads (woken by the menu's OnEnable), sound and the local notification.
		menu.gssInApp = Add<GSSInAppPurchases> (Obj ("InAppPurchases"), p => p.SKUS = new[] {
			new GSSInAppPurchases.SKU { ID = "com.example.thisgame.removeads" },
			new GSSInAppPurchases.SKU { ID = "com.example.thisgame.unlockall" }
		});
		// The ads object starts inactive.
		menu.consoliAds = Obj ("ConsoliAds", null, false);
		Add<ConsoliAds> (menu.consoliAds, a => {
			a.rateUsURL = "market://details?id=com.example.thisgame";
			a.moreFunURL = "market://search?q=pub:Example+Games";
		});

		// The same helper builds the level scenes' sound manager, so every scene holds its own.
		SoundManager ();

		Add<LocalNotification> (Obj ("LocalNotification"), n => {
			n.EnableLocalNotification = true;
			n.appName = "This Game";
			n.NotificationText = "The city needs you, Mom! Come back and play.";
			// The notification is set to 24 hours.
			n.HoursDelay = 24;
		});
	}

	/// <summary>The sound manager with its blank clips; a level scene holds one too, so that it can start on its own.</summary>
	public static void SoundManager ()
	{
		// Eight named blank clips and four AudioSources on the one object. Only the music source
		// loops.
		GameObject sound = Obj ("SoundManager");
		Add<SoundManager_Script> (sound, s => {
			s.mmSound = Blank<AudioClip> ("menu_music");
			s.gpSound = Blank<AudioClip> ("gameplay_music");
			s.levelFail = Blank<AudioClip> ("level_fail");
			s.levelComplete = Blank<AudioClip> ("level_complete");
			s.buttonClick = Blank<AudioClip> ("button_click");
			s.doorSound = Blank<AudioClip> ("door");
			s.magicSound = Blank<AudioClip> ("magic");
			s.pickUpSound = Blank<AudioClip> ("pick_up");
			s.musicSource = Add<AudioSource> (sound, a => a.loop = true);
			s.effectSource = Add<AudioSource> (sound);
			s.levelEndSource = Add<AudioSource> (sound);
			s.magicSource = Add<AudioSource> (sound);
		});
	}
}
