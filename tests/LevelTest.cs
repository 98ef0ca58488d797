// The story levels (Level1, Level2(Shooting)) driven through the example's scenes and commands.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTest : SceneTest
{
	/// <summary>
	/// Completes level 3: 2 s before the objective's OK, then 5.1 s at the pick-up and at the drop,
	/// just over the 5 s a full parking fill takes (G5 reads 0.5 after 2.5 s), then 1.5 s for the
	/// end to show.
	/// </summary>
	static readonly string[] level3Delivery = { "wait 2", "click OkButton", "stay Level3PickUp CarCollider 5.1", "stay Level3Drop CarCollider 5.1", "wait 1.5" };

	/// <summary>
	/// The level is stored before loading because the scene reads Selected_level when it loads; 10
	/// gives Level1 and 11 gives Level2(Shooting). Host is not reset here, so a second Play in one
	/// test keeps prefs and printed lines.
	/// </summary>
	static void Play (int level, params string[] commands)
	{
		PlayerPrefs.SetInt ("Selected_level", level);
		Host.LoadScene (level <= 10 ? "Level1" : "Level2(Shooting)");
		Run (commands);
	}

	/// <summary>
	/// The object the minimap follows, which moves from the mom to the car or the fighter.
	/// </summary>
	static GameObject MapTarget ()
	{
		return Find ("MiniMapPlayer").GetComponent<bl_MiniMap> ().m_Target;
	}

	[Fact]
	public void G1_loading_then_cut_scene_then_objective ()
	{
		// At 1.4 s the loading screen still shows; by 1.6 s the cut scene has replaced it, with
		// the top buttons hidden and the mom's joystick held.
		Play (1, "wait 1.4");
		Assert.True (Printed ("sound played: gameplay_music"));
		Assert.True (Active ("Level1"));
		Assert.False (Active ("Level2"));
		Assert.True (Active ("LoadingScreen"));
		Run ("wait 0.2");
		Assert.False (Active ("LoadingScreen"));
		Assert.True (Active ("CutScene1"));
		Assert.False (Active ("TopButtons"));
		Assert.True (Find ("MomJoystick").GetComponent<InvectorJoystick> ().stopMovement);
		// The dialog is still absent at 8.4 s and the cut scene is over by 8.6 s, which brackets
		// its end; the minimap and top buttons wait for the OK.
		Run ("wait 6.8");
		Assert.False (Active ("ObjectiveDialog"));
		Run ("wait 0.2");
		Assert.False (Active ("CutScene1"));
		Assert.Equal ("Reach the house and find the kidnapped girl.", Text ("ObjectiveText"));
		Assert.False (Active ("MiniMapPlayer"));
		Run ("click OkButton");
		Assert.False (Active ("ObjectiveDialog"));
		Assert.True (Active ("TopButtons"));
		Assert.True (Active ("MiniMapPlayer"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G2_on_foot_by_car_and_shooting ()
	{
		// Level 6 starts on foot at its spawn and level 7 in the police car, with only that mode's
		// controls shown.
		Play (6, "wait 0.1");
		Assert.Equal (Find ("Level6Spawn").transform.position, Find ("SimpleMom").transform.position);
		Assert.True (Active ("MomControls"));
		Assert.False (Active ("VehicleControls"));
		Assert.False (Active ("TransformButton"));
		Assert.Equal ("0 / 2", Text ("TargetsText"));
		Play (7, "wait 0.1");
		Assert.Equal (Find ("Level7Spawn").transform.position, Find ("PoliceCar").transform.position);
		Assert.Same (Find ("PoliceCar"), MapTarget ());
		Assert.True (Active ("VehicleControls"));
		Assert.False (Active ("MomControls"));
		Assert.False (Active ("MomRig"));
		// The bullets text is still empty 0.08 s after the shooting level loads and reads 12/12 by
		// 0.12 s.
		Play (12, "wait 0.08");
		Assert.True (Active ("FPSPlayer"));
		Assert.True (Active ("FPSControls"));
		Assert.Equal ("0 / 3", Text ("TargetsText"));
		Assert.Equal ("", Text ("BulletsText"));
		Run ("wait 0.04");
		Assert.Equal ("12/12", Text ("BulletsText"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G3_transformation_and_its_hint_once ()
	{
		Play (4, "wait 2", "click OkButton");
		Assert.True (Active ("TransformHint"));
		Run ("click TransformButton");
		Assert.Null (Find ("SimpleMom"));
		Assert.False (Active ("TopButtons"));
		// The mom is gone at once, but the fighter and its attack buttons appear only between 3.7
		// and 3.8 s after the click.
		Run ("wait 3.7");
		Assert.False (Active ("PunchButton"));
		Run ("wait 0.1");
		// The fighter is MomRig's second child; its first child holds the melee weapon and is on,
		// and the camera, minimap and melee manager all point at it.
		GameObject fighter = Find ("MomRig").transform.GetChild (1).gameObject;
		Assert.Equal ("FighterMom(Clone)", fighter.name);
		Assert.Same (fighter.transform, Find ("MomCamera").GetComponent<v3rdPersonCamera> ().target);
		Assert.Same (fighter, MapTarget ());
		Assert.True (fighter.transform.GetChild (0).gameObject.activeSelf);
		Assert.False (fighter.transform.GetChild (1).gameObject.activeSelf);
		Assert.Same (fighter.transform.GetChild (0).GetChild (0).GetComponent<vMeleeWeapon> (), fighter.GetComponent<vMeleeManager> ().rightWeapon);
		Assert.True (Active ("PunchButton") && Active ("KickButton"));
		Assert.False (Active ("TransformButton"));
		Assert.True (Printed ("sound played: magic"));
		// After a restart the transform button is back but the hint stays hidden, so it shows only
		// once even across a reload.
		Run ("click PauseButton", "click RestartButton", "wait 2");
		Assert.True (Active ("TransformButton"));
		Assert.False (Active ("TransformHint"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G4_door_button_opens_the_touched_door_and_ladder_shows_action ()
	{
		// 9 s outlasts level 1's cut scene. The open button acts on the door last touched,
		// House2Door and then House1BackDoor, while House1FrontDoor, never touched, stays shut.
		Play (1, "wait 9", "click OkButton", "hit House2Door SimpleMom");
		Assert.True (Active ("DoorOpenButton"));
		Run ("click DoorOpenButton", "hit House1BackDoor SimpleMom", "click DoorOpenButton");
		Assert.False (Active ("DoorOpenButton"));
		foreach (string door in new[] { "House2Door", "House1BackDoor" }) {
			Assert.True (Find (door).GetComponent<Animator> ().enabled);
			Assert.True (Find (door).GetComponent<BoxCollider> ().isTrigger);
		}
		Assert.False (Find ("House1FrontDoor").GetComponent<Animator> ().enabled);
		Assert.True (Printed ("sound played: door"));
		Run ("hit Ladder SimpleMom");
		Assert.True (Active ("ActionButton"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G5_parking_fills_then_pick_up_continues_on_foot_or_completes ()
	{
		Play (2, "wait 2", "click OkButton", "stay Level2PickUp CarCollider 2.5");
		Image parking = Find ("ParkingImage").GetComponent<Image> ();
		Assert.True (parking.gameObject.activeSelf);
		Assert.Equal (0.5, parking.fillAmount, 2);
		// While the car moves, one 0.1 s stay drops the fill to 0 and leaving the trigger hides
		// the image; moving with 0 stops the car again.
		Run ("move PoliceCar 3", "stay Level2PickUp CarCollider 0.1");
		Assert.Equal (0f, parking.fillAmount);
		Run ("exit Level2PickUp CarCollider");
		Assert.False (parking.gameObject.activeSelf);
		Run ("move PoliceCar 0", "stay Level2PickUp CarCollider 5.1");
		Assert.True (Active ("Level2PickUpCutScene"));
		Assert.False (Active ("RCCCamera") || Active ("TopButtons") || Active ("MiniMapPlayer"));
		// The pick-up cut scene is over within 7 s; the pick-up object lasts until the OK and is
		// destroyed after it.
		Run ("wait 7");
		Assert.Equal ("Go on foot and find the kidnapper's den.", Text ("ObjectiveText"));
		Assert.True (Active ("Level2PickUp"));
		Run ("click OkButton", "wait 0.1");
		// After the OK the mom stands at the second position on foot, the car and its camera are
		// gone, and one target is left.
		Assert.Equal (Find ("Level2SecondPosition").transform.position, Find ("SimpleMom").transform.position);
		Assert.False (Active ("PoliceVehicle") || Active ("RCCCamera"));
		Assert.True (Active ("MomControls") && Active ("Level2DropTarget") && Active ("TransformButton"));
		Assert.Equal ("0 / 1", Text ("TargetsText"));
		Assert.Null (Find ("Level2PickUp"));
		// Level 7's pick-up ends the level instead of going on foot.
		Play (7, "wait 2", "click OkButton", "stay Level7PickUp CarCollider 5.1", "wait 1.5");
		Assert.True (Active ("LevelCompletePanel"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G6_weapon_pick_up_arms_the_fighter_and_wakes_the_thieves ()
	{
		// 4 s covers the transformation timed in G3; the fighter holds no weapon until it enters
		// the pick-up.
		Play (9, "wait 2", "click OkButton", "click TransformButton", "wait 4");
		GameObject fighter = Find ("FighterMom(Clone)");
		Assert.Null (fighter.GetComponent<vMeleeManager> ().rightWeapon);
		// Entering the pick-up arms the fighter, sets the new objective, wakes the thieves and
		// removes the pick-up from the minimap and the scene.
		Run ("enter Level9WeaponPickUp FighterMom(Clone)");
		Assert.True (fighter.transform.GetChild (0).gameObject.activeSelf);
		Assert.Same (fighter.transform.GetChild (0).GetChild (0).GetComponent<vMeleeWeapon> (), fighter.GetComponent<vMeleeManager> ().rightWeapon);
		Assert.Equal ("Beat the thieves before they reach their van.", Text ("ObjectiveText"));
		Assert.True (Active ("Level9Thieves"));
		Assert.True (Printed ("minimap item removed: Level9WeaponPickUp"));
		Assert.Null (Find ("Level9WeaponPickUp"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G7_rig_trigger_opens_the_next_rig ()
	{
		Play (5, "wait 2", "click OkButton");
		Assert.False (Active ("TransformButton"));
		// Each rig trigger destroys itself and opens only the next rig; the first also brings the
		// transform button.
		Run ("enter Level5Rig1 SimpleMom");
		Assert.True (Printed ("minimap item removed: Level5Rig1"));
		Assert.Null (Find ("Level5Rig1"));
		Assert.True (Active ("Level5Rig2") && Active ("TransformButton"));
		Assert.False (Active ("Level5Rig3"));
		Run ("enter Level5Rig2 SimpleMom");
		Assert.True (Active ("Level5Rig3"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G8_kills_complete_the_level_an_innocent_fails_it ()
	{
		// One shot at Enemy11A counts one of two targets, spends one of 12 bullets, alerts
		// Enemy11B and drops Enemy11A from _characters.
		Play (11, "wait 2", "click OkButton", "aim Enemy11A", "press FireButton");
		Assert.Equal ("1 / 2", Text ("TargetsText"));
		Assert.Equal ("11/12", Text ("BulletsText"));
		Assert.True (Printed ("clip played: Enemy11B Alert_02"));
		Assert.DoesNotContain (Find ("Enemy11A"), Find ("Level11").GetComponent<LevelScript> ()._characters);
		// The complete panel appears between 2.9 and 3.0 s after the second kill.
		Run ("aim Enemy11B", "wait 0.4", "press FireButton", "wait 2.9");
		Assert.Equal ("2 / 2", Text ("TargetsText"));
		Assert.False (Active ("LevelCompletePanel"));
		Run ("wait 0.1");
		Assert.True (Active ("LevelCompletePanel"));
		Play (12, "wait 2", "click OkButton", "send Level12 InnocentDied", "wait 3");
		Assert.Equal ("They Killed the innocent, Be Quick and Better luck next time.", Text ("FailText"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G9_destination_fails_at_once_or_after_the_bomb ()
	{
		// Only a criminal reaching the destination fails the level: the mom entering does nothing
		// and the thief's entry sets the fail text at once.
		Play (4, "wait 2", "click OkButton", "enter Level4Destination SimpleMom");
		Assert.False (Active ("LevelFailPanel"));
		Run ("enter Level4Destination Level4Thief2");
		Assert.Equal ("Ohh! you are late, Criminal has reached to his destination.", Text ("FailText"));
		// A bomber's arrival runs the bomb camera instead: fire by 1 s, camera gone by 3 s with no
		// panel yet, fail text by 5 s.
		Play (10, "wait 2", "click OkButton", "enter Level10Destination Level10Bomber1");
		Assert.True (Active ("Level10BombCam"));
		Assert.False (Active ("TopButtons") || Active ("Level10Fire"));
		Run ("wait 1");
		Assert.True (Active ("Level10Fire"));
		Run ("wait 2");
		Assert.False (Active ("Level10BombCam") || Active ("LevelFailPanel"));
		Run ("wait 2");
		Assert.Equal ("Ohh! you are late, Bomber has done his job.", Text ("FailText"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G10_timer_runs_after_ok_stops_on_pause_fails_at_zero ()
	{
		// The timer component stays off until the OK. It reads 1:29 after one running second and a
		// 1.9 s pause, so the pause holds it; 88 more running seconds bring 0:01 and the next one
		// fails the level.
		Play (2, "wait 2");
		Assert.False (Find ("Level2").GetComponent<TimerScript> ().enabled);
		Run ("click OkButton", "wait 1", "key Escape", "wait 1.9");
		Assert.Equal ("1:29", Text ("TimerText"));
		Assert.True (Find ("Level2").GetComponent<TimerScript> ().timerStop);
		Run ("wait 0.2", "click ResumeButton", "wait 88");
		Assert.Equal ("0:01", Text ("TimerText"));
		Assert.False (Active ("LevelFailPanel"));
		Run ("wait 1");
		Assert.Equal ("Time is up, Better luck next time.", Text ("FailText"));
		// After the pick-up the timer holds at 1:26 through 6.9 s of its cut scene and reaches
		// 1:25 by 7.5 s.
		Play (2, "wait 2", "click OkButton", "stay Level2PickUp CarCollider 5.1");
		Assert.Equal ("1:26", Text ("TimerText"));
		Run ("wait 6.9");
		Assert.Equal ("1:26", Text ("TimerText"));
		Run ("wait 0.6");
		Assert.Equal ("1:25", Text ("TimerText"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G11_pause_resume_restart_home ()
	{
		// Escape pauses, hides the top buttons and minimap, and brings the place-3 interstitial
		// between 1.9 and 2.0 s later, with time scale near zero until resume sets it back to 1.
		Play (6, "wait 2", "click OkButton", "key Escape");
		Assert.True (Active ("PauseDialog"));
		Assert.False (Active ("TopButtons") || Active ("MiniMapPlayer"));
		Run ("wait 1.9");
		Assert.False (Printed ("ad: interstitial shown at place 3"));
		Run ("wait 0.1");
		Assert.True (Printed ("ad: interstitial shown at place 3"));
		Assert.True (Time.timeScale < 0.001f);
		Run ("click ResumeButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("PauseDialog"));
		Assert.True (Active ("TopButtons") && Active ("MiniMapPlayer"));
		// A second pause resumed after 0.5 s shows no further ad, even 2 s later.
		Run ("click PauseButton", "wait 0.5", "click ResumeButton", "wait 2");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1, Count ("ad: interstitial shown at place 3"));
		Run ("click PauseButton", "click RestartButton");
		Assert.Equal (2, Count ("scene loaded: Level1"));
		Assert.False (Active ("PauseDialog"));
		Assert.Empty (Host.Errors);
		Run ("click PauseButton", "click HomeButton");
		Assert.True (Printed ("scene loaded: MainMenu"));
	}

	[Fact]
	public void G12_complete_unlocks_the_next_level_and_rates_once ()
	{
		// Finishing level 3 with unlockLevel at 3 stops the car's engine, raises unlockLevel to 4
		// and shows the rate dialog ahead of the complete panel.
		PlayerPrefs.SetInt ("unlockLevel", 3);
		Play (3, level3Delivery);
		Assert.True (Printed ("engine off: PoliceCar"));
		Assert.True (Active ("RateDialog"));
		Assert.False (Active ("LevelCompletePanel"));
		Assert.Equal (4, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.True (Printed ("vibration") && Printed ("sound played: level_complete"));
		Run ("click NotNowButton", "wait 4");
		Assert.True (Active ("LevelCompletePanel"));
		Assert.Equal (1, Count ("ad: interstitial shown at place 2"));
		// A replay, now below the highest open level, skips the rate dialog and leaves unlockLevel
		// at 4.
		Play (3, level3Delivery);
		Assert.False (Active ("RateDialog"));
		Assert.True (Active ("LevelCompletePanel"));
		Assert.Equal (4, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Empty (Host.Errors);
		Run ("click NextButton");
		Assert.Equal ("Yes", PlayerPrefs.GetString ("Coming_From_GP"));
		Assert.True (Printed ("scene loaded: MainMenu"));
		PlayerPrefs.SetInt ("unlockLevel", 12);
		// Finishing level 12 gives 13, and Next lands on level selection within 0.02 s with level
		// 12's button open.
		Play (12, "wait 2", "click OkButton", "send GameplayHandler level_complete_dailoug", "wait 2", "click NextButton", "wait 0.02");
		Assert.Equal (13, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.True (Active ("LevelSelection"));
		Assert.True (Find ("LevelButton12").GetComponent<Button> ().interactable);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G13_fail_shows_its_panel_and_only_the_first_end_counts ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 6);
		// After the player's death a later completion message is ignored: no panel, no unlock and
		// no second interstitial.
		Play (6, "wait 2", "click OkButton", "send GameplayHandler PlayerDied", "wait 3");
		Assert.True (Active ("LevelFailPanel"));
		Assert.Equal ("You have got killed by enemies, Better luck next time.", Text ("FailText"));
		Assert.True (Printed ("sound played: level_fail"));
		Assert.False (Active ("TopButtons") || Active ("MiniMapPlayer"));
		Run ("send GameplayHandler level_complete_dailoug", "wait 2");
		Assert.False (Active ("LevelCompletePanel"));
		Assert.Equal (6, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Equal (1, Count ("ad: interstitial shown at place 2"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G14_rate_us_opens_the_rate_url ()
	{
		Play (3, level3Delivery);
		Run ("click RateUsButton");
		Assert.True (Printed ("url opened: market://details?id=com.example.thisgame"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void G15_parking_trigger_goes_once_entered_and_R_reloads ()
	{
		// The parking trigger fires on entry alone and destroys itself; R reloads the scene, which
		// brings it back.
		Play (3, "wait 2", "enter Level3ParkingTrigger CarCollider");
		Assert.True (Printed ("New Level is going to be started"));
		Assert.Null (Find ("Level3ParkingTrigger"));
		Run ("key R");
		Assert.Equal (2, Count ("scene loaded: Level1"));
		Assert.NotNull (Find ("Level3ParkingTrigger"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void X5_cut_scene_counts_enlarged_then_types_letter_by_letter ()
	{
		// startPrinting 10 counts about one step per 0.08 s: 0 at 0.06 s, 5 at 0.46 s and 9 at
		// 0.86 s, with the text at scale 1.6 first and 1 by the end.
		Play (1, "wait 1.6", "send CutSceneCounter startPrinting 10", "wait 0.06");
		Text count = Find ("CutSceneCounter").GetComponent<Text> ();
		Assert.Equal ("0", count.text);
		Assert.Equal (1.6f, count.transform.localScale.x);
		Run ("wait 0.4");
		Assert.Equal ("5", count.text);
		Run ("wait 0.4");
		Assert.Equal ("9", count.text);
		Assert.Equal (1f, count.transform.localScale.x);
		// Typing shows the first letter at once, then one about every 0.08 s: Mo at 0.08 s, Mom by
		// 0.18 s.
		Run ("send CutSceneSubtitle startPrinting Mom");
		Assert.Equal ("M", Text ("CutSceneSubtitle"));
		Run ("wait 0.08");
		Assert.Equal ("Mo", Text ("CutSceneSubtitle"));
		Run ("wait 0.1");
		Assert.Equal ("Mom", Text ("CutSceneSubtitle"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void X6_brake_zones_draw_translucent_red_cubes ()
	{
		// With no commands only the load runs, and it already prints the brake zones as red cubes
		// at a quarter alpha.
		Play (1);
		Assert.True (Printed ("gizmo: cube at (0, 0, 50) size (8, 3, 20) RGBA(1, 0, 0, 0.25)"));
		Assert.True (Printed ("gizmo: cube at (120, 0, 0) size (12, 3, 10) RGBA(1, 0, 0, 0.25)"));
		Assert.Empty (Host.Errors);
	}
}
