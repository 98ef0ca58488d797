/*
 * Drives one character's Animation clips and spline movement through idle, walk, alert, run and
 * death. startCharacterBehaviour begins the routine: for the unarmed idle start state it schedules
 * a delayed walk, then it enables the spline mover and plays the start clip. onAlert, reachable
 * through the base class, raises the static alert event on the first alert, cancels the pending
 * walk and schedules a run; the death handler stops the mover and plays the death clip. The
 * isDead, isAlerted, isWalking and isRunning flags are shared by these paths: isDead blocks later
 * alerts, runs and walks, and the movement flags decide whether to play the alert clip or start
 * the mover.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Animation))]
public class CharacterBehaviour : CommonCharacterBehaviour {
				/// <summary>
				/// Static events, so one subscription covers every character instance; handlers
				/// receive the GameObject of the character that raised them.
				/// </summary>
				public static event CharacterEscaped OnCharacterEscaped;
				public static event CharacterAlerted OnCharacterAlert;
				public delegate void CharacterAlerted(GameObject character);
				public delegate void CharacterEscaped(GameObject character);

				public float _walkSpeed;
				public float _runSpeed;
				/// <summary>
				/// timeBeforeWalk and timeBeforeRun are used as seconds by WaitForSeconds in
				/// moveAfterIdle and runAfterAlertCR.
				/// </summary>
				[Tooltip ("Wait time in idle state before starting walk animation")]
				public int timeBeforeWalk;
				[Tooltip ("Wait time in alert state before starting running animation")]
				public int timeBeforeRun;
				public bool isDead;
				/// <summary>
				/// Set by onAlert and checked there so repeat alerts are ignored.
				/// </summary>
				public bool isAlerted;
				/// <summary>
				/// isWalking and isRunning are set to true by playAnimation for walk and run clips;
				/// onAlert and run read them to tell whether the character is already moving.
				/// </summary>
				public bool isWalking;
				public bool isRunning;
				AI characterAIScript;
				S3DCharacterDamage characterDmgScript;
				Animation _animationComp;
				[HideInInspector]
				public SWS.splineMove _spMove;
				public CharacterAnimEnum startAnimState;
				public CharacterAnimEnum _alertAnimState;
				public CharacterAnimEnum _deathAnimState;
				public CharacterAnimEnum _runAnimState;
				CharacterAnimEnum _currentAnimstate;
				public CharacterTypeEnum type;
				public List<CharacterAnimEnum> _animationsSeq;
				public bool HeadshotKill;

				void OnEnable ()
				{
				}

				void OnDisable ()
				{
				}

				void Awake ()
				{
								// _spMove may be null when no splineMove is attached;
								// startCharacterBehaviour, run and moveAfterIdle check for that.
								_animationComp = this.GetComponent<Animation> ();
								_spMove = this.GetComponent<SWS.splineMove> ();

								characterDmgScript = this.GetComponent<S3DCharacterDamage> ();
				}

				// Use this for initialization
				void Start ()
				{

				}
				 
				/// <summary>
				/// The coroutine is started by name so onAlert can cancel it by the same name.
				/// Other start states keep their clip until the character is alerted or dies.
				/// </summary>
				public void startCharacterBehaviour ()
				{
								if (startAnimState == CharacterAnimEnum.unarmed_idle_01) {
												StartCoroutine ("moveAfterIdle");
								}
								if (_spMove != null) {
												_spMove.enabled = true;
								}
								playAnimation (startAnimState);
				}

				public void playAnimation (CharacterAnimEnum animationState)
				{

								// Each case plays the clip whose name is the enum value's string.
								// Example: fast_run_inPlace_Girl sets isRunning, changes the
								// spline speed to _runSpeed and plays "fast_run_inPlace_Girl". A
								// value with no case plays nothing but is still stored in
								// _currentAnimstate.
								switch (animationState) {
								case CharacterAnimEnum.unarmed_idle_01:
												_animationComp.Play (CharacterAnimEnum.unarmed_idle_01.ToString ());
												break;
								case CharacterAnimEnum.texting_while_standing:
												_animationComp.Play (CharacterAnimEnum.texting_while_standing.ToString ());
												break;
								case CharacterAnimEnum.Girl_walk_inPlace:
												this.isWalking = true;
												_animationComp.Play (CharacterAnimEnum.Girl_walk_inPlace.ToString ());
												break;
								case CharacterAnimEnum.standing_death_forward_01:
										
												_animationComp.Play (CharacterAnimEnum.standing_death_forward_01.ToString ());
										
												break;
								case CharacterAnimEnum.death_from_back_headshot:
										
												_animationComp.Play (CharacterAnimEnum.death_from_back_headshot.ToString ());
										
												break;
								case CharacterAnimEnum.fast_run_inPlace_Girl:
												this.isRunning = true;
												_spMove.ChangeSpeed (_runSpeed);
												_animationComp.Play (CharacterAnimEnum.fast_run_inPlace_Girl.ToString ());
												break;
								case CharacterAnimEnum.Girl_normal_run_inPlace:
												this.isRunning = true;
												_animationComp.Play (CharacterAnimEnum.Girl_normal_run_inPlace.ToString ());
												break;
								case CharacterAnimEnum.Alert_02:
												_animationComp.Play (CharacterAnimEnum.Alert_02.ToString ());
												break;
								case CharacterAnimEnum.walking_inPlace:
												isWalking = true;
												_animationComp.Play (CharacterAnimEnum.walking_inPlace.ToString ());
												break;
								case CharacterAnimEnum.standard_run_inPlace:
												this.isRunning = true;
												_spMove.ChangeSpeed (_runSpeed);
												_animationComp.Play (CharacterAnimEnum.standard_run_inPlace.ToString ());
												break;
								case CharacterAnimEnum.Suitcase_idle:
												_animationComp.Play (CharacterAnimEnum.Suitcase_idle.ToString ());
												break;
								case CharacterAnimEnum.Suitcase_walk:
												_animationComp.Play (CharacterAnimEnum.Suitcase_walk.ToString ());
												break;
								case CharacterAnimEnum.Suitcase_Run:
												this.isRunning = true;
												_spMove.ChangeSpeed (_runSpeed);
												_animationComp.Play (CharacterAnimEnum.Suitcase_Run.ToString ());
												break;
								case CharacterAnimEnum.Suitcase_death:
												_animationComp.Play (CharacterAnimEnum.Suitcase_death.ToString ());
												break;
								case CharacterAnimEnum.bag_exchange:
												_animationComp.Play (CharacterAnimEnum.bag_exchange.ToString ());
												break;
								case CharacterAnimEnum.bage_exchange_L:
												_animationComp.Play (CharacterAnimEnum.bage_exchange_L.ToString ());
												break;
								}
								_currentAnimstate = animationState;
				}

				public override void onAlert ()
				{
								// Dead or already-alerted characters ignore the call, so the event
								// is raised and the run scheduled once.
								if (isDead || this.isAlerted)
												return;
								Debug.Log ("OnAlert");
								if (OnCharacterAlert != null)
												OnCharacterAlert (this.gameObject);
								this.isAlerted = true;
								// Cancelling the pending walk keeps moveAfterIdle from later
								// switching an alerted character to a walk clip.
								StopCoroutine ("moveAfterIdle");
								StopCoroutine ("resumeWalkingCR");
								StartCoroutine ("runAfterAlertCR");
								// A walking or running character keeps its clip until run()
								// replaces it; only a standing one plays the alert clip.
								if (!isWalking && !isRunning) {
												playAnimation (_alertAnimState);
								}
				}

				/// <summary>
				/// The isDead guard makes repeated calls no-ops, and setting it first also stops
				/// later alert, run and walk steps.
				/// </summary>
				public void S3DCharacterDamage_onDie (GameObject characterObj)
				{
								if (isDead)
												return;
								isDead = true;
								Debug.Log ("OnDeath()");

								SWS.splineMove spMove = this.GetComponent<SWS.splineMove> ();

								if (spMove != null && spMove.isActiveAndEnabled) {
												spMove.Stop ();
								}

								playAnimation (_deathAnimState);
				}

				/// <summary>
				/// Raises OnCharacterEscaped with this character's own GameObject rather than the
				/// argument.
				/// </summary>
				public void characterEscaped (GameObject character)
				{
								if (OnCharacterEscaped != null)
												OnCharacterEscaped (this.gameObject);
				}

				IEnumerator runAfterAlertCR ()
				{
								// Example: with timeBeforeRun = 3, run() is called three seconds
								// after the first alert.
								yield return new WaitForSeconds (timeBeforeRun);

								run ();
				}

				void run ()
				{
								if (_spMove == null)
												return;
								if (isDead)
												return;
								// StartMove is called only when the mover's onStart is false and
								// the character has not been walking or running; in both branches
								// the speed becomes _runSpeed before the run clip plays.
								if (!_spMove.onStart && !isRunning && !isWalking) {
												_spMove.StartMove ();
								}
								_spMove.ChangeSpeed (this._runSpeed);

								playAnimation (_runAnimState);
				}

				IEnumerator moveAfterIdle ()
				{
								yield return new WaitForSeconds (timeBeforeWalk);

								// Checked again after the wait because the character may have died
								// in the meantime.
								if (_spMove == null || isDead)
												yield break;
								// Walk speed is set only together with StartMove, so when onStart
								// is already true the mover keeps its current speed.
								if (!_spMove.onStart) {
												_spMove.StartMove ();
												_spMove.ChangeSpeed (_walkSpeed);
								}
								// CIVILIANMALE and ENEMY use walking_inPlace; every other type
								// uses Girl_walk_inPlace.
								if (type == CharacterTypeEnum.CIVILIANMALE || type == CharacterTypeEnum.ENEMY) {
												playAnimation (CharacterAnimEnum.walking_inPlace);
								} else {
												playAnimation (CharacterAnimEnum.Girl_walk_inPlace);
								}
				}
}
