/*
 * Runs one gameplay scene. Awake places the player at the spawn transform indexed by
 * SessionManager.currentLevelNumber, fills in the objective screen and shows it. Start applies the
 * weapon settings, activates the level object at the same index, sets the sky and ambient light,
 * and refreshes the ammo text after a short delay. OnEnable subscribes to static events from the
 * UI screens, weapons and characters, and OnDisable removes each one; these handlers route button
 * presses to input, pause and scene loading. Character deaths, escapes and player death all check
 * and set isLevelEnd, so only the first ending starts LevelEndCR.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SingleSceneTemplate;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour {
	#region EventStuff
	public delegate void GamePlayBtnEvent(Button btn);
	public static event GamePlayBtnEvent OnGamePlayBtnEvent;

	public delegate void RestartEvent();
	public static event RestartEvent OnRestartEvent;

	public delegate void HomeBtnEvent();
	public static event HomeBtnEvent OnHomeBtnEvent;

	/// <summary>
	/// The subscriber decides whether a killed enemy counts as the wrong one, and true ends the
	/// level as a failure. With several subscribers, only the last one's return value is used, as
	/// with any C# multicast delegate.
	/// </summary>
	public delegate bool WrongEnemyKilled(GameObject killedGuy);
	public static event WrongEnemyKilled onWrongEnemyKilled;

    /// <summary>
    /// Raised when the objective screen's start button is pressed, before that screen hides and the
    /// level's characters start.
    /// </summary>
    public delegate void StartGamePlay();
    public static event StartGamePlay OnStartGamePlay;
	#endregion EventStuff

	public GamePlayUIManager _gamePlayUIManager;
	public LevelCompleteFail _levelCompltFailScript;
	public ObjectiveScreen _objectiveScript;
	public PauseScrene _pauseScript;

	public PlayerWeapons playerWeapons;
	public InputControl inputControlHandler;
	public FPSPlayer fpsPlayerScript;
	public GameObject sniper3DFPSMain;

	/// <summary>
	/// Both arrays are indexed by SessionManager.currentLevelNumber (_playerTransforms in Awake,
	/// _levelsArr in startGamePlay), so each needs an entry for every level index that can be
	/// selected.
	/// </summary>
	public GameObject [] _levelsArr;
	public Transform []  _playerTransforms;
	public Material _daySkyBox;
	public Material _nightSkyBox;

	/// <summary>
	/// Assigned in startGamePlay during Start; any handler that runs before then sees null.
	/// </summary>
	[HideInInspector]
	public LevelScript _currentLevelScript;

	/// <summary>
	/// Used only when Constants.ISDEBUGMODE is true, and it replaces the level chosen in the
	/// session.
	/// </summary>
	public int currentLevelForDebug = 4;
	/// <summary>
	/// Set by whichever ending comes first, so later deaths or escapes cannot replace the hint or
	/// start a second LevelEndCR.
	/// </summary>
	bool isLevelEnd;


	void Awake() {
		// The override has to happen before any lookup by level index below, so that spawn,
		// objective and level all agree.
		if(Constants.ISDEBUGMODE)
			SessionManager.currentLevelNumber = currentLevelForDebug;

		// Must run before populateObjectiveScreenData, which reads EconomyManager._objectiveTxts.
		EconomyManager.loadGameEconomy ();

		//Setting position and initial rotation of player
		sniper3DFPSMain.transform.position = _playerTransforms [SessionManager.currentLevelNumber].position;
		sniper3DFPSMain.transform.rotation = _playerTransforms [SessionManager.currentLevelNumber].rotation;
		// Stays off until the objective screen's start button turns it back on in
		// ObjectiveScreen_onOBJbuttonclick.
		fpsPlayerScript.weaponCameraObj.SetActive( false );

		populateObjectiveScreenData ();
		_objectiveScript.gameObject.SetActive (true);

	}


	/// <summary>
	/// These are static events, so they keep a reference to this instance; OnDisable must remove
	/// every handler added here.
	/// </summary>
	void OnEnable() {
		GamePlayUIManager.OnButtonDown += GamePlayUIManager_OnButtonDown;
		GamePlayUIManager.OnButtonUp += GamePlayUIManager_OnButtonUp;
		GamePlayUIManager.OnPauseBtnEvent += GamePlayUIManager_OnPauseBtnEvent;

		LevelCompleteFail.OnLevelEndBtnEvent += LevelCompleteFail_OnLevelEndBtnEvent;

		ObjectiveScreen.onOBJbuttonclick += ObjectiveScreen_onOBJbuttonclick;

		PauseScrene.onPausebuttonclick += PauseScrene_onPausebuttonclick;

		WeaponBehavior.onBulletsUpdate += WeaponBehavior_onBulletsUpdate;
		WeaponBehavior.onFireOneShot += WeaponBehavior_onFireOneShot;

		CharacterBehaviour.OnCharacterEscaped += CharacterBehaviour_OnCharacterEscaped;
		S3DCharacterDamage.onDie += S3DCharacterDamage_onDie;
	}

	void OnDisable() {
		GamePlayUIManager.OnButtonDown -= GamePlayUIManager_OnButtonDown;
		GamePlayUIManager.OnButtonUp -= GamePlayUIManager_OnButtonUp;
		GamePlayUIManager.OnPauseBtnEvent -= GamePlayUIManager_OnPauseBtnEvent;

		LevelCompleteFail.OnLevelEndBtnEvent -= LevelCompleteFail_OnLevelEndBtnEvent;

		ObjectiveScreen.onOBJbuttonclick -= ObjectiveScreen_onOBJbuttonclick;

		PauseScrene.onPausebuttonclick -= PauseScrene_onPausebuttonclick;

		WeaponBehavior.onBulletsUpdate -= WeaponBehavior_onBulletsUpdate;
		WeaponBehavior.onFireOneShot -= WeaponBehavior_onFireOneShot;

		CharacterBehaviour.OnCharacterEscaped -= CharacterBehaviour_OnCharacterEscaped;
		S3DCharacterDamage.onDie -= S3DCharacterDamage_onDie;
	}



	/// <summary>
	/// Weapon specs are set before the level is activated and before updateGameplayUICR reads the
	/// clip values.
	/// </summary>
	void Start () {
		SetGunAndItsSpecs ();
		startGamePlay ();
	}


	void GamePlayUIManager_OnButtonDown (GameObject obj)
	{
		inputControlHandler.ButtonDown (obj);
	}

	void GamePlayUIManager_OnButtonUp (GameObject obj)
	{
		inputControlHandler.ButtonUp (obj);
	}

	void GamePlayUIManager_OnPauseBtnEvent ()
	{
		// Setting timeScale to 0 freezes scaled time, including LevelEndCR's wait, until the pause
		// screen's resume button sets it back to 1.
		Time.timeScale = 0;
		_pauseScript.gameObject.SetActive (true);
	}

	/// <summary>
	/// Retry reloads gameplay, home goes to GameScene, and next advances the level and wraps past
	/// the last _killCountArr entry; with 5 entries, level 4 becomes 5 and then 0. A button without
	/// any of these tags still triggers the load below, with loadingSceneIndex unchanged.
	/// </summary>
	void LevelCompleteFail_OnLevelEndBtnEvent (Button btn)
	{
		if (btn.CompareTag (Constants.TAG_BTN_LVLEND_RETRY)) {
			SessionManager.loadingSceneIndex = SceneNameEnum.GamePlayScene;	
		} else if (btn.CompareTag (Constants.TAG_BTN_LVLEND_HOME)) {
			SessionManager.loadingSceneIndex = SceneNameEnum.GameScene;
		} 
		else if (btn.CompareTag (Constants.TAG_BTN_LVLEND_NEXT)) {
			
			SessionManager.currentLevelNumber++;
			if (SessionManager.currentLevelNumber > EconomyManager._killCountArr.Length - 1)
				SessionManager.currentLevelNumber = 0;
			
			SessionManager.loadingSceneIndex = SceneNameEnum.GamePlayScene;	
		}
		// The loading scene reads SessionManager.loadingSceneIndex to decide which scene to open
		// next.
		SceneManager.LoadSceneAsync (SceneNameEnum.LoadingScene.ToString ());
	}

	void FPSPlayer_OnUpdateHealth(float val) {
		_gamePlayUIManager.UpdateText ("Health", Mathf.Round (val).ToString ());
	}


	void WeaponBehavior_OnUpdateAmmo(String str) {
		_gamePlayUIManager.UpdateText ("Ammo", str);
	}

	/// <summary>
	/// Any shot alerts every character still in the current level's list. The null check skips this
	/// when no level is assigned.
	/// </summary>
	void WeaponBehavior_onFireOneShot ()
	{
		if (_currentLevelScript != null) {
			_currentLevelScript.alertAllcharacters ();
		}
	}

	void ObjectiveScreen_onOBJbuttonclick (Button btn)
	{
		// Order of steps: notify subscribers, swap the objective screen for the HUD, enable the
		// weapon camera, then start the level's characters.
		if (btn.CompareTag (Constants.TAG_BTN_OBJECTIVE_START)) {
            if (OnStartGamePlay != null) {
                OnStartGamePlay();
            }
            
			_objectiveScript.gameObject.SetActive (false);
			_gamePlayUIManager.gameObject.SetActive (true);
			fpsPlayerScript.weaponCameraObj.SetActive (true );
			_currentLevelScript.startGame ();
		}
	}

	void WeaponBehavior_onBulletsUpdate (int totalBullets, int bulletsLeft)
	{
		_gamePlayUIManager.updateRemainingBullets (totalBullets, bulletsLeft);
	}

	/// <summary>
	/// Removed from _characters first, so later alerts skip the dead character. Checks run in
	/// order: innocent, wrong enemy, missed headshot, then count. isLevelEnd lets only the first
	/// ending set the hint and start LevelEndCR.
	/// </summary>
	public void S3DCharacterDamage_onDie (GameObject characterObj)
	{ 
		Debug.Log ("Gameplay...S3DCharacterDamage_onDie");
		_currentLevelScript._characters.Remove (characterObj);

		CharacterBehaviour _ch = characterObj.GetComponent<CharacterBehaviour> ();
		S3DCharacterDamage _damage = characterObj.GetComponent<S3DCharacterDamage> ();

		// Killing a civilian is always a failure, whatever the headshot or kill-count state.
		if (_ch.type == CharacterTypeEnum.CIVILIANFEMALE || _ch.type == CharacterTypeEnum.CIVILIANMALE) {
			if (!isLevelEnd) {
				isLevelEnd = true;
				_levelCompltFailScript.txt_failHint.text = Constants.LevelFailHintTexts(LevelFailHintEnum.INNOCENTKILL);
				StartCoroutine ("LevelEndCR", false);
			}

			return;
		} else if (_ch.type == CharacterTypeEnum.ENEMY) {

			// The null check covers the case of no subscribers, where no enemy counts as the wrong
			// one.
			if (onWrongEnemyKilled != null && onWrongEnemyKilled(characterObj)) {
                if (!isLevelEnd) {
                    isLevelEnd = true;
                    _levelCompltFailScript.txt_failHint.text = "You have killed wrong guy.";
                    StartCoroutine("LevelEndCR", false);
                }
                    
				return;
			}

			// On levels that require headshots, a body-shot kill of a HeadshotKill enemy fails the
			// level instead of counting.
			if (_ch.HeadshotKill && !_damage.hitHeadShot) {
				if (!isLevelEnd) {
					isLevelEnd = true;
					_levelCompltFailScript.txt_failHint.text = Constants.LevelFailHintTexts (LevelFailHintEnum.HEADSHOT);
					StartCoroutine ("LevelEndCR", false);
				}
				return;
			}

			// Only enemies that pass every check above are counted. Characters of any other type
			// are only removed from the list.
			_currentLevelScript.killCount++;

			// If _killCountArr holds 3 for this level, the third valid kill starts LevelEndCR with
			// true.
			if (!isLevelEnd && _currentLevelScript.killCount >= EconomyManager._killCountArr [SessionManager.currentLevelNumber]) {
				isLevelEnd = true;
				StartCoroutine ("LevelEndCR", true);
			}
		}
	}

	/// <summary>
	/// Home and restart reset timeScale before the synchronous load, because timeScale carries over
	/// into the next scene and would otherwise stay at 0.
	/// </summary>
	void PauseScrene_onPausebuttonclick (Button btn)
	{
		if (btn.CompareTag (Constants.TAG_BTN_PAUSE_RESUME)) {
			Time.timeScale = 1;
			_pauseScript.gameObject.SetActive (false);
		} else if (btn.CompareTag (Constants.TAG_BTN_PAUSE_HOME)) {
			SessionManager.loadingSceneIndex = SceneNameEnum.GameScene;
			Time.timeScale = 1;
			SceneManager.LoadScene (SceneNameEnum.LoadingScene.ToString ());
		} else if (btn.CompareTag (Constants.TAG_BTN_PAUSE_RESTART)) {
			SessionManager.loadingSceneIndex = SceneNameEnum.GamePlayScene;
			Time.timeScale = 1;
			SceneManager.LoadScene (SceneNameEnum.LoadingScene.ToString ());
		}
	}

	/// <summary>
	/// Any escape ends the level as a failure with its own hint.
	/// </summary>
	void CharacterBehaviour_OnCharacterEscaped (GameObject character)
	{
		if (!isLevelEnd) {
			isLevelEnd = true;
			_levelCompltFailScript.txt_failHint.text = "Criminal has escaped, you need to shoot fast.";
			StartCoroutine ("LevelEndCR", false);
		}
	}


	public void OnPlayerHit(float damage) {
	}

	/// <summary>
	/// Ends as a failure without setting a hint, so txt_failHint keeps whatever text it already
	/// has.
	/// </summary>
	public void OnPlayerDeath() {
		if (!isLevelEnd) {
			isLevelEnd = true;
			StartCoroutine ("LevelEndCR", false);
		}
	}


	/// <summary>
	/// After 0.1 seconds, shows bulletsLeft over bulletsPerClip for whichever weapon is current at
	/// that moment.
	/// </summary>
	IEnumerator updateGameplayUICR() {
		yield return new WaitForSeconds (0.1f);
		_gamePlayUIManager.updateRemainingBullets (fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsPerClip,
			fpsPlayerScript.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.bulletsLeft);
	}

	/// <summary>
	/// Waits 3 seconds of scaled time, so a pause stops the countdown. It then turns the panel on
	/// and shows either its complete or its fail layout.
	/// </summary>
	IEnumerator LevelEndCR(bool isLevelComplete) {
		yield return new WaitForSeconds (3);

		if (!isLevelComplete) {
			_levelCompltFailScript.gameObject.SetActive (true);
			_levelCompltFailScript.showLevelFail ();
		} else {
			_levelCompltFailScript.gameObject.SetActive (true);
			_levelCompltFailScript.showLevelComplete ();
		}
	}

	/// <summary>
	/// The chosen gun index becomes the first weapon. Level index 6 also overrides the current
	/// weapon to a 0.3 fire rate and 5-round clip, ammo and reload.
	/// </summary>
	public void SetGunAndItsSpecs () {
		//Setting Selected Gun
		playerWeapons.firstWeapon = SessionManager.currentSelectedGunIndex;

		if (SessionManager.currentLevelNumber == 6) {
			playerWeapons.CurrentWeaponBehaviorComponent.fireRate = 0.3f;
			playerWeapons.CurrentWeaponBehaviorComponent.bulletsPerClip = 5;
			playerWeapons.CurrentWeaponBehaviorComponent.bulletsLeft = 5;
			playerWeapons.CurrentWeaponBehaviorComponent.bulletsToReload = 5;
		}
	}

	/// <summary>
	/// The LevelScript must be cached before LoadDayNightSettings reads its isDay flag.
	/// </summary>
	void startGamePlay() {
		_levelsArr [SessionManager.currentLevelNumber].SetActive (true);
		_currentLevelScript = _levelsArr [SessionManager.currentLevelNumber].GetComponent<LevelScript> ();

		LoadDayNightSettings ();
		StartCoroutine ("updateGameplayUICR");
	}

	/// <summary>
	/// The objective text comes from the same level index used for spawn and level selection.
	/// </summary>
	void populateObjectiveScreenData () {
		ObjectiveScreenModel _objectiveModel = new ObjectiveScreenModel ();
		_objectiveModel.objectiveTxt = EconomyManager._objectiveTxts [SessionManager.currentLevelNumber];
		_objectiveScript._dataModel = _objectiveModel;
	}

	void LoadDayNightSettings() {
		if (_currentLevelScript.isDay) {
			RenderSettings.skybox = _daySkyBox;
			// Channel values from 0 to 255 are divided by 255 to fit Color's 0 to 1 range.
			RenderSettings.ambientLight = new Color (255f/ 255f, 244f / 255f, 214f / 255f, 1);
		} else {
			RenderSettings.skybox = _nightSkyBox;
			RenderSettings.ambientLight = new Color (33f/ 255f, 33f / 255f, 33f / 255f, 1);
		}
	}
}
