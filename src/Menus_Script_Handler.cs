/*
 * Runs the main menu and level selection screens: it plays menu music and shows banner,
 * interstitial, exit and rewarded ads through ConsoliGSSUtills. Store purchases go through
 * GSSInAppPurchases, and the results come back through the IGSSInAppPurchases callbacks. Level
 * unlock progress lives in the PlayerPrefs key unlockLevel; levelCheck reads it to enable level
 * buttons and pick one of three pages, and the arrow methods page through them, saving the page in
 * GameConstants.currentLevelPage. Entering level selection sets inLevelSelection, which changes
 * what Escape does in Update, and picking a level stores it in PlayerPrefs and loads one of two
 * scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases {
	public GameObject PlayButton;
	public GameObject inAppSheet;

	public GameObject RemoveAdsButton;
	public GameObject loadingScreenObject;
    public GameObject main_menu_screen;
	public GameObject level_selection;
	public GameObject unlockAllButton;
	public GameObject watchVideoButton;
	public GameObject restore;
	public GameObject noAbout_US_MoreApps;
	public GameObject aboutUs_Dialoug;

	public GameObject aboutUsButton;
	public string aboutUs_text;
	public Text aboutUs_Text_UI;

	public GameObject settings_Dialoug;

	public GameObject lowCheck;
	public GameObject mediumCheck;
	public GameObject highCheck;

	public string fb_Link;
	public string youTube_Link;
	public string gPlus_Link;
	public string twitterLink;
    public GameObject[] level;
	public int playerPrefUnlockValue;
    public GameObject page1;
    public GameObject page2;
    public GameObject page3;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    int currentPage = 1;
    public bool inLevelSelection;
    public bool enableHints_loadingScreen;
	public bool usingAboutUs_Dialoug;
	public bool clearData;
	public bool TestingLevels;

	public GSSInAppPurchases gssInApp;
	public string privacyLink;
	public GameObject consoliAds;

	/// <summary>
	/// Activates the ads object and registers this menu with ConsoliAds.Instance each time the menu
	/// is enabled.
	/// </summary>
	void OnEnable () {
		consoliAds.SetActive (true);
		ConsoliAds.Instance.menuHandler = this;
	}

    // Use this for initialization
    void Awake ()
	{		
		// Resets timeScale to 1 so the menu runs at normal speed whatever value the previous scene
		// left.
		Time.timeScale = 1;
        if (enableHints_loadingScreen) {
			Hint_Populate_Data.enableHints = true;
		}
		else {
			Hint_Populate_Data.enableHints = false;
		}

        // With the About Us dialog in use, its text is filled from aboutUs_text and its button
        // replaces the noAbout_US_MoreApps object; otherwise it is the other way round.
        if (usingAboutUs_Dialoug)
        {
            aboutUs_Text_UI.text = aboutUs_text;
            aboutUsButton.SetActive(true);
            noAbout_US_MoreApps.SetActive(false);
        }
        else
        {
            noAbout_US_MoreApps.SetActive(true);
            aboutUsButton.SetActive(false);
        }


		// Writes level.Length to unlockLevel, so levelCheck later enables every level button.
		if (TestingLevels) {
			PlayerPrefs.SetInt ("unlockLevel", level.Length);
		}
    }

	// Use this for initialization
	void Start () {
		SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.mmSound);
		// Overwritten by levelCheck whenever level selection opens.
		currentPage = GameConstants.currentLevelPage;
		StartCoroutine (loadScreenDisplay ());
		// A stored RemoveAds of 1 hides the remove-ads button.
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			RemoveAdsButton.SetActive (false);
		} else {
			RemoveAdsButton.SetActive (true);
		}
		showMainMenuAds();

		// A Coming_From_GP value of Yes opens level selection at once and is deleted so it acts
		// only once. ChartBoastPart is set after showMainMenuAds has already run above, so the ad
		// it allows is shown on the next call, from backButton.
		if (PlayerPrefs.GetString ("Coming_From_GP").Equals("Yes")) {
			playButton ();
			PlayerPrefs.DeleteKey ("Coming_From_GP");
			PlayerPrefs.SetInt ("ChartBoastPart", 1);
		}
	}

	// privacy Policy 
	public void privacyPolicy(){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		Application.OpenURL (privacyLink);
	}
	/// <summary>
	/// Shows an ad only while ChartBoastPart is 1 and then clears it. Both branches show ad type 1;
	/// MM_Ad_Call only flips between 0 and 1 on each call.
	/// </summary>
	void showMainMenuAds(){
		if (PlayerPrefs.GetInt ("ChartBoastPart") == 1) {
			if (PlayerPrefs.GetInt ("MM_Ad_Call") == 0) {
				ConsoliGSSUtills.showAd (1);
				Debug.Log ("Calling 1st ConsoliGSSUtills.showAd = 1");
				PlayerPrefs.SetInt ("MM_Ad_Call", 1);
			} else {
				ConsoliGSSUtills.showAd (1);
				Debug.Log ("Calling 2nd ConsoliGSSUtills.showAd = 1");
				PlayerPrefs.SetInt ("MM_Ad_Call", 0);
			}
			PlayerPrefs.SetInt ("ChartBoastPart", 0);
		}
	}

	/// <summary>
	/// Requests the banner and covers the menu with the loading screen for 2.5 seconds.
	/// </summary>
	IEnumerator loadScreenDisplay(){
		ConsoliGSSUtills.logScreen("MM Starts.");
		Debug.Log("Banner Call Sent Now Show Ad = Banner");
		ConsoliGSSUtills.logScreen("Banner Call Sent");
		ConsoliGSSUtills.showBanner ();
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		loadingScreenObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		// Escape shows the exit ad on the main menu, and in level selection acts as the back
		// button.
		if (!inLevelSelection) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				ConsoliGSSUtills.logScreen("App Exit Called");
				Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
				ConsoliGSSUtills.showExitAd ();
			}
		} 
		else if(Input.GetKeyDown (KeyCode.Escape)){
			backButton ();   
		}


	}

	// AboutUs Dialoug
	public void aboutUsDialoug(bool show)
	{
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		if (show == true) {
			aboutUs_Dialoug.SetActive (true);
		}
		else if(show == false){
			aboutUs_Dialoug.SetActive (false);
		}
	}

	// Setting Dialoug
	public void settingsDialoug(bool show)
	{
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		if (show == true) {
			settings_Dialoug.SetActive (true);
		}
		else if(show == false){
			settings_Dialoug.SetActive (false);
		}
	}

    public void rateUSButton() {
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        ConsoliAds.Instance.LogScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

	public void moreAppsButton() {
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        ConsoliAds.Instance.LogScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

	public void visitFacebook (){
		Application.OpenURL (fb_Link);
	}

	public void visitYoutube (){
		Application.OpenURL (youTube_Link);
	}

	public void visitTwitter (){
		Application.OpenURL (twitterLink);
	}

	public void visitGooglePlus (){
		Application.OpenURL (gPlus_Link);
	}

	public void playButton(){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        // Swaps the main menu for level selection and sets inLevelSelection so Escape goes back
        // instead of showing the exit ad.
        main_menu_screen.SetActive(false);
		level_selection.SetActive (true);
		inLevelSelection = true;
		level_selection_initaliztion ();
	}

	// Quality Settings
	public void changeQuality_Settings(int quality){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		// Options 1, 2 and 3 map to quality level indexes 1, 3 and 5, and only option 3 sets
		// antiAliasing to 2. vSync is off in all three, the matching check mark is shown, and any
		// other value changes nothing.
		switch (quality) {
		
		case 1:
			QualitySettings.SetQualityLevel(1, false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;
			lowCheck.SetActive (true);
			mediumCheck.SetActive (false);
			highCheck.SetActive (false);
			break;

		case 2:
			QualitySettings.SetQualityLevel (3, false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 0;
			lowCheck.SetActive (false);
			mediumCheck.SetActive (true);
			highCheck.SetActive (false);
			break;

		case 3:
			QualitySettings.SetQualityLevel (5, false);
			QualitySettings.vSyncCount = 0;
			QualitySettings.antiAliasing = 2;
			lowCheck.SetActive (false);
			mediumCheck.SetActive (false);
			highCheck.SetActive (true);
			break;

		default:
			break;
		}
	}

	public void RestoreButtonClick(){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}

		GSSInAppPurchases.restorePurchases(this);
	}

	public void level_selection_initaliztion(){
		Time.timeScale = 1;
		// Once unlockLevel reaches level.Length there is nothing left to unlock, so the unlock-all
		// and watch-video buttons are both hidden.
		if (PlayerPrefs.GetInt ("unlockLevel") >= level.Length) {
			unlockAllButton.SetActive(false);
			watchVideoButton.SetActive (false);
		}
		ConsoliAds.Instance.LogScreen("Showing : " + Application.loadedLevelName);

            // All pages and both arrows start hidden; levelCheck then chooses the page and
            // LevelPageDisplay turns the needed arrows back on.
            page1.SetActive(false);
            page2.SetActive(false);
            page3.SetActive(false);

            arrowRight.SetActive(false);
            arrowLeft.SetActive(false);

            levelCheck();
	}



	public void levelCheck()
	{
		// Defaults to 1, so the first level is open on a fresh install. Beating the last level stores
		// level.Length + 1, so the count is clamped to level.Length.
		playerPrefUnlockValue = Mathf.Clamp(PlayerPrefs.GetInt("unlockLevel", 1), 0, level.Length);

		// The first playerPrefUnlockValue buttons become clickable and their child 0 overlay is
		// hidden, e.g. a value of 3 opens level[0] to level[2].
		for (int a=0; a<playerPrefUnlockValue; a++)
		{
			level [a].GetComponent<Button>().interactable = true;
			level [a].transform.GetChild (0).gameObject.SetActive (false);
        }

        // Pages hold four levels each: 1 to 4 unlocked opens page 1, 5 to 8 opens page 2, and more
        // than 8 opens page 3, e.g. 6 unlocked shows page 2.
        if (playerPrefUnlockValue <= 4)
        {
            GameConstants.currentLevelPage = currentPage = 1;
        }
        else if (playerPrefUnlockValue > 4 && playerPrefUnlockValue <= 8)
        {
            GameConstants.currentLevelPage = currentPage = 2;
        }
        else
        {
            GameConstants.currentLevelPage = currentPage = 3;
        }

        LevelPageDisplay();
    }

	public void PlayLevel(int levelNumber){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		loadingScreenObject.SetActive (true);
        // The chosen number is stored under Selected_level, and levels 1 to 10 load the Level1
        // scene while higher numbers load the shooting scene.
        PlayerPrefs.SetInt("Selected_level", levelNumber);
        if (levelNumber <= 10)
        {
            Application.LoadLevel("Level1");
        }
        else
        {
            Application.LoadLevel("Level2(Shooting)");
        }
    }
		

	public void backButton(){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        main_menu_screen.SetActive(true);
        level_selection.SetActive (false);
		inLevelSelection = false;
		showMainMenuAds();
    }

    void LevelPageDisplay()
    {
        Debug.Log("LevelPageDisplay() " + currentPage);
        // Arrows are only switched on here, and hiding them is left to ArrowRight, ArrowLeft and
        // level_selection_initaliztion. E.g. moving right from page 1 to 2 shows both arrows, and
        // from 2 to 3 ArrowRight hides the right one.
        GameConstants.currentLevelPage = currentPage;
        switch (currentPage)
        {
            case 1:
                page1.SetActive(true);
                page2.SetActive(false);
                page3.SetActive(false);

                arrowRight.SetActive(true);
                break;
            case 2:
                page1.SetActive(false);
                page2.SetActive(true);
                page3.SetActive(false);

                arrowRight.SetActive(true);
                arrowLeft.SetActive(true);
                break;
            case 3:
                page1.SetActive(false);
                page2.SetActive(false);
                page3.SetActive(true);

                arrowLeft.SetActive(true);
                break;
        }
    }

    public void ArrowRight()
    {
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        // The right arrow is hidden on reaching page 3, the last page LevelPageDisplay handles.
        currentPage++;
        if (currentPage >= 3)
        {
            arrowRight.SetActive(false);
        }
        LevelPageDisplay();
    }

    public void ArrowLeft()
    {
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        // Mirrors ArrowRight: the left arrow is hidden on reaching page 1.
        currentPage--;
        if (currentPage <= 1)
        {
            arrowLeft.SetActive(false);
        }
        LevelPageDisplay();
    }
		
	// Watch Video then Level Will be unlock
	public void watchVideoPressed()
	{
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
        ConsoliGSSUtills.showRewardedVideo();
    }

	// Watch Video then Level Will be unlock
	public void VideoAdShown()
	{
		// Adds one level to unlockLevel, starting from 1 if unset, e.g. 3 becomes 4, then
		// refreshes the level buttons.
		PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
		level_selection_initaliztion ();
	}

	public void unlockAllButtonPressed(){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		// SKUS[1] is the unlock-all product and SKUS[0], below, the remove-ads product;
		// PurchaseSuccessful and PurchaseCanceled use the same indexes.
		handlerIAPItem(gssInApp.SKUS[1].ID);
	}

	public void RemoveAdsButtonPressed(){
		if (SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound ();
		}
		handlerIAPItem(gssInApp.SKUS[0].ID);
	}

	public void handlerIAPItem(string id){
		ConsoliGSSUtills.logScreen ("inAppPurchase Calling");
		GSSInAppPurchases.PurchaseItem(id, this);
	}

	/// <summary>
	/// For remove ads it turns ads off and hides the button. For unlock all it writes level.Length
	/// to unlockLevel and refreshes the screen, which also hides both unlock buttons.
	/// </summary>
	public void PurchaseSuccessful(string Id) {
		if (Id.Equals(gssInApp.SKUS[0].ID)) {
			ConsoliGSSUtills.logScreen ("Remove Ads In Apps Purchased Successfully");
			ConsoliGSSUtills.removeAds();
			RemoveAdsButton.SetActive(false);
		}
		if (Id.Equals(gssInApp.SKUS[1].ID)) {
			ConsoliGSSUtills.logScreen ("Unlock All(Levels) In Apps Purchased Successfully");
			PlayerPrefs.SetInt("unlockLevel", level.Length);
			level_selection_initaliztion();
		}
	}

	/// <summary>
	/// Logs which product was cancelled and closes the in-app sheet in every case.
	/// </summary>
	public void PurchaseCanceled(string Id) {
		if (gssInApp.SKUS[0].ID.Equals(Id))
		{
			Debug.Log("######################## Remove Ads InApp Canceled ###########################");
		}
		if (gssInApp.SKUS[1].ID.Equals(Id))
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		inAppSheet.SetActive (false);
	}
}
