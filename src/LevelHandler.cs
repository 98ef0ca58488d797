/*
 * Sets up which player form a level starts with and keeps the on-screen target counter and minimap
 * target in step with it. Awake picks one mode from the level flags, checked in the order
 * shooting, person, vehicle. It moves that form to the Player spawn transform and enables its
 * controls. SwitchEngine repeats the person or vehicle setup after other scripts change those
 * flags mid-level. StartTransform runs a timed coroutine that swaps the simple character for a
 * spawned fighter copy under the same rig, and EnemyKilled and InnocentDied pass progress on to
 * Gameplay_Script_Handler.gsh.
 */
using UnityEngine;
using System.Collections;

public class LevelHandler : MonoBehaviour {
	public bl_MiniMap mapTarget;
	/// <summary>
	/// Spawn point: the active form is moved to this position and rotation, and PickDropTrigger
	/// replaces it at runtime with another transform.
	/// </summary>
	public Transform Player;

    public int TotalTargets;
    /// <summary>
    /// Counts down from TotalTargets, and the handler is given TotalTargets - RemainingTargets, so
    /// 5 total with 3 remaining shows 2 of 5.
    /// </summary>
    public int RemainingTargets;

    public GameObject FighterMom;
    public GameObject SimpleMom;
	public GameObject policeVehicle;
    public GameObject MomControls;
    public GameObject vehicleControls;

	public 	 GameObject 	FPSPlayer;
	public 	 GameObject 	FPSControls;

	public bool personLevel;
	public bool vehicleLevel;
	public bool shootingLevel;
	public bool hasTransformButton;
	public bool hasWeapon;
	public bool hasCutScene;

	/// <summary>
	/// Unity calls OnEnable after Awake on the same object, so the FPS player is switched on only
	/// after Awake has placed it.
	/// </summary>
	void OnEnable(){
		if (shootingLevel){
			FPSPlayer.SetActive (true);
		}
	}

	// Use this for initialization
	void Awake () {
		if (shootingLevel) {
			mapTarget.m_Target = FPSPlayer;

			FPSControls.SetActive (true);

			RemainingTargets = TotalTargets;

			FPSPlayer.transform.position = Player.position;
			FPSPlayer.transform.rotation = Player.rotation;	

			Gameplay_Script_Handler.gsh.UpdateTargets(TotalTargets - RemainingTargets, TotalTargets);
		}

		else if (personLevel) {
			mapTarget.m_Target = SimpleMom;

			// The person form's parent is the rig that gets activated; Transformation later works
			// on that same parent.
			SimpleMom.transform.parent.gameObject.SetActive (true);
			MomControls.SetActive (true);
			vehicleControls.SetActive (false);

			RemainingTargets = TotalTargets;

			SimpleMom.transform.position = Player.position;
			SimpleMom.transform.rotation = Player.rotation;	

			Gameplay_Script_Handler.gsh.UpdateTargets(TotalTargets - RemainingTargets, TotalTargets);
			if (hasTransformButton) {
				ShowTransformationbutton ();
			}
		} else if (vehicleLevel) {
			MomControls.SetActive (false);
			// Child 0 of policeVehicle is the body that is moved and tracked on the minimap, while
			// the root object is what gets activated.
			policeVehicle.transform.GetChild (0).position = Player.position;
			policeVehicle.transform.GetChild (0).rotation = Player.rotation;

			mapTarget.m_Target = policeVehicle.transform.GetChild (0).gameObject;

			policeVehicle.SetActive (true);
			vehicleControls.SetActive (true);
        }
    }
	// Use this for initialization
	void Start () {
		
	}

	public void SwitchEngine(){
		// The flags are tested in order, so when personLevel and vehicleLevel are both true, as
		// PickDropTrigger sets them, only the person branch runs.
		if (personLevel) {
			mapTarget.m_Target = SimpleMom;

			SimpleMom.transform.parent.gameObject.SetActive (true);
			MomControls.SetActive (true);

			// Unlike Awake, this branch also turns the vehicle and its controls off, handing
			// control from the car back to the character.
			policeVehicle.SetActive (false);
			vehicleControls.SetActive (false);

			RemainingTargets = TotalTargets;

			SimpleMom.transform.position = Player.position;
			SimpleMom.transform.rotation = Player.rotation;	

			Gameplay_Script_Handler.gsh.UpdateTargets(TotalTargets - RemainingTargets, TotalTargets);
			if (hasTransformButton) {
				ShowTransformationbutton ();
			}
		} else if (vehicleLevel) {
			policeVehicle.transform.GetChild (0).position = Player.position;
			policeVehicle.transform.GetChild (0).rotation = Player.rotation;

			mapTarget.m_Target = policeVehicle.transform.GetChild (0).gameObject;

			policeVehicle.SetActive (true);
			vehicleControls.SetActive (true);
		}
	}

	public void ShowTransformationbutton(){
		Gameplay_Script_Handler.gsh.showTransformationBtn (true);
	}
		
	//Transform called from gameplay button
	public void StartTransform(){
		StartCoroutine(Transformation());
	}

	/// <summary>
	/// Hides all gameplay buttons for the sequence and shows them again at the end; the waits add
	/// up to 3.6 seconds before the fighter copy is made, plus 0.2 seconds before the weapon and
	/// minimap target are set.
	/// </summary>
	IEnumerator Transformation(){
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		GameObject rig = SimpleMom.transform.parent.gameObject;

			// The fighter template is lifted 0.3 units above the simple character, e.g. a
			// character at y = 2 puts it at y = 2.3, so the copy made later spawns there.
			FighterMom.transform.position = new Vector3 (SimpleMom.transform.position.x , SimpleMom.transform.position.y + 0.3f, SimpleMom.transform.position.z);
			FighterMom.transform.rotation = SimpleMom.transform.rotation;
			rig.transform.GetChild (2).position = SimpleMom.transform.position;
			rig.transform.GetChild (2).rotation = SimpleMom.transform.rotation;
			rig.transform.GetChild (2).gameObject.SetActive (true);
			Destroy (SimpleMom);

			yield return new WaitForSeconds (1f);
			if (SoundManager_Script._instance != null){
				SoundManager_Script._instance.PlayMagicSound ();
			}
			rig.transform.GetChild (1).GetChild (0).gameObject.SetActive (true);

			yield return new WaitForSeconds (1f);
			rig.transform.GetChild (1).GetChild (1).gameObject.SetActive (true);

			yield return new WaitForSeconds (1.5f);

			yield return new WaitForSeconds (0.1f);
			if (SoundManager_Script._instance != null){
				SoundManager_Script._instance.StopMagicSound ();
			}
			// Destroy takes effect at the end of the frame, and the 0.2 second wait below passes
			// before child 1 is read again for the weapon and minimap target.
			Destroy (rig.transform.GetChild (1).gameObject);
			// FighterMom serves only as the template. The copy is what gets parented under the rig.
			GameObject FinalPlayer = Instantiate (FighterMom);
			FinalPlayer.transform.parent = rig.transform;
			// Child 0 of the rig carries the third-person camera, which is pointed at the new
			// copy.
			rig.transform.GetChild (0).GetComponent<v3rdPersonCamera> ().target = FinalPlayer.transform;
			yield return new WaitForSeconds (0.2f);


			if (hasWeapon) {
				rig.transform.GetChild (1).gameObject.GetComponent<PlayerWeaponManager> ().assignWeapon (1);
			}
			mapTarget.m_Target = rig.transform.GetChild (1).gameObject;
			Debug.Log ("MiniMapTarget: " + mapTarget.m_Target);

			Gameplay_Script_Handler.gsh.showTransformationBtn (false);
			Gameplay_Script_Handler.gsh.show_all_game_play_buttons();
		DisplayFightButton ();
		yield break;
	}

	// Update is called once per frame
	void Update () {
		
	}

	//When an enemy dies. This function needs to be called
	public void EnemyKilled(){
		// Not clamped at zero; each call counts one more kill.
		RemainingTargets--;

        Gameplay_Script_Handler.gsh.UpdateTargets(TotalTargets - RemainingTargets, TotalTargets);
    }

	//When innocent dies called
	public void InnocentDied(){
		Gameplay_Script_Handler.gsh.InnocentDied();
	}
	//On UI Button
	public void DisplayFightButton(){
		// Turns on children 2 and 3 under the first child of MomControls, while DisableFightButton
		// has no body.
		MomControls.transform.GetChild (0).GetChild (2).gameObject.SetActive (true);
		MomControls.transform.GetChild (0).GetChild (3).gameObject.SetActive (true);
	}
	//On UI Button
	public void DisableFightButton(){
		
	}
}
