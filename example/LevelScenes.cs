// The story level scenes that Gameplay_Script_Handler runs: Level1 (levels 1–10) and Level2(Shooting)
// (levels 11–12). One LevelHandler object a level, totalLevels[n] being level n; the handler's UI in the
// child order it indexes. The handler is the last root, so everything else is awake when it starts a level.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

public static class LevelScenes
{
	/// <summary>
	/// Twelve objective lines, in the order of levels 1–12. Both scenes hand this same array to the
	/// handler.
	/// </summary>
	static readonly string[] objectives = {
		"Reach the house and find the kidnapped girl.",
		"Pick up the witness in the police car.",
		"Pick up the prisoner and drop him at the police station.",
		"Transform, take the bat and stop the thieves.",
		"Clear the gang's hideouts before the bomber gets away.",
		"Find your son in the market.",
		"Drive to the bank and pick up the manager.",
		"Pick up the injured officer and drop him at the hospital.",
		"Transform and stop the robbers at the mall.",
		"Clear the harbour before the bomber reaches the ship.",
		"Shoot the kidnappers in the warehouse.",
		"Shoot the gang on the rooftops before time runs out."
	};

	// What the scene being built shares between its levels; the buttons call the handler built last.
	static Gameplay_Script_Handler handler;
	/// <summary>
	/// Thirteen slots, so level n sits at index n. Index 0 stays null; Level1 fills 1–10 and Level2
	/// fills 11–12, leaving the other scene's slots null.
	/// </summary>
	static GameObject[] levels;
	static bl_MiniMap miniMap;
	static Text timerText;
	/// <summary>
	/// These are static, so they outlive one build. Common resets the ones that one scene sets and
	/// the other does not.
	/// </summary>
	static GameObject canvas, cutScenes, fighterMom, simpleMom, policeVehicle, rccCamera, momControls, vehicleControls, fpsPlayer, fpsControls;

	public static void BuildLevel1 ()
	{
		// Common must run first. It creates the canvas, cut scenes, minimap, control groups and
		// FPS player, which the code below and every Level call read.
		Common ();
		// FighterMom stands for the project's prefab: a template outside the live scene, copied by the transformation.
		fighterMom = Obj ("FighterMom", Obj ("Prefabs", null, false), true, "Player");
		// Weapon parents each weapon under fighterMom, so fighterMom must already be assigned
		// here.
		GameObject[] weapons = { Weapon ("Bat"), Weapon ("Knife") };
		Add<vMeleeManager> (fighterMom);
		Add<PlayerWeaponManager> (fighterMom, m => m.allWeapons = weapons);

		GameObject rig = Obj ("MomRig", null, false);
		GameObject cam = Obj ("MomCamera", rig);
		GameObject effects = Obj ("TransformEffects", rig);
		Obj ("MagicSmoke", effects, false);
		Obj ("MagicSparks", effects, false);
		simpleMom = Obj ("SimpleMom", rig, true, "Player");
		// The camera's target is set only after simpleMom exists, since the lambda reads the field
		// when Add runs.
		Add<v3rdPersonCamera> (cam, c => c.target = simpleMom.transform);

		policeVehicle = Obj ("PoliceVehicle", null, false);
		GameObject car = Obj ("PoliceCar", policeVehicle, true, "Player");
		Add<RCC_CarControllerV3> (car);
		Add<Rigidbody> (car);
		// The collider sits two levels under the car (PoliceCar, CarBody, CarCollider), and each
		// of them is tagged Player.
		Add<Collider> (Obj ("CarCollider", Obj ("CarBody", car), true, "Player"));
		rccCamera = Obj ("RCCCamera");
		Add<RCCResetScene> (Obj ("RCCResetScene"));
		GameObject zones = Obj ("BrakeZones");
		// Each BrakeZone call creates its object under the container and returns its transform,
		// which goes into the container's list. For example, BrakeZone1 sits at (0,0,50) with a
		// box 8×3×20.
		Add<RCC_AIBrakeZonesContainer> (zones, z => {
			z.brakeZones.Add (BrakeZone ("BrakeZone1", zones, new Vector3 (0, 0, 50), new Vector3 (8, 3, 20)));
			z.brakeZones.Add (BrakeZone ("BrakeZone2", zones, new Vector3 (120, 0, 0), new Vector3 (12, 3, 10)));
		});

		// Door[h] holds house h's doors; CollisoinDetect counts a door among its siblings and its house among the houses.
		GameObject houses = Obj ("Houses");
		// Each array element is the "…Doors" holder returned by House, not the house itself.
		// Level2 passes an empty array instead.
		GameObject[] doors = { House (houses, "House1", "House1FrontDoor", "House1BackDoor"), House (houses, "House2", "House2Door") };
		Add<CollisoinDetect> (Obj ("Ladder"), c => c.Ladder = true);

		// Nothing in the game's scripts starts these: the cut scene's animation events call startPrinting.
		GameObject cutScene = cutScenes.transform.GetChild (1).gameObject;
		Text counter = Label ("CutSceneCounter", cutScene);
		Add<LetterTyping> (counter.gameObject, t => t.MyText = counter);
		Text subtitle = Label ("CutSceneSubtitle", cutScene);
		Add<LetterTyping_Handler> (subtitle.gameObject, t => t.MyText = subtitle);

		// Levels 6–10 repeat the kinds of levels 1–5. Only the cut-scene and weapon flags and
		// CarPickUp's final flag differ.
		Foot (1, true);
		CarPickUp (2, false);
		CarDrop (3);
		Fight (4, true);
		Rigs (5);
		Foot (6, false);
		CarPickUp (7, true);
		CarDrop (8);
		Fight (9, false);
		Rigs (10);
		Handler (doors);
	}

	public static void BuildLevel2 ()
	{
		// Level2 builds no FighterMom, SimpleMom, car or RCC camera. Those fields stay null from
		// Common's reset, and its level handlers get null there.
		Common ();
		Shooting (11, 2, false);
		Shooting (12, 3, true);
		Handler (new GameObject[0]);
	}

	/// <summary>What both scenes hold: sound, ads, the handler's UI, cut scenes, the FPS player, the minimap, the input.</summary>
	static void Common ()
	{
		// The reset matters because the statics survive between builds. Building Level2 after
		// Level1 would otherwise hand Level1's destroyed or foreign objects to Level2's handlers.
		levels = new GameObject[13];
		fighterMom = simpleMom = policeVehicle = rccCamera = null;
		// Sound and ads: the first copy is kept across scenes (MainMenu's, coming from it); these let a level start on its own.
		MainMenuScene.SoundManager ();
		Add<ConsoliAds> (Obj ("ConsoliAds"), a => a.rateUsURL = "market://details?id=com.example.thisgame");

		canvas = Obj ("Canvas");
		GameObject top = Obj ("TopButtons", canvas);
		// The button lambdas read the static handler only when clicked. That lets them be wired
		// here although handler is assigned last, in Handler.
		Btn ("PauseButton", top, () => handler.pause_game_play ());
		Label ("TargetsText", top);
		timerText = Label ("TimerText", top);
		Text bullets = Label ("BulletsText", top);
		Btn ("DoorOpenButton", top, () => handler.DoorOpenBtnPressed (), false);
		// The hint is a child of the transform button, and both start inactive.
		Obj ("TransformHint", Btn ("TransformButton", top, () => handler.MomTransformation (), false).gameObject, false);
		Obj ("ActionButton", top, false);
		// The bullets label becomes the UI manager's clip text.
		Add<GamePlayUIManager> (canvas, u => u.clipText = bullets);

		GameObject controls = Obj ("ControlButtons", canvas);
		momControls = Obj ("MomControls", controls, false);
		GameObject momButtons = Obj ("MomButtons", momControls);
		Obj ("JumpButton", momButtons);
		Obj ("SprintButton", momButtons);
		Obj ("PunchButton", momButtons, false);
		Obj ("KickButton", momButtons, false);
		vehicleControls = Obj ("VehicleControls", controls, false);
		fpsControls = Obj ("FPSControls", controls, false);
		GameObject fire = Obj ("FireButton", fpsControls);

		GameObject joysticks = Obj ("Joysticks", canvas);
		Obj ("CarSteeringWheel", joysticks);
		Add<InvectorJoystick> (Obj ("MomJoystick", Obj ("MomJoystickArea", joysticks)));

		// The parking image starts with a fill of 0.
		Add<Image> (Obj ("ParkingImage", canvas, false), i => i.fillAmount = 0);
		Obj ("LoadingScreen", canvas, false);
		GameObject objective = Obj ("ObjectiveDialog", canvas, false);
		Obj ("ObjectiveBackground", objective);
		Label ("ObjectiveTitle", objective, "Objective");
		GameObject box = Obj ("ObjectiveBox", objective);
		Obj ("ObjectiveIcon", box);
		Label ("ObjectiveText", box);
		Btn ("OkButton", objective, () => handler.Ok_dailoug_pressed ());
		GameObject pause = Obj ("PauseDialog", canvas, false);
		Btn ("ResumeButton", pause, () => handler.resume_game_play ());
		Btn ("RestartButton", pause, () => handler.restart_game_play ());
		Btn ("HomeButton", pause, () => handler.home ());
		GameObject fail = Obj ("LevelFailPanel", canvas, false);
		// FailText must stay the panel's first child, because Handler reads failText through
		// GetChild(0).
		Label ("FailText", fail);
		Btn ("RetryButton", fail, () => handler.restart_game_play ());
		Btn ("FailHomeButton", fail, () => handler.home ());
		Btn ("NextButton", Obj ("LevelCompletePanel", canvas, false), () => handler.next_button_pressed ());
		GameObject rate = Obj ("RateDialog", canvas, false);
		Btn ("RateUsButton", rate, () => handler.rateUSButton ());
		Btn ("NotNowButton", rate, () => handler.not_now_rate ());

		cutScenes = Obj ("CutScenes");
		// Inclusive bound: 13 cut scenes, each named by its index and all inactive.
		for (int n = 0; n <= 12; n++)
			Obj ("CutScene" + n, cutScenes, false);

		fpsPlayer = Obj ("FPSPlayer", null, false);
		// The pistol fires every 0.3 s and starts with a full clip of 12.
		WeaponBehavior pistol = Add<WeaponBehavior> (Obj ("Pistol", fpsPlayer), w => {
			w.fireRate = 0.3f;
			w.bulletsPerClip = w.bulletsLeft = 12;
		});
		// One PlayerWeapons holds only the pistol. FPSPlayer and InputControl are given this same
		// instance.
		PlayerWeapons weaponsKit = Add<PlayerWeapons> (fpsPlayer, p => p.weaponOrder = new[] { pistol });
		Add<FPSPlayer> (fpsPlayer, p => p.PlayerWeaponsComponent = weaponsKit);
		miniMap = Add<bl_MiniMap> (Obj ("MiniMapPlayer", null, false));
		Add<InputControl> (Obj ("InputControl"), i => {
			i.fireButton = fire;
			i.playerWeapons = weaponsKit;
		});
	}

	static void Handler (GameObject[] doors)
	{
		// Every UI lookup below is by name under the canvas. If a name differs from the ones
		// Common creates, Find returns null and the following .gameObject or GetComponent throws
		// inside the setup.
		Transform ui = canvas.transform;
		handler = Add<Gameplay_Script_Handler> (Obj ("GameplayHandler"), h => {
			h.map_Player = miniMap.gameObject;
			h.objective_dailoug = ui.Find ("ObjectiveDialog").gameObject;
			h.objectiveText = objectives;
			h.CutScenes = cutScenes;
			h.gp_1 = ui.Find ("TopButtons").gameObject;
			h.gp_2 = ui.Find ("ControlButtons").gameObject;
			h.gp_3 = ui.Find ("Joysticks").gameObject;
			h.loadingScreenObject = ui.Find ("LoadingScreen").gameObject;
			h.pause_dailoug = ui.Find ("PauseDialog").gameObject;
			h.level_fail = ui.Find ("LevelFailPanel").gameObject;
			h.failText = h.level_fail.transform.GetChild (0).GetComponent<Text> ();
			h.level_complete = ui.Find ("LevelCompletePanel").gameObject;
			h.rate_us_dialoug = ui.Find ("RateDialog").gameObject;
			// The handler gets the full 13-slot array, so totalLevels[n] is level n and the other
			// scene's slots are null.
			h.totalLevels = levels;
			h.Targets = h.gp_1.transform.Find ("TargetsText").GetComponent<Text> ();
			h.parkingImage = ui.Find ("ParkingImage").GetComponent<Image> ();
			h.DoorOpenBtn = h.gp_1.transform.Find ("DoorOpenButton").gameObject;
			h.TransformBtn = h.gp_1.transform.Find ("TransformButton").gameObject;
			h.ActionButton = h.gp_1.transform.Find ("ActionButton").gameObject;
			h.Door = doors;
			// Found through Host by name; Common created "InputControl" as a root.
			h.inputControlHandler = Host.Find ("InputControl").GetComponent<InputControl> ();
			h._gamePlayUIManager = canvas.GetComponent<GamePlayUIManager> ();
			h.fpsPlayerScript = fpsPlayer.GetComponent<FPSPlayer> ();
		});
	}

	static GameObject Weapon (string name)
	{
		// Each weapon starts inactive under FighterMom, with a "{name}HitBox" child that carries
		// the vMeleeWeapon.
		GameObject weapon = Obj (name, fighterMom, false);
		Add<vMeleeWeapon> (Obj (name + "HitBox", weapon));
		return weapon;
	}

	static Transform BrakeZone (string name, GameObject container, Vector3 position, Vector3 size)
	{
		GameObject zone = Obj (name, container);
		// This is a world position, because the zone's parent is the BrakeZones root at the
		// origin.
		zone.transform.position = position;
		Add<RCC_AIBrakeZone> (zone);
		Add<BoxCollider> (zone, b => b.size = size);
		return zone.transform;
	}

	static GameObject House (GameObject houses, string name, params string[] doorNames)
	{
		// Builds House → "{name}Doors" → one object per door name. Each door gets a
		// CollisoinDetect, a disabled Animator and a BoxCollider.
		GameObject holder = Obj (name + "Doors", Obj (name, houses));
		foreach (string door in doorNames) {
			GameObject g = Obj (door, holder);
			Add<CollisoinDetect> (g);
			Add<Animator> (g, a => a.enabled = false);
			Add<BoxCollider> (g);
		}
		return holder;
	}

	/// <summary>Level n's object with its LevelHandler, its spawn point at child 0 and the shared player forms.</summary>
	static LevelHandler Level (int n, int targets, System.Action<LevelHandler> kind)
	{
		// The level is stored at levels[n] and starts inactive. The spawn goes at (n·100, 0, 10),
		// so level 3 spawns at (300,0,10) and the levels lie 100 apart along x.
		GameObject g = levels [n] = Obj ("Level" + n, null, false);
		Transform spawn = Obj ("Level" + n + "Spawn", g).transform;
		spawn.position = new Vector3 (n * 100, 0, 10);
		// The shared fields are set first, then kind sets the level's own flags. Both run inside
		// the setup, before Add returns.
		return Add<LevelHandler> (g, l => {
			l.mapTarget = miniMap;
			l.Player = spawn;
			l.TotalTargets = targets;
			l.FighterMom = fighterMom;
			l.SimpleMom = simpleMom;
			l.policeVehicle = policeVehicle;
			l.MomControls = momControls;
			l.vehicleControls = vehicleControls;
			l.FPSPlayer = fpsPlayer;
			l.FPSControls = fpsControls;
			kind (l);
		});
	}

	static GameObject Child (LevelHandler level, string name, bool active = true, string tag = null)
	{
		// Prefixes the level's name, so Child(level 7, "DropTarget") makes "Level7DropTarget"
		// under Level7.
		return Obj (level.name + name, level.gameObject, active, tag);
	}

	static void Timer (LevelHandler level, float seconds)
	{
		// The timer starts disabled. All timers write the one shared TimerText label.
		Add<TimerScript> (level.gameObject, t => {
			t.enabled = false;
			t.levelTime = seconds;
			t.timerText = timerText;
		});
	}

	/// <summary>A pick-up or drop point, two levels under its LevelHandler as PickDropTrigger expects.</summary>
	static PickDropTrigger Point (LevelHandler level, string name, PickDropTrigger.Type type, bool active, System.Action<PickDropTrigger> setup)
	{
		// The "{level}Points" holder is created by the first Point call and found again by later
		// ones. That is how CarDrop's two points share one holder.
		Transform points = level.transform.Find (level.name + "Points") ?? Child (level, "Points").transform;
		GameObject g = Obj (level.name + name, points.gameObject, active);
		Add<bl_MiniMapItem> (g);
		return Add<PickDropTrigger> (g, p => {
			p.type = type;
			p.RCCCamera = rccCamera;
			setup (p);
		});
	}

	static void Foot (int n, bool cutScene)
	{
		// Two targets on foot, with or without a cut scene.
		Level (n, 2, l => {
			l.personLevel = true;
			l.hasCutScene = cutScene;
		});
	}

	/// <summary>By car to a pick-up point: the final one completes the level, the other continues on foot at a second position.</summary>
	static void CarPickUp (int n, bool final)
	{
		// One target and a 90-second timer.
		LevelHandler level = Level (n, 1, l => l.vehicleLevel = true);
		Timer (level, 90);
		Point (level, "PickUp", PickDropTrigger.Type.PickUp, true, p => {
			p.isFinal = final;
			// A non-final pick-up has a cut scene and a destination; a final one has neither.
			p.hasCutScene = p.hasDestination = !final;
			p.Cutscene = Child (level, "PickUpCutScene", false);
			p.DropTarget = Child (level, "DropTarget", false);
			p.secondPostion = Child (level, "SecondPosition");
			// For example, level 2's second position is (200,0,60), 50 ahead of its spawn along z.
			p.secondPostion.transform.position = new Vector3 (n * 100, 0, 60);
			p.NextInstruction = "Go on foot and find the kidnapper's den.";
		});
	}

	/// <summary>By car: a pick-up point that opens the drop point, and a parking trigger on the way.</summary>
	static void CarDrop (int n)
	{
		// Zero targets and a 120-second timer.
		LevelHandler level = Level (n, 0, l => l.vehicleLevel = true);
		Timer (level, 120);
		// The drop point is built first, and inactive, so that the pick-up's setup can point at
		// it.
		PickDropTrigger drop = Point (level, "Drop", PickDropTrigger.Type.Drop, false, p => { });
		Point (level, "PickUp", PickDropTrigger.Type.PickUp, true, p => {
			p.hasDropPoint = true;
			p.DropTarget = drop.gameObject;
			p.NextInstruction = "Drive to the drop point and park.";
		});
		Add<ParkingTrigger> (Child (level, "ParkingTrigger"));
	}

	/// <summary>On foot with the transform button, a weapon pick-up that wakes the thieves, and a destination that fails at once.</summary>
	static void Fight (int n, bool weapon)
	{
		LevelHandler level = Level (n, 2, l => {
			l.personLevel = l.hasTransformButton = true;
			l.hasWeapon = weapon;
		});
		// The thieves start inactive. Their two members carry different tags, Enemy and Flesh.
		GameObject thieves = Child (level, "Thieves", false);
		Obj (level.name + "Thief1", thieves, true, "Enemy");
		Obj (level.name + "Thief2", thieves, true, "Flesh");
		GameObject pickUp = Child (level, "WeaponPickUp");
		Add<bl_MiniMapItem> (pickUp);
		Add<PickUpTools> (pickUp, p => {
			p.NextTarget = new[] { thieves };
			p.SecondaryObj = "Beat the thieves before they reach their van.";
		});
		Add<FinalDestination> (Child (level, "Destination"), d => d.direct = true);
	}

	/// <summary>On foot: enemy rigs, each trigger opening the next, and a destination that fails after the bomb sequence.</summary>
	static void Rigs (int n)
	{
		// Three targets, a weapon, and a 150-second timer.
		LevelHandler level = Level (n, 3, l => l.personLevel = l.hasWeapon = true);
		Timer (level, 150);
		GameObject rigs = Child (level, "Rigs");
		Add<EnemiesRigSwitch> (rigs);
		for (int k = 1; k <= 3; k++) {
			// Only Rig1 starts active. Rig1 and Rig2 get PlayerTriggered; Rig3 does not.
			GameObject rig = Obj (level.name + "Rig" + k, rigs, k == 1);
			Add<bl_MiniMapItem> (rig);
			if (k < 3)
				Add<PlayerTriggered> (rig);
			Obj (level.name + "Bomber" + k, rig, true, "Enemy");
		}
		GameObject destination = Child (level, "Destination");
		Add<FinalDestination> (destination, d => {
			// The fire and the bomb camera start as inactive children of the destination.
			d.FireObject = Obj (level.name + "Fire", destination, false);
			d.Cam = Obj (level.name + "BombCam", destination, false);
		});
	}

	/// <summary>A shooting level: enemies two levels under the LevelHandler, as the handler's death counting reads them.</summary>
	static void Shooting (int n, int enemies, bool timer)
	{
		// Level 11 has two enemies and no timer; level 12 has three enemies and a 120-second
		// timer.
		LevelHandler level = Level (n, enemies, l => l.shootingLevel = true);
		if (timer)
			Timer (level, 120);
		GameObject holder = Child (level, "Enemies");
		List<GameObject> characters = new List<GameObject> ();
		for (int k = 0; k < enemies; k++) {
			// The letter suffix counts from A, and enemies stand 5 apart along x. Level 12's third
			// enemy is "Enemy12C" at (1210,0,40).
			GameObject enemy = Obj ("Enemy" + n + (char)('A' + k), holder, true, "Enemy");
			enemy.transform.position = new Vector3 (n * 100 + k * 5, 0, 40);
			Add<Animation> (enemy);
			Add<S3DCharacterDamage> (enemy);
			Add<CharacterBehaviour> (enemy, c => {
				c.type = CharacterTypeEnum.ENEMY;
				c.startAnimState = CharacterAnimEnum.texting_while_standing;
				c._alertAnimState = CharacterAnimEnum.Alert_02;
				c._deathAnimState = CharacterAnimEnum.standing_death_forward_01;
				c._runAnimState = CharacterAnimEnum.Girl_normal_run_inPlace;
			});
			characters.Add (enemy);
		}
		// The same list of enemies is handed to the LevelScript on the level object.
		Add<LevelScript> (level.gameObject, s => s._characters = characters);
	}
}
