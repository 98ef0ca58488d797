// The sniper template's scenes: GameScene (its menu screens), LoadingScene, and GamePlayScene (the
// player, its weapons, the UI screens and ten levels with their characters).
using System;
using System.Collections.Generic;
using SelleNix;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

public static class TemplateScenes
{
	// Enemies a level holds: as many as its kills (EconomyManager._killCountArr).
	static readonly int[] enemyCounts = { 1, 1, 2, 1, 2, 3, 1, 2, 3, 3 };
	/// <summary>
	/// Level indices: the briefcase scene is the seventh level, and headshot kills apply to the
	/// fourth.
	/// </summary>
	const int BriefcaseLevel = 6, HeadshotLevel = 3;

	public static void BuildGameScene ()
	{
		// The manager is given all four screens; only the main menu starts active.
		GameManager manager = Add<GameManager> (Obj ("GameManager"));
		GameObject canvas = Obj ("Canvas");
		MainMenu menu = manager._mainMenuObj = Add<MainMenu> (Obj ("MainMenu", canvas));
		LevelSelection selection = manager._levelSelectionObj = Add<LevelSelection> (Obj ("LevelSelection", canvas, false));
		Store store = manager._storeObj = Add<Store> (Obj ("Store", canvas, false));
		AboutUS about = manager._aboutUS = Add<AboutUS> (Obj ("AboutUS", canvas, false));
		// Each Tagged button hands itself to the screen's buttonClick, which can tell the buttons
		// apart by their tags.
		Tagged ("PlayButton", menu.gameObject, Constants.TAG_BTN_MMPLAY, menu.buttonClick);
		Tagged ("StoreButton", menu.gameObject, Constants.TAG_BTN_MMSTORE, menu.buttonClick);
		Tagged ("AboutUsButton", menu.gameObject, Constants.TAG_BTN_MMABOUTUS, menu.buttonClick);
		// Each level button is also the play button: it picks its level, then asks to play.
		for (int i = 0; i < 10; i++) {
			// Copied inside the loop so each listener keeps its own level index.
			int index = i;
			Button level = Tagged ("LevelButton" + i, selection.gameObject, Constants.TAG_BTN_LSPlAY, b => selection.onSelectedLevelButtonClick (index));
			// Listeners run in the order they were added. The level is selected first, then the
			// play handling runs for the same button.
			level.onClick.AddListener (() => selection.buttonClick (level));
		}
		Tagged ("LevelSelectionBack", selection.gameObject, Constants.TAG_BTN_LSBACK, selection.buttonClick);
		Tagged ("StoreBack", store.gameObject, Constants.TAG_BTN_STBACK, store.buttonClick);
		Tagged ("AboutUsBack", about.gameObject, Constants.TAG_BTN_ABOUTUS_BACK, about.buttonClick);
	}

	public static void BuildLoadingScene ()
	{
		Add<LoadingScene> (Obj ("LoadingScene"));
	}

	public static void BuildGamePlayScene ()
	{
		// The player root holds FPSPlayer, which holds the weapon camera and PlayerWeapons.
		GameObject player = Obj ("sniper3DFPSMain");
		GameObject fpsObject = Obj ("FPSPlayer", player);
		GameObject weaponCamera = Obj ("WeaponCamera", fpsObject);
		Add<Camera> (weaponCamera);
		PlayerWeapons weapons = Add<PlayerWeapons> (Obj ("PlayerWeapons", fpsObject));
		// The rifle fires every 0.5 s with a clip of 10; the sniper fires every 1 s with a clip of
		// 7. Clip, rounds left and reload amount are all set to the same number.
		weapons.weaponOrder = new[] { Weapon ("Rifle", weapons, 0.5f, 10), Weapon ("Sniper", weapons, 1, 7) };
		FPSPlayer fps = Add<FPSPlayer> (fpsObject, f => {
			f.weaponCameraObj = weaponCamera;
			f.PlayerWeaponsComponent = weapons;
		});

		// The screens come before the manager, which opens the objective screen as it wakes.
		GameObject canvas = Obj ("Canvas");
		// The HUD starts inactive.
		GameObject hud = Obj ("GamePlayUI", canvas, false);
		GamePlayUIManager ui = Add<GamePlayUIManager> (hud, u => {
			// The labels are created under the HUD while the manager's setup runs.
			u.healthText = Label ("HealthText", hud, "100");
			u.clipText = Label ("ClipText", hud);
		});
		GameObject fireButton = Obj ("FireButton", hud);
		Btn ("PauseButton", hud, ui.pauseButtonAction);
		ZoomSlider (hud);
		Add<GSFPSTouchesHandler> (Obj ("TouchArea", hud));
		// InputControl sits under the player root and shares the player's PlayerWeapons.
		InputControl input = Add<InputControl> (Obj ("InputControl", player), c => {
			c.fireButton = fireButton;
			c.playerWeapons = weapons;
		});

		// The objective screen starts inactive, with its text label and a start button.
		ObjectiveScreen objective = Add<ObjectiveScreen> (Obj ("ObjectiveScreen", canvas, false));
		objective.txt_objective = Label ("ObjectiveText", objective.gameObject);
		Tagged ("StartButton", objective.gameObject, Constants.TAG_BTN_OBJECTIVE_START, objective.buttonClick);

		PauseScrene pause = Add<PauseScrene> (Obj ("PauseScreen", canvas, false));
		Tagged ("ResumeButton", pause.gameObject, Constants.TAG_BTN_PAUSE_RESUME, pause.buttonClick);
		Tagged ("PauseHomeButton", pause.gameObject, Constants.TAG_BTN_PAUSE_HOME, pause.buttonClick);
		Tagged ("RestartButton", pause.gameObject, Constants.TAG_BTN_PAUSE_RESTART, pause.buttonClick);

		LevelCompleteFail end = Add<LevelCompleteFail> (Obj ("LevelCompleteFail", canvas, false));
		GameObject panel = end.gameObject;
		end.txt_levelComplete_H = Label ("LevelCompleteText", panel, "Level Complete");
		end.txt_levelFail_H = Label ("LevelFailText", panel, "Level Failed");
		end.txt_cash_V = Label ("CashText", panel, "0");
		end.txt_coins_V = Label ("CoinsText", panel, "0");
		end.txt_failHint = Label ("FailHintText", panel);
		end.btn_home = Tagged ("HomeButton", panel, Constants.TAG_BTN_LVLEND_HOME, end.LevelCompleteFail_ButtonAction);
		end.btn_next = Tagged ("NextButton", panel, Constants.TAG_BTN_LVLEND_NEXT, end.LevelCompleteFail_ButtonAction);
		end.btn_retry = Tagged ("RetryButton", panel, Constants.TAG_BTN_LVLEND_RETRY, end.LevelCompleteFail_ButtonAction);

		// Ten levels under "Levels", each with its own player position.
		GameObject levelsRoot = Obj ("Levels");
		GameObject[] levels = new GameObject[10];
		Transform[] playerSpots = new Transform[10];
		for (int i = 0; i < 10; i++) {
			LevelScript level = Level (levelsRoot, i);
			levels [i] = level.gameObject;
			playerSpots [i] = Obj ("PlayerPosition", levels [i]).transform;
			// The position is local to the level, so level 4, at x 400, puts the player at
			// (400,20,-40).
			playerSpots [i].localPosition = new Vector3 (0, 20, -40);
		}

		Add<GamePlayManager> (Obj ("GamePlayManager"), m => {
			m._gamePlayUIManager = ui;
			m._levelCompltFailScript = end;
			m._objectiveScript = objective;
			m._pauseScript = pause;
			m.playerWeapons = weapons;
			m.inputControlHandler = input;
			m.fpsPlayerScript = fps;
			m.sniper3DFPSMain = player;
			m._levelsArr = levels;
			m._playerTransforms = playerSpots;
			// The skyboxes are blank named materials.
			m._daySkyBox = Blank<Material> ("DaySkybox");
			m._nightSkyBox = Blank<Material> ("NightSkybox");
		});
	}

	/// <summary>A button tagged for its screen's handler, which gets the button itself.</summary>
	static Button Tagged (string name, GameObject parent, string tag, Action<Button> onClick)
	{
		// The lambda captures the variable, not its value. Btn has returned and assigned it before
		// any click can happen.
		Button button = null;
		button = Btn (name, parent, () => onClick (button), tag: tag);
		return button;
	}

	static WeaponBehavior Weapon (string name, PlayerWeapons weapons, float fireRate, int clip)
	{
		return Add<WeaponBehavior> (Obj (name, weapons.gameObject), w => {
			w.fireRate = fireRate;
			w.bulletsPerClip = w.bulletsLeft = w.bulletsToReload = clip;
		});
	}

	static void ZoomSlider (GameObject hud)
	{
		GameObject slider = Obj ("ZoomSlider", hud);
		// The slider gets an explicit RectTransform, which the lever and handle are sized against.
		slider.AddComponent<RectTransform> ();
		Add<TouchesHandler> (slider);
		// The lever is 40×200 and the handle 40×40; the handle is a child of the lever.
		RectTransform lever = Rect ("Lever", slider, 200);
		Add<SliderController> (slider, s => {
			s.handleLeverRT = lever;
			s.handleRT = Rect ("Handle", lever.gameObject, 40);
		});
		GameObject label = Obj ("SliderValue", hud);
		// The label's Text, reading "0", is created inside the DemoSlider setup and assigned at
		// once.
		Add<DemoSlider> (label, d => d.sliderValueLabel = Add<Text> (label, t => t.text = "0"));
	}

	static RectTransform Rect (string name, GameObject parent, float height)
	{
		RectTransform rect = Obj (name, parent).AddComponent<RectTransform> ();
		rect.sizeDelta = new Vector2 (40, height);
		return rect;
	}

	/// <summary>
	/// A level (inactive until the manager picks it) with its enemies and two passers-by. On the
	/// briefcase level a courier hands his case to the target where their paths meet.
	/// </summary>
	static LevelScript Level (GameObject parent, int index)
	{
		GameObject g = Obj ("Level" + index, parent, false);
		// Levels lie 100 apart along x. Even indices (0, 2, 4, 6, 8) are day levels.
		g.transform.position = new Vector3 (index * 100, 0, 0);
		LevelScript level = Add<LevelScript> (g, l => {
			l.isDay = index % 2 == 0;
			l._characters = new List<GameObject> ();
		});
		int enemies = enemyCounts [index];
		if (index == BriefcaseLevel) {
			// Waypoint positions are world positions. On level 6, at x 600, the buyer's path runs
			// 611, 591, 571 and the courier's runs 610, 630, 650, so their first waypoints are 1
			// apart.
			CharacterBehaviour buyer = Character (level, "Buyer", CharacterTypeEnum.ENEMY, new Vector3 (21, 0, 0), -10, true);
			CharacterBehaviour courier = Character (level, "Courier", CharacterTypeEnum.ENEMY, Vector3.zero, 10, false);
			Briefcase (buyer, false, true);
			BreifcaseExchange exchange = Briefcase (courier, true, false);
			// This relies on Character having added one event per waypoint. Reaching the courier's
			// first waypoint starts the exchange with the buyer.
			courier.GetComponent<SWS.splineMove> ().events [0].AddListener (() => exchange.BriefCaseExchangeWith (buyer.gameObject));
			enemies = 0;
		}
		for (int k = 1; k <= enemies; k++)
			Character (level, k == 1 ? "Enemy" : "Enemy" + k, CharacterTypeEnum.ENEMY, new Vector3 (0, 0, k * 5), 20, true).HeadshotKill = index == HeadshotLevel;
		// The passers-by walk off without escaping.
		Character (level, "Man", CharacterTypeEnum.CIVILIANMALE, new Vector3 (0, 0, 20), 20, false);
		Character (level, "Woman", CharacterTypeEnum.CIVILIANFEMALE, new Vector3 (0, 0, 25), 20, false);
		return level;
	}

	/// <summary>
	/// A character at start in its level: idle, then walking a path of three waypoints, the first
	/// firstLeg along x and then 20 apart. A target's last waypoint is its escape; passers-by and
	/// the courier just walk off.
	/// </summary>
	static CharacterBehaviour Character (LevelScript level, string role, CharacterTypeEnum type, Vector3 start, float firstLeg, bool escapes)
	{
		// The name carries the level prefix, for example "Level6Buyer".
		GameObject g = Obj (level.name + role, level.gameObject);
		g.transform.localPosition = start;
		Obj ("Head", g);
		Add<Animation> (g);
		// The path mover starts disabled.
		SWS.splineMove path = Add<SWS.splineMove> (g, p => p.enabled = false);
		bool woman = type == CharacterTypeEnum.CIVILIANFEMALE;
		CharacterBehaviour character = Add<CharacterBehaviour> (g, c => {
			c.type = type;
			c._walkSpeed = 1.5f;
			c._runSpeed = 5;
			c.timeBeforeWalk = 3;
			c.timeBeforeRun = 2;
			c.startAnimState = CharacterAnimEnum.unarmed_idle_01;
			c._alertAnimState = CharacterAnimEnum.Alert_02;
			c._deathAnimState = CharacterAnimEnum.standing_death_forward_01;
			// Only the female civilian gets the girl's run.
			c._runAnimState = woman ? CharacterAnimEnum.fast_run_inPlace_Girl : CharacterAnimEnum.standard_run_inPlace;
		});
		Add<S3DCharacterDamage> (g);
		// The path holder is a sibling under the level, not a child of the character, so the
		// waypoints stay put while the character walks.
		GameObject way = Obj (g.name + "Path", level.gameObject);
		path.waypoints = new Transform[3];
		for (int w = 0; w < 3; w++) {
			path.waypoints [w] = Obj ("Waypoint" + w, way).transform;
			// For example, level 2's first enemy starts at (200,0,5) with a first leg of 20. Its
			// waypoints are at x 220, 240 and 260, all at z 5.
			path.waypoints [w].position = g.transform.position + new Vector3 (firstLeg + Math.Sign (firstLeg) * 20 * w, 0, 0);
			// One event per waypoint, so events 0–2 always exist for the listeners added here and
			// by the briefcase code.
			path.events.Add (new UnityEngine.Events.UnityEvent ());
		}
		// The last waypoint's event reports this character as escaped.
		if (escapes)
			path.events [2].AddListener (() => character.characterEscaped (g));
		level._characters.Add (g);
		return character;
	}

	static BreifcaseExchange Briefcase (CharacterBehaviour character, bool carrying, bool target)
	{
		// These animations replace the run and death states that Character set.
		character._runAnimState = CharacterAnimEnum.Suitcase_Run;
		character._deathAnimState = CharacterAnimEnum.Suitcase_death;
		return Add<BreifcaseExchange> (character.gameObject, b => {
			// The briefcase is active only on the carrier. targetGuy marks the buyer.
			b.briefCase = Obj ("Briefcase", character.gameObject, carrying);
			b.targetGuy = target;
		});
	}
}
