/*
 * Drives the MainMenu scene by clicks, keys and messages and checks its panels, level pages, prefs
 * such as unlockLevel, RemoveAds and the ad counters, and the lines printed for ads, billing,
 * links and Android calls. Start reloads the scene without resetting Host, so prefs set before it
 * are read at load and a second Start in one test keeps earlier lines and prefs. Open counts a
 * level as open only when its button is interactable and its Lock child is hidden.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTest : SceneTest
{
	/// <summary>
	/// Fetched on each use so it follows the handler of the latest load.
	/// </summary>
	static Menus_Script_Handler Menu { get { return Find ("MenuHandler").GetComponent<Menus_Script_Handler> (); } }

	static bool Open (int level) { return Find ("LevelButton" + level).GetComponent<Button> ().interactable && !Active ("LevelButton" + level + "/Lock"); }

	static void Start (params string[] commands)
	{
		Host.LoadScene ("MainMenu");
		Run (commands);
	}

	[Fact]
	public void M1_loading_screen_music_banner_about_us_and_hints ()
	{
		// The hint changes between 1 and 2.4 s while the loading screen shows, and the screen is
		// gone by 2.6 s, which is why other tests wait 3 s.
		Start ("wait 1");
		string hint = Find ("Hint").GetComponent<Text> ().text;
		Assert.StartsWith ("Hint: ", hint);
		Run ("wait 1.4");
		Assert.True (Active ("LoadingScreen"));
		Assert.NotEqual (hint, Find ("Hint").GetComponent<Text> ().text);
		Run ("wait 0.2");
		Assert.False (Active ("LoadingScreen"));
		Assert.True (Printed ("sound played: menu_music") && Printed ("ad: banner shown"));
		Assert.False (Printed ("ad: interstitial"));
		Assert.True (Active ("RemoveAdsButton") && Active ("AboutUsButton") && !Active ("MoreAppsButton"));
		Assert.Equal (Menu.aboutUs_text, Find ("AboutUsText").GetComponent<Text> ().text);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M1_menu_ad_pacing_remove_ads_and_more_apps_follow_their_settings ()
	{
		// With ChartBoastPart at 1, leaving level selection shows one place-1 interstitial and
		// resets ChartBoastPart to 0; MM_Ad_Call goes to 1 on the first call and back to 0 on the
		// second.
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		Start ("wait 0.02", "click PlayButton", "click BackButton");
		Assert.Single (Host.Lines, "ad: interstitial shown at place 1");
		Assert.True (Printed ("Calling 1st") && PlayerPrefs.GetInt ("MM_Ad_Call") == 1 && PlayerPrefs.GetInt ("ChartBoastPart") == 0);
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		Run ("click PlayButton", "click BackButton");
		Assert.True (Printed ("Calling 2nd") && PlayerPrefs.GetInt ("MM_Ad_Call") == 0);

		PlayerPrefs.SetInt ("RemoveAds", 1);
		Start ("wait 0.02");
		// The flag is read in Awake, which already ran at load, so Awake is sent again after
		// changing it.
		Menu.usingAboutUs_Dialoug = false;
		Run ("send MenuHandler Awake");
		Assert.False (Active ("RemoveAdsButton"));
		Assert.True (Active ("MoreAppsButton") && !Active ("AboutUsButton"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M2_level_selection_pages_arrows_and_back ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 6);
		// With six levels open the selection starts on page 2; the left arrow hides on page 1 and
		// the right one on page 3.
		Start ("wait 3", "click PlayButton");
		Assert.True (Active ("LevelSelection") && !Active ("MainMenu"));
		Assert.True (Open (6) && !Open (7));
		Assert.True (Active ("Page2") && Active ("ArrowLeft") && Active ("ArrowRight"));
		Run ("click ArrowRight");
		Assert.True (Active ("Page3") && !Active ("Page2") && !Active ("ArrowRight"));
		Run ("click ArrowLeft", "click ArrowLeft");
		Assert.True (Active ("Page1") && !Active ("ArrowLeft") && Active ("ArrowRight"));
		Run ("click BackButton");
		Assert.True (Active ("MainMenu") && !Active ("LevelSelection"));
		Run ("click PlayButton", "key Escape");
		Assert.True (Active ("MainMenu") && !Active ("LevelSelection"));
		Assert.False (Printed ("ad: exit ad"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M2_unlock_count_picks_the_page_and_hides_unlock_buttons_when_all_are_open ()
	{
		Start ("wait 3");
		// Pairs of unlockLevel and expected page; 0 leaves the pref unset, which counts as one
		// open level, and comes first as nothing clears the pref later. Pages hold four levels: 4
		// gives page 1, 5 page 2, 9 page 3. The pref is reread on each Play click.
		foreach (int[] c in new[] { new[] { 0, 1 }, new[] { 4, 1 }, new[] { 5, 2 }, new[] { 8, 2 }, new[] { 9, 3 }, new[] { 11, 3 }, new[] { 12, 3 } }) {
			if (c [0] > 0)
				PlayerPrefs.SetInt ("unlockLevel", c [0]);
			Run ("click PlayButton");
			int open = System.Math.Max (c [0], 1);
			Assert.True (Enumerable.Range (1, 12).All (n => Open (n) == n <= open));
			Assert.True (Active ("Page" + c [1]) && Active ("ArrowLeft") == c [1] > 1 && Active ("ArrowRight") == c [1] < 3);
			Assert.Equal (open < 12, Active ("UnlockAllButton") && Active ("WatchVideoButton"));
			Run ("click BackButton");
		}
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M3_play_level_stores_it_and_loads_its_scene ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 12);
		// 10 and 11 lie on either side of the scene split that LevelTest's Play also uses.
		foreach (int level in new[] { 10, 11 }) {
			Start ("wait 3", "click PlayButton", "click LevelButton" + level);
			Assert.Equal (level, PlayerPrefs.GetInt ("Selected_level"));
			Assert.Equal (level == 10 ? "Level1" : "Level2(Shooting)", Host.sceneName);
		}
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M4_settings_quality_levels_and_checks ()
	{
		Start ("wait 3", "click SettingsButton");
		Assert.True (Active ("SettingsDialog"));
		string[] checks = { "LowCheck", "MediumCheck", "HighCheck" };
		string[] buttons = { "LowButton", "MediumButton", "HighButton" };
		for (int i = 0; i < 3; i++) {
			// Set to 1 before each click so the 0 checked after it must come from the click; only
			// High sets antialiasing 2.
			QualitySettings.vSyncCount = 1;
			Run ("click " + buttons [i]);
			Assert.Equal (new[] { 1, 3, 5 } [i], QualitySettings.GetQualityLevel ());
			Assert.Equal (0, QualitySettings.vSyncCount);
			Assert.Equal (i == 2 ? 2 : 0, QualitySettings.antiAliasing);
			Assert.True (checks.All (c => Active (c) == (c == checks [i])));
		}
		Run ("click SettingsCloseButton");
		Assert.False (Active ("SettingsDialog"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M5_about_us_and_links ()
	{
		Start ("wait 3", "click AboutUsButton");
		Assert.True (Active ("AboutUsDialog"));
		Run ("click AboutUsCloseButton", "click RateUsButton", "click PrivacyButton", "click FacebookButton", "click YouTubeButton", "click TwitterButton", "click GooglePlusButton");
		Assert.False (Active ("AboutUsDialog"));
		// The More Apps button shows only with the about-us flag off and Awake sent again; each
		// URL is compared with the field holding it.
		Menu.usingAboutUs_Dialoug = false;
		Run ("send MenuHandler Awake", "click MoreAppsButton");
		ConsoliAds ads = ConsoliAds.Instance;
		foreach (string url in new[] { ads.rateUsURL, ads.moreFunURL, Menu.privacyLink, Menu.fb_Link, Menu.youTube_Link, Menu.twitterLink, Menu.gPlus_Link })
			Assert.Contains ("url opened: " + url, Host.Lines);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M6_watch_video_unlocks_one_more_level ()
	{
		// With no pref one level is open, so a finished video opens level 2; from 11 it opens 12,
		// turns to page 3 and hides both unlock buttons.
		Start ("wait 3", "click PlayButton", "click WatchVideoButton");
		Assert.True (Printed ("ad: rewarded video finished"));
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.True (Open (2) && !Open (3));
		PlayerPrefs.SetInt ("unlockLevel", 11);
		Run ("click WatchVideoButton");
		Assert.True (Open (12) && Active ("Page3"));
		Assert.False (Active ("WatchVideoButton") || Active ("UnlockAllButton"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M7_purchases_answer_unpaid_and_unlock_nothing ()
	{
		Start ("wait 3", "click PlayButton", "click UnlockAllButton");
		Assert.True (Printed ("billing: purchase com.example.thisgame.unlockall asked") && Printed ("Unlock All(Levels) InApp Canceled"));
		Assert.False (Active ("InAppSheet"));
		Assert.False (Open (2));
		// Purchases answer canceled here, and a PurchaseSuccessful sent as a message prints
		// refused and stores neither key, unlike the direct call in the next test.
		Run ("click RestoreButton", "click BackButton", "click RemoveAdsButton", "send MenuHandler PurchaseSuccessful com.example.thisgame.removeads");
		Assert.True (Printed ("Remove Ads InApp Canceled") && Printed ("billing: restore: nothing to restore") && Printed ("refused"));
		Assert.True (Active ("RemoveAdsButton") && !Active ("InAppSheet"));
		Assert.False (PlayerPrefs.HasKey ("RemoveAds") || PlayerPrefs.HasKey ("unlockLevel"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M7_a_successful_purchase_gives_only_its_own_item ()
	{
		Start ("wait 3", "click PlayButton");
		// Unlock all opens every level without removing ads; remove ads then only sets RemoveAds
		// to 1 and hides its button.
		Menu.PurchaseSuccessful ("com.example.thisgame.unlockall");
		Assert.True (Enumerable.Range (1, 12).All (Open));
		Assert.False (Active ("UnlockAllButton") || PlayerPrefs.HasKey ("RemoveAds"));
		Menu.PurchaseSuccessful ("com.example.thisgame.removeads");
		Assert.Equal (1, PlayerPrefs.GetInt ("RemoveAds"));
		Assert.False (Active ("RemoveAdsButton"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M8_escape_on_the_menu_asks_for_the_exit_ad ()
	{
		Start ("wait 3", "key Escape");
		Assert.True (Printed ("ad: exit ad shown"));
		Assert.True (Active ("MainMenu"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void M9_back_from_a_level_opens_level_selection_then_back_shows_the_ad ()
	{
		// Coming_From_GP makes the menu open at level selection, delete the key and skip the ad,
		// which comes on Back instead.
		PlayerPrefs.SetString ("Coming_From_GP", "Yes");
		Start ("wait 0.02");
		Assert.True (Active ("LevelSelection") && !Active ("MainMenu"));
		Assert.False (PlayerPrefs.HasKey ("Coming_From_GP") || Printed ("ad: interstitial"));
		Run ("click BackButton");
		Assert.True (Printed ("ad: interstitial shown at place 1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ChartBoastPart"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void X2_local_notification_schedules_a_repeating_reminder ()
	{
		const string call = "android: net.agasper.unitynotification.UnityNotificationManager.SetRepeatingNotification(1, ";
		Start ("wait 0.02");
		// At load one repeating reminder with id 1 is scheduled every 86400000 ms, 24 hours; debug
		// mode makes it 120000 ms, 2 minutes, with test text, and an empty text schedules nothing
		// more.
		Assert.Contains (call + "86400000, \"This Game\", \"The city needs you, Mom! Come back and play.\"", Host.Lines.Single (l => l.StartsWith (call)));
		LocalNotification notification = Find ("LocalNotification").GetComponent<LocalNotification> ();
		notification.isDebugOn = true;
		Run ("send LocalNotification Start");
		Assert.StartsWith (call + "120000, \"This Game\", \"TEST NOTIFICATION. DEBUG MODE IS ON.\"", Host.Lines.Last (l => l.StartsWith (call)));
		notification.NotificationText = "";
		Run ("send LocalNotification Start");
		Assert.Equal (2, Host.Lines.Count (l => l.StartsWith (call)));
		Assert.Empty (Host.Errors);
	}
}
