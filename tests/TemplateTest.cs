/*
 * Tests the game's scenes by setting the static SessionManager level and gun fields, loading a
 * scene through Host, and then running scripted commands (wait, click, aim, press, drag, send).
 * Each test then checks object activity, UI text, animation clip names, positions and printed
 * lines. Small helpers wrap the common steps: entering a level past its objective screen, firing
 * at a named object, and reading the level-end panel. SessionManager fields persist across scene
 * loads, so each gameplay load sets them first, and T10 reads the values the game itself leaves
 * there. Every test ends by asserting that Host recorded no errors.
 */
using System.Linq;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TemplateTest : SceneTest
{
	// GamePlayScene on the level with the gun, past its objective screen.
	static void Play (int level, int gun = 0)
	{
		// The session fields must be set before the load, because T3 shows that level setup reads
		// the level and gun from them as the scene starts.
		SessionManager.currentLevelNumber = level;
		SessionManager.currentSelectedGunIndex = gun;
		Host.LoadScene ("GamePlayScene");
		// The 0.2 s wait outlasts setup; in T3 the clip text is still empty at 0.06 s and filled
		// by 0.16 s, so StartButton is clicked on a finished level.
		Run ("wait 0.2", "click StartButton");
	}

	static void Shoot (string target)
	{
		// An empty target fires at nothing, yet it still counts as a shot: in T7 and T8 it alerts
		// the characters.
		Run ("aim " + target, "press FireButton");
	}

	static string Clip (string character)
	{
		// Returns the name of the clip now playing, which the tests compare with clip names such
		// as "walking_inPlace".
		return Find (character).GetComponent<Animation> ().playing;
	}

	static Vector3 Position (string name)
	{
		return Find (name).transform.position;
	}

	static void AssertFailed (string hint)
	{
		Assert.True (Active ("LevelFailText"));
		Assert.False (Active ("LevelCompleteText"));
		Assert.False (Active ("NextButton"));
		Assert.True (Active ("RetryButton"));
		// Player death in T11 passes an empty hint, so the fail panel can show with no reason
		// text.
		Assert.Equal (hint, Text ("FailHintText"));
	}

	static void AssertCompleted ()
	{
		Assert.True (Active ("LevelCompleteText"));
		Assert.False (Active ("LevelFailText"));
		Assert.False (Active ("RetryButton"));
		Assert.True (Active ("NextButton"));
	}

	[Fact]
	public void T1_menu_screens_open_and_back_returns ()
	{
		Host.LoadScene ("GameScene");
		Run ("wait 0.1");
		Assert.True (Active ("MainMenu"));
		// Each triple is the menu button, the screen it opens, and that screen's back button.
		foreach (string[] screen in new[] {
			new[] { "PlayButton", "LevelSelection", "LevelSelectionBack" },
			new[] { "StoreButton", "Store", "StoreBack" },
			new[] { "AboutUsButton", "AboutUS", "AboutUsBack" }
		}) {
			Run ("click " + screen [0]);
			Assert.True (Active (screen [1]));
			Assert.False (Active ("MainMenu"));
			Run ("click " + screen [2]);
			Assert.False (Active (screen [1]));
			Assert.True (Active ("MainMenu"));
		}
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T2_level_button_plays_its_level_through_the_loading_scene ()
	{
		Host.LoadScene ("GameScene");
		Run ("wait 0.1", "click PlayButton", "click LevelButton4", "wait 0.1");
		Assert.Equal (4, SessionManager.currentLevelNumber);
		int loading = Host.Lines.IndexOf ("scene loaded: LoadingScene");
		// Requiring an index above zero rejects a missing line (-1) and requires the loading scene
		// to appear, after an earlier line, before the gameplay scene loads.
		Assert.True (loading > 0 && Host.Lines.IndexOf ("scene loaded: GamePlayScene") > loading);
		Assert.True (Active ("Level4"));
		Assert.Equal (1, Find ("PlayerWeapons").GetComponent<PlayerWeapons> ().firstWeapon);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T3_level_setup_places_player_objective_gun_level_and_sky ()
	{
		SessionManager.currentLevelNumber = 6;
		SessionManager.currentSelectedGunIndex = 1;
		Host.LoadScene ("GamePlayScene");
		// At 0.06 s the level is placed and the objective screen is shown, but the clip text is
		// not filled yet; it reads "5/5" only after the further 0.1 s wait.
		Run ("wait 0.06");
		Assert.Equal (Position ("Level6/PlayerPosition"), Position ("sniper3DFPSMain"));
		Assert.True (Active ("ObjectiveScreen"));
		Assert.Equal (EconomyManager._objectiveTxts [6], Text ("ObjectiveText"));
		Assert.False (Active ("WeaponCamera"));
		Assert.False (Active ("GamePlayUI"));
		Assert.True (Active ("Level6"));
		Assert.False (Active ("Level5"));
		Assert.Equal ("DaySkybox", RenderSettings.skybox.name);
		Assert.Equal (0.3f, Find ("Sniper").GetComponent<WeaponBehavior> ().fireRate);
		Assert.Equal ("", Text ("ClipText"));
		Run ("wait 0.1");
		Assert.Equal ("5/5", Text ("ClipText"));

		// Another level keeps the gun's own clip; an odd one is at night.
		SessionManager.currentLevelNumber = 1;
		SessionManager.currentSelectedGunIndex = 0;
		Host.LoadScene ("GamePlayScene");
		Run ("wait 0.2");
		Assert.Equal ("10/10", Text ("ClipText"));
		Assert.Equal ("NightSkybox", RenderSettings.skybox.name);
		// The night lighting sets the ambient red channel to 33/255 along with the night skybox.
		Assert.Equal (33f / 255f, RenderSettings.ambientLight.r);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T4_start_button_shows_the_game_and_characters_walk_after_idling ()
	{
		Play (0);
		Assert.True (Printed ("event: game play started"));
		Assert.False (Active ("ObjectiveScreen"));
		Assert.True (Active ("GamePlayUI"));
		Assert.True (Active ("WeaponCamera"));
		Assert.Equal ("unarmed_idle_01", Clip ("Level0Enemy"));
		Vector3 start = Position ("Level0Enemy");
		// Characters idle for about 3 s before they switch to walking clips and start moving.
		Run ("wait 3.1");
		Assert.Equal ("walking_inPlace", Clip ("Level0Enemy"));
		Assert.Equal ("walking_inPlace", Clip ("Level0Man"));
		Assert.Equal ("Girl_walk_inPlace", Clip ("Level0Woman"));
		Assert.NotEqual (start, Position ("Level0Enemy"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T5_a_shot_alerts_everyone_and_kills_the_one_aimed_at ()
	{
		Play (0);
		Shoot ("Level0Enemy");
		Assert.Equal ("9/10", Text ("ClipText"));
		// The shot alerts all three level 0 characters, including the one it kills.
		Assert.Equal (3, Count ("OnAlert"));
		Assert.True (Find ("Level0Enemy").GetComponent<CharacterBehaviour> ().isDead);
		Assert.Equal ("standing_death_forward_01", Clip ("Level0Enemy"));
		Assert.Equal ("Alert_02", Clip ("Level0Man"));
		Vector3 fallen = Position ("Level0Enemy");
		Run ("wait 2.5");
		Assert.Equal ("standard_run_inPlace", Clip ("Level0Man"));
		Assert.Equal ("fast_run_inPlace_Girl", Clip ("Level0Woman"));
		// The dead enemy stays where it fell and keeps its death clip while the others run.
		Assert.Equal (fallen, Position ("Level0Enemy"));
		Assert.Equal ("standing_death_forward_01", Clip ("Level0Enemy"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T6_kills_are_judged_innocent_wrong_guy_headshot_then_count ()
	{
		Play (0);
		Shoot ("Level0Woman");
		Run ("wait 3");
		AssertFailed ("You have killed an innocent.");

		Play (6);
		Shoot ("Level6Courier");
		Run ("wait 3");
		AssertFailed ("You have killed wrong guy.");
		Play (6);
		Shoot ("Level6Buyer");
		Run ("wait 3");
		AssertCompleted ();

		Play (3);
		Shoot ("Level3Enemy");
		Run ("wait 3");
		AssertFailed ("This target needs a headshot.");
		Play (3);
		Shoot ("Level3Enemy/Head");
		Run ("wait 3");
		AssertCompleted ();

		// Only the first ending counts: a valid kill after a failure completes nothing.
		Play (0);
		Shoot ("Level0Woman");
		Run ("wait 1");
		Shoot ("Level0Enemy");
		Run ("wait 3");
		AssertFailed ("You have killed an innocent.");

		Play (2);
		Shoot ("Level2Enemy");
		Run ("wait 3.5");
		// Level 2 has two enemies; one kill after 3.5 s leaves no panel.
		Assert.False (Active ("LevelCompleteFail"));
		Shoot ("Level2Enemy2");
		// After the second kill the panel is still hidden at 2.9 s but shown by 3.1 s, so
		// completion needs both kills and appears about 3 s after the last one.
		Run ("wait 2.9");
		Assert.False (Active ("LevelCompleteFail"));
		Run ("wait 0.2");
		AssertCompleted ();
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T7_briefcase_pair_talks_swaps_cases_and_walks_on_unless_alerted ()
	{
		Play (6);
		// By 10.2 s the pair meet at (610, 0, 0) and idle there. They stay put for another 5 s,
		// play the exchange clip by about 16 s, and pass the briefcase about 1 s later.
		Run ("wait 10.2");
		Vector3 meeting = Position ("Level6Courier");
		Assert.Equal (new Vector3 (610, 0, 0), meeting);
		Assert.Equal ("unarmed_idle_01", Clip ("Level6Courier"));
		Assert.Equal ("unarmed_idle_01", Clip ("Level6Buyer"));
		Run ("wait 5");
		Assert.Equal (meeting, Position ("Level6Courier"));
		Run ("wait 0.8");
		Assert.Equal ("bage_exchange_L", Clip ("Level6Courier"));
		Assert.True (Find ("Level6Courier/Briefcase").activeSelf);
		Run ("wait 1");
		Assert.False (Find ("Level6Courier/Briefcase").activeSelf);
		Assert.True (Find ("Level6Buyer/Briefcase").activeSelf);
		// Once the swap is done, both walk on carrying cases.
		Run ("wait 3");
		Assert.Equal ("Suitcase_walk", Clip ("Level6Courier"));
		Assert.Equal ("Suitcase_walk", Clip ("Level6Buyer"));
		Assert.NotEqual (meeting, Position ("Level6Courier"));

		Play (6);
		// This shot at 11 s lands during the meeting, before the swap. The alerted courier keeps
		// the briefcase and runs.
		Run ("wait 11");
		Shoot ("");
		Run ("wait 7");
		Assert.True (Find ("Level6Courier/Briefcase").activeSelf);
		Assert.False (Find ("Level6Buyer/Briefcase").activeSelf);
		Assert.Equal ("Suitcase_Run", Clip ("Level6Courier"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T8_a_target_reaching_its_path_end_escapes_and_fails ()
	{
		Play (0);
		Shoot ("");
		// After the alerting shot, the enemy has not escaped by 13 s but reaches Waypoint2 and
		// fails the level by 17.5 s.
		Run ("wait 13");
		Assert.False (Active ("LevelCompleteFail"));
		Run ("wait 4.5");
		Assert.Equal (Position ("Level0EnemyPath/Waypoint2"), Position ("Level0Enemy"));
		AssertFailed ("Criminal has escaped, you need to shoot fast.");
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T9_pause_stops_time_resumes_restarts_and_goes_home ()
	{
		Play (0);
		Run ("wait 3.5", "click PauseButton");
		// A time scale of 0 freezes the characters; the position check over the 2 s wait proves
		// this.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("PauseScreen"));
		Vector3 at = Position ("Level0Enemy");
		Run ("wait 2");
		Assert.Equal (at, Position ("Level0Enemy"));
		Run ("click ResumeButton", "wait 1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("PauseScreen"));
		Assert.NotEqual (at, Position ("Level0Enemy"));

		Run ("click PauseButton", "click RestartButton");
		// Restarting and going home both reset the time scale to 1 even though the game was
		// paused.
		Assert.Equal (1, Time.timeScale);
		Run ("wait 0.1");
		// Count covers the whole test, so the loading scene has been seen once after restart and
		// twice after going home.
		Assert.Equal (1, Count ("scene loaded: LoadingScene"));
		Assert.Equal ("GamePlayScene", Host.sceneName);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("ObjectiveScreen"));
		Run ("click StartButton", "click PauseButton", "click PauseHomeButton", "wait 0.1");
		Assert.Equal (2, Count ("scene loaded: LoadingScene"));
		Assert.Equal ("GameScene", Host.sceneName);
		Assert.True (Active ("MainMenu"));
		Assert.Equal (1, Time.timeScale);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T10_level_end_buttons_next_wraps_retry_and_home ()
	{
		Play (9);
		// The rifle fires every 0.5 s.
		foreach (string enemy in new[] { "Level9Enemy", "Level9Enemy2", "Level9Enemy3" }) {
			Shoot (enemy);
			Run ("wait 0.5");
		}
		Run ("wait 2.5", "click NextButton", "wait 0.1");
		// Next on the last level tested (9) wraps around to level 0.
		Assert.Equal (0, SessionManager.currentLevelNumber);
		Assert.True (Active ("Level0"));
		Run ("click StartButton");
		Shoot ("Level0Enemy");
		Run ("wait 3", "click NextButton", "wait 0.1");
		Assert.Equal (1, SessionManager.currentLevelNumber);
		Assert.True (Active ("Level1"));

		// OnPlayerDeath is sent straight to GamePlayManager to force a fail. Retry reloads the
		// same level 1, and Home goes to the menu.
		Run ("send GamePlayManager OnPlayerDeath", "wait 3", "click RetryButton", "wait 0.1");
		Assert.Equal (1, SessionManager.currentLevelNumber);
		Assert.Equal ("GamePlayScene", Host.sceneName);
		Run ("send GamePlayManager OnPlayerDeath", "wait 3", "click HomeButton", "wait 0.1");
		Assert.Equal ("GameScene", Host.sceneName);
		// Four loading scenes in total: two Next clicks, one Retry and one Home.
		Assert.Equal (4, Count ("scene loaded: LoadingScene"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void T11_player_death_shows_the_fail_panel_after_3_s ()
	{
		Play (0);
		Run ("send GamePlayManager OnPlayerDeath", "wait 2.9");
		Assert.False (Active ("LevelCompleteFail"));
		Run ("wait 0.2");
		AssertFailed ("");

		// A death after the level is won does not fail it.
		Play (0);
		Shoot ("Level0Enemy");
		// The enemy kill has already won the level, so the death that follows leaves the panel in
		// the completed state.
		Run ("send GamePlayManager OnPlayerDeath", "wait 3.1");
		AssertCompleted ();
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void X3_zoom_slider_moves_the_handle_and_reports_its_value ()
	{
		Play (0);
		// Dragging 80 units up moves the handle by 80, gives a slider value of 0.4 and a 3x
		// factor, and turns on the zoom background.
		Run ("drag ZoomSlider 0 0 0 80");
		Assert.Equal (80, Find ("Handle").transform.localPosition.y);
		Assert.Equal ("0.4", Text ("SliderValue"));
		Assert.True (Printed ("event: x-factor 3x"));
		Assert.True (Printed ("event: zoom background on"));
		Assert.False (Printed ("event: slider tutorial"));
		Run ("drag ZoomSlider 0 0 0 500");
		// A 500 unit drag clamps the handle at 160 and the value at 1, and only the full value
		// prints the slider tutorial event.
		Assert.Equal (160, Find ("Handle").transform.localPosition.y);
		Assert.Equal ("1", Text ("SliderValue"));
		Assert.True (Printed ("event: x-factor 6x"));
		Assert.True (Printed ("event: slider tutorial"));
		Run ("drag ZoomSlider 0 0 0 -500");
		Assert.Equal ("0", Text ("SliderValue"));
		// Dragging back to 0 prints the background off event and then the 1x factor, as the last
		// two lines.
		Assert.Equal ("event: zoom background off", Host.Lines [Host.Lines.Count - 2]);
		Assert.Equal ("event: x-factor 1x", Host.Lines.Last ());
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void X4_touch_area_drags_reach_subscribers ()
	{
		Play (0);
		// A drag from (10, 20) to (30, 40) produces begin at the start point, then move and end at
		// the final point.
		Run ("drag TouchArea 10 20 30 40");
		Assert.True (Printed ("event: touch begin (10, 20)"));
		Assert.True (Printed ("event: touch move (30, 40)"));
		Assert.True (Printed ("event: touch end (30, 40)"));
		Assert.Empty (Host.Errors);
	}
}
