/*
 * Drives one gameplay scene: Awake reads the selected level from PlayerPrefs, activates that entry
 * of totalLevels, then shows a loading screen, an optional cutscene and the level's objective.
 * Other scripts reach it through the static gsh to toggle buttons, update targets, parking and
 * bullets, and end the level. Pausing, failing and completing hide the controls and schedule an
 * interstitial that then nearly freezes time, which resume, restart and home undo by setting
 * Time.timeScale back to 1. level_complete_or_fail_event lets only the first fail or complete call
 * take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gameplay_Script_Handler : MonoBehaviour
{

    public GameObject map_Player = null;
    public GameObject objective_dailoug = null;
    public string[] objectiveText;
    public GameObject CutScenes, gp_1, gp_2, gp_3, loadingScreenObject, pause_dailoug, level_fail;

    public Text failText;

    public GameObject level_complete;
    public GameObject[] totalLevels;

    public bool level_complete_or_fail_event;
    public bool displayAdsOnce;
    public bool level_complete_test, level_fail_test;
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs, unlockedLevel_Prefs;

    public int tatooNumber;

    public Text Targets;
    public Image parkingImage;
    public GameObject DoorOpenBtn,TransformBtn;
    public GameObject[] Door;
    public GameObject ActionButton;

    public static Gameplay_Script_Handler gsh;
    void Awake()
    {
        // Keeps the first instance as gsh; a later instance leaves it unchanged.
        if (gsh == null)
        {
            gsh = this;
        }
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
        }
        // Levels are indexed from 1 here: level n uses totalLevels[n], cutscene child n and
        // objectiveText[n - 1].
        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);

        unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
        // Time.timeScale carries over across scene loads, so it is reset in case an earlier pause
        // or level end left it nearly zero.
        Time.timeScale = 1f;

        PlayerPrefs.SetInt("ChartBoastPart", 1);     //play interstitial
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        ConsoliGSSUtills.logScreen("User started playing : " + selectedLevel_Prefs);
        ConsoliGSSUtills.hideBanner();
        if (selectedLevel_Prefs <= totalLevels.Length)
        {
            loadNextLevel(selectedLevel_Prefs);
        }
        // Shooting levels cache their LevelScript, which the death and shot handlers below use,
        // and refresh the bullet display once.
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().shootingLevel)
        {
            _currentLevelScript = totalLevels[selectedLevel_Prefs].GetComponent<LevelScript>();
            StartCoroutine("updateGameplayUICR");
        }
        StartCoroutine(loadScreenDisplay());

    }

    void Start()
    {
    }

    /// <summary>
    /// Shows the loading screen for 1.5 s; for levels with hasCutScene it hides the controls while
    /// cutscene child selectedLevel_Prefs plays for 7 s, and only then opens the objective dialog,
    /// whose OK starts the timer and minimap.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        loadingScreenObject.SetActive(false);

        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().hasCutScene)
        {
            hide_all_game_play_buttons();
            CutScenes.transform.GetChild(selectedLevel_Prefs).gameObject.SetActive(true);

            yield return new WaitForSeconds(7);
            CutScenes.transform.GetChild(selectedLevel_Prefs).gameObject.SetActive(false);
            show_all_game_play_buttons();
        }
        initializeObjective_Text();
    }


    /// <summary>
    /// Shows the parking progress fill while inside the parking collider and hides and clears it
    /// outside; the activeSelf checks avoid toggling the object on every call. An amount of 0.5
    /// shows a half-filled image.
    /// </summary>
    public void UpdateParking(bool inCollider,float amount)
    {
        if (inCollider)
        {
            if (!parkingImage.gameObject.activeSelf)
            {
                parkingImage.gameObject.SetActive(true);
            }
            parkingImage.fillAmount = amount;
        }
        else
        {
            if (parkingImage.gameObject.activeSelf)
            {
                parkingImage.gameObject.SetActive(false);
            }
            parkingImage.fillAmount = 0;
        }
       
    }
    public void MomTransformation()
    {
        totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().StartTransform();
    }
    public void showDoorOpenBtn()
    {
        DoorOpenBtn.SetActive(true);
    }
    /// <summary>
    /// The first time the button is ever shown, its first child is turned on as a tutorial hint,
    /// and a PlayerPrefs flag keeps the hint from appearing again.
    /// </summary>
    public void showTransformationBtn(bool show)
    {
        TransformBtn.SetActive(show);
        //for tutorial
        if (show)
        {
            if (PlayerPrefs.GetInt("tutorialTransformation", 0) != 1)
            {
                TransformBtn.transform.GetChild(0).gameObject.SetActive(true);
                PlayerPrefs.SetInt("tutorialTransformation", 1);
            }
        }
    }
    public void UpdateTargets(int TargetKilled, int TotalTargets)
    {
        // Shows progress as killed / total, e.g. 3 / 5; reaching exactly TotalTargets completes
        // the level after DelayWaitDied's wait.
        Targets.text = TargetKilled.ToString() + " / " + TotalTargets.ToString();
        if (TargetKilled == TotalTargets)
        {
            EnemyAllDied();
        }
    }
    public void DoorOpenBtnPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.DoorSoundPlay();
        }
        //for Enable door open animation
        Debug.Log("HouseNo: " + GameConstants.HouseNo);
        Debug.Log("DoorNo: " + GameConstants.doorNo);
        // HouseNo picks the house in Door and doorNo the child door, as recorded by
        // CollisoinDetect; making the collider a trigger stops it blocking the player.
        Door[GameConstants.HouseNo].transform.GetChild(GameConstants.doorNo).GetComponent<Animator>().enabled = true;
        Door[GameConstants.HouseNo].transform.GetChild(GameConstants.doorNo).GetComponent<BoxCollider>().isTrigger = true;
        DoorOpenBtn.SetActive(false);
    }
    /// <summary>
    /// PlayerDied, EnemyAllDied and InnocentDied all go through DelayWaitDied; whichever reaches
    /// its dialog first wins because of level_complete_or_fail_event.
    /// </summary>
    public void PlayerDied()
    {
        StartCoroutine(DelayWaitDied(false, "You have got killed by enemies, Better luck next time."));
    }
    public void EnemyAllDied()
    {
        StartCoroutine(DelayWaitDied(true,string.Empty));
    }
    public void InnocentDied()
    {
        StartCoroutine(DelayWaitDied(false, "They Killed the innocent, Be Quick and Better luck next time."));
    }
    /// <summary>
    /// Waits 3 s of scaled time, then completes when levelComplete is true, otherwise fails with
    /// failMessage.
    /// </summary>
    public IEnumerator DelayWaitDied(bool levelComplete,string failMessage)
    {
        yield return new WaitForSeconds(3f);
        if (levelComplete)
        {
            level_complete_dailoug();
        }
        else
        {
            level_fail_dailoug(failMessage);
        }
    }

    private void initializeObjective_Text()
    {
        objective_text(objectiveText[selectedLevel_Prefs - 1]);   //need to declare string in specific sequence from the main page level,so that we get different objective
        objective_dailoug.SetActive(true);
    }

    private void Update()
    {
        // The Escape key, which is also the Android back button, pauses the game.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliGSSUtills.logScreen("User Rated from Gameplay");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());

    }

    /// <summary>
    /// In person levels the joystick is released as if the finger lifted and movement is blocked
    /// before gp_3 is hidden, so the last joystick input does not keep driving the character.
    /// </summary>
    public void hide_all_game_play_buttons()
    {
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().personLevel)
        {
            gp_3.transform.GetChild(1).GetChild(0).GetComponent<InvectorJoystick>().OnPointerUp(null);
            gp_3.transform.GetChild(1).GetChild(0).GetComponent<InvectorJoystick>().stopMovement = true;
        }
        gp_1.SetActive(false);
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }

    public void show_all_game_play_buttons()
    {
        if (totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().personLevel)
        {
            // Lifts the movement block set by hide_all_game_play_buttons.
            gp_3.transform.GetChild(1).GetChild(0).GetComponent<InvectorJoystick>().stopMovement = false;
        }
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }

    private void objective_text(string text)
    {
        // The objective text sits at child 2, grandchild 1 of the dialog; changing the dialog's
        // hierarchy breaks this lookup.
        objective_dailoug.transform.GetChild(2).GetChild(1).GetComponent<Text>().text = text;
    }
    // shows a custom objective string at any point of the level
    public void showSecondaryObjective(string objective)
    {
        objective_text(objective);
        objective_dailoug.SetActive(true);
    }

    public void Ok_dailoug_pressed()
    {
        objective_dailoug.SetActive(false);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        show_all_game_play_buttons();

        // The level timer, if the level has one, starts only once the objective is acknowledged.
        if (totalLevels[selectedLevel_Prefs].GetComponent<TimerScript>() != null)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<TimerScript>().enabled = true;
        }
        map_Player.SetActive(true);
    }

    private IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        yield return new WaitForSeconds(disable_time);
        show_all_game_play_buttons();
    }

    public void pause_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }
        hide_all_game_play_buttons();
        map_Player.SetActive(false);
        // Stops the level timer while paused; resume_game_play clears timerStop.
        if (totalLevels[selectedLevel_Prefs].GetComponent<TimerScript>() != null)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<TimerScript>().timerStop = true;
        }
        pause_dailoug.SetActive(true);
        // Time keeps running for the 2 s before the ad; Ad_CallingWithDelay then slows it, unless
        // resume_game_play stops it first.
        StartCoroutine("Ad_CallingWithDelay", true);
    }

    public void resume_game_play()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }

        map_Player.SetActive(true);
        show_all_game_play_buttons();
        Time.timeScale = 1f;
        // Stopping by name cancels only the pause coroutine, which was started by name; the
        // level-end ad coroutines were started from an IEnumerator and keep running.
        StopCoroutine("Ad_CallingWithDelay");

        if (totalLevels[selectedLevel_Prefs].GetComponent<TimerScript>() != null)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<TimerScript>().timerStop = false;
        }
        pause_dailoug.SetActive(false);
    }

    public void restart_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Time.timeScale = 1f;
        // Reloads the current scene; the time scale reset above matters because the value carries
        // over into the reloaded scene.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void home()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Time.timeScale = 1f;

        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Closes the rate prompt shown after completing level 3 and reveals the level-complete panel
    /// it was standing in for.
    /// </summary>
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();

        }
        rate_us_dialoug.SetActive(false);
        level_complete.SetActive(true);
    }

    public void level_fail_dailoug(string failMessage)
    {
        // Only the first level end counts: a fail after a complete, or a second fail, does
        // nothing.
        if (!level_complete_or_fail_event)
        {
            ConsoliGSSUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }
            map_Player.SetActive(false);
            hide_all_game_play_buttons();
            Handheld.Vibrate();
            failText.text = failMessage;
            level_fail.SetActive(true);
            // Runs the ad coroutine with paused false, so it shows the level-end interstitial and
            // then nearly freezes time behind the fail panel.
            StartCoroutine(Ad_CallingWithDelay(false));
        }
    }

    public void level_complete_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;

            ConsoliGSSUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);

            // Unlocks the next level only when the player beats their furthest unlocked level:
            // with unlockLevel 4, finishing level 4 sets it to 5, while replaying level 2 leaves
            // it at 4.
            if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
                unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
            }

            map_Player.SetActive(false);

            Handheld.Vibrate();
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }
            hide_all_game_play_buttons();

            // Completing level 3 shows the rate prompt instead of the complete panel, but only the
            // first time; not_now_rate then shows the panel.
            if (PlayerPrefs.GetInt("Selected_level", 1) == 3 && PlayerPrefs.GetInt("rateDialoug_show") != 1)   //once a  game is launched we will add this to determine if this is the first time game is launched
            {
                PlayerPrefs.SetInt("rateDialoug_show", 1);                        // we will do this only for the first time launching.
                rate_us_dialoug.SetActive(true);
            }
            else
            {
                rate_us_dialoug.SetActive(false);
                level_complete.SetActive(true);
            }

            StartCoroutine(Ad_CallingWithDelay(false));
        }
    }

    /// <summary>
    /// Waits 2 s of scaled time, shows an interstitial (the pause kind, or the level-end kind
    /// through showAds), then sets a near-zero time scale.
    /// </summary>
    IEnumerator Ad_CallingWithDelay(bool paused)
    {
        yield return new WaitForSeconds(2f);
        if (paused)
        {
            Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
            ConsoliGSSUtills.logScreen("Game Paused.");
            ConsoliGSSUtills.showAd(3);
        }
        else
        {

            showAds();
        }
        // With time nearly stopped, WaitForSeconds-based coroutines in the scene stall until
        // resume, restart or home sets it back to 1.
        Time.timeScale = 0.0000001f;
    }

    public void next_button_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
        PlayerPrefs.SetString("Coming_From_GP", "Yes");         //from here in mainscreen update we will load level selection directly.
        // Clears the interstitial flag that Awake and showAds set to 1.
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    private void loadNextLevel(int levelNumber)
    {
        // Activates only the selected level object; the others keep the active state they have in
        // the scene.
        totalLevels[levelNumber].SetActive(true);
    }


    private void showAds()
    {
        // displayAdsOnce limits this handler to one level-end interstitial, even if several end
        // paths reach this method.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);     //play interstitial
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliGSSUtills.showAd(2);
        }
    }


    #region InvectorInput


    public InputControl inputControlHandler;
    public GamePlayUIManager _gamePlayUIManager;
    public FPSPlayer fpsPlayerScript;
    public LevelScript _currentLevelScript;

    /// <summary>
    /// Subscribes to static events only while enabled; OnDisable removes the same handlers so the
    /// static events stop calling this component after it is disabled or destroyed.
    /// </summary>
    void OnEnable()
    {
        GamePlayUIManager.OnButtonDown += GamePlayUIManager_OnButtonDown;
        GamePlayUIManager.OnButtonUp += GamePlayUIManager_OnButtonUp;
        WeaponBehavior.onBulletsUpdate += WeaponBehavior_onBulletsUpdate;
        WeaponBehavior.onFireOneShot += WeaponBehavior_onFireOneShot;
        S3DCharacterDamage.onDie += S3DCharacterDamage_onDie;
    }

    void OnDisable()
    {
        GamePlayUIManager.OnButtonDown -= GamePlayUIManager_OnButtonDown;
        GamePlayUIManager.OnButtonUp -= GamePlayUIManager_OnButtonUp;
        WeaponBehavior.onBulletsUpdate -= WeaponBehavior_onBulletsUpdate;
        WeaponBehavior.onFireOneShot -= WeaponBehavior_onFireOneShot;
        S3DCharacterDamage.onDie -= S3DCharacterDamage_onDie;
    }

    private void GamePlayUIManager_OnButtonDown(GameObject obj)
    {
        inputControlHandler.ButtonDown(obj);
    }

    private void GamePlayUIManager_OnButtonUp(GameObject obj)
    {
        inputControlHandler.ButtonUp(obj);
    }


    /// <summary>
    /// Removes the dead character from the level's list and calls EnemyKilled on the LevelHandler
    /// found on the character's grandparent; Awake sets _currentLevelScript only for shooting
    /// levels.
    /// </summary>
    public void S3DCharacterDamage_onDie(GameObject characterObj)
    {
        Debug.Log("Gameplay...S3DCharacterDamage_onDie");
        _currentLevelScript._characters.Remove(characterObj);
        characterObj.transform.parent.parent.GetComponent<LevelHandler>().EnemyKilled();
    }

    private IEnumerator updateGameplayUICR()
    {
        // Reads the current weapon's clip size and bullets left once after 0.1 s; later changes
        // arrive through onBulletsUpdate.
        yield return new WaitForSeconds(0.1f);
        _gamePlayUIManager.updateRemainingBullets(fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsPerClip, fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsLeft);
    }

    private void WeaponBehavior_onBulletsUpdate(int totalBullets, int bulletsLeft)
    {
        _gamePlayUIManager.updateRemainingBullets(totalBullets, bulletsLeft);
    }

    private void WeaponBehavior_onFireOneShot()
    {
        // Each shot alerts every character of the level, but only when a LevelScript has been
        // cached.
        if (_currentLevelScript != null)
        {
            _currentLevelScript.alertAllcharacters();
        }
    }


    #endregion
}
