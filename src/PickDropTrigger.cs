/*
 * Marks a pick-up or drop spot that the player completes by staying still inside its trigger for
 * five seconds, with progress reported to Gameplay_Script_Handler.gsh. Once the spot is reached, a
 * pick-up can play a cutscene and then shows either the next instruction or the level-complete
 * dialog. It may then open a destination or switch the LevelHandler two levels up to its on-foot
 * setup. A drop stops the player's engine and shows the level-complete dialog, and either way the
 * trigger removes its minimap item and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class PickDropTrigger : MonoBehaviour {
    public GameObject Cutscene;
    public string NextInstruction;
    public GameObject RCCCamera;
    public GameObject DropTarget;
    public GameObject secondPostion;

    public Type type;

    public bool hasCutScene;
	public bool hasDestination;
	public bool isFinal;
	public bool hasDropPoint;

    /// <summary>
    /// Set once the spot is reached, so OnTriggerStay stops counting after that.
    /// </summary>
    private bool enter;
    private GameObject Player;
    /// <summary>
    /// Seconds still to stand still; reset to 5 whenever the player moves or leaves.
    /// </summary>
    float StayTime = 5;
    public enum Type { PickUp, Drop };
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !enter)
        {
            // Speed is read from the Rigidbody two parents above the tagged collider, and under
            // 0.01 counts as stopped.
            if (other.gameObject.transform.parent.parent.GetComponent<Rigidbody>().velocity.magnitude < 0.01f)
            {
                // OnTriggerStay runs once per physics step, so fixedDeltaTime is subtracted;
                // progress is 1 - StayTime / 5, e.g. after 2 seconds StayTime is 3 and progress
                // 0.4.
                StayTime -= Time.fixedDeltaTime;
                Gameplay_Script_Handler.gsh.UpdateParking(true, 1 - StayTime / 5);
                if (StayTime <= 0)
                {
                    Reached();
                }
            }
            else
            {
                StayTime = 5;
                Gameplay_Script_Handler.gsh.UpdateParking(true, 0);
            }
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            StayTime = 5;
            Gameplay_Script_Handler.gsh.UpdateParking(false, 0);
        }
    }

    void Reached()
    {
        // DropTriggerReached uses this Player to stop the engine.
        Player = GameObject.FindGameObjectWithTag("Player");
        Gameplay_Script_Handler.gsh.UpdateParking(false, 0);
        enter = true;
        switch (type)
        {
            case Type.PickUp:
			StartCoroutine (pickUpTriggerReached ());
                break;
            case Type.Drop:
			StartCoroutine (DropTriggerReached ());
                break;
        }
    }
    IEnumerator pickUpTriggerReached()
	{
		Debug.Log ("PickUpTriggerEntered;");
		if (hasCutScene) {
			Gameplay_Script_Handler.gsh.hide_all_game_play_buttons ();
			Gameplay_Script_Handler.gsh.map_Player.SetActive (false);
			// The level's TimerScript, when present, is stopped for the 7 second cutscene and runs
			// again afterwards.
			if (Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<TimerScript> () != null) {
				Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<TimerScript> ().timerStop = true;
			}
			Cutscene.SetActive (true);
			RCCCamera.SetActive (false);
			yield return new WaitForSeconds (7);
			RCCCamera.SetActive (true);
			Cutscene.SetActive (false);
			if (Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<TimerScript> () != null) {
				Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<TimerScript> ().timerStop = false;
			}
			Gameplay_Script_Handler.gsh.show_all_game_play_buttons ();
		}



		if (isFinal) {
			Gameplay_Script_Handler.gsh.hide_all_game_play_buttons ();
			yield return new WaitForSeconds (1.5f);
			Gameplay_Script_Handler.gsh.level_complete_dailoug ();
        }
        else {
            Gameplay_Script_Handler.gsh.showSecondaryObjective(NextInstruction);
        }

		// Waits for the minimap player object to be active again, which the cutscene branch hid.
		// It then sets both level flags on the LevelHandler and calls SwitchEngine, which takes
		// the person branch because that flag is checked first, placing the character at
		// secondPostion.
		if (hasDestination) {
			yield return new WaitUntil (() => Gameplay_Script_Handler.gsh.map_Player.activeSelf);

			DropTarget.SetActive (true);
			this.transform.parent.parent.GetComponent<LevelHandler> ().hasTransformButton = true;
			this.transform.parent.parent.GetComponent<LevelHandler> ().personLevel = true;
			this.transform.parent.parent.GetComponent<LevelHandler> ().vehicleLevel = true;
			this.transform.parent.parent.GetComponent<LevelHandler> ().Player = secondPostion.transform;
			this.transform.parent.parent.GetComponent<LevelHandler> ().SwitchEngine ();
			RCCCamera.SetActive (false);
		}
		if (hasDropPoint) {
			yield return new WaitUntil (() => Gameplay_Script_Handler.gsh.map_Player.activeSelf);
			DropTarget.SetActive (true);
		}


        GetComponent<bl_MiniMapItem>().DestroyItem(true);
        Destroy(this.gameObject);
    }
    IEnumerator DropTriggerReached()
	{
		Debug.Log ("DropTriggerEntered;");
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons ();
		Player.GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();


		// The timer is stopped and not restarted here, since the level-complete dialog follows.
		if (Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<TimerScript> () != null) {
			Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<TimerScript> ().timerStop = true;
		}
		yield return new WaitForSeconds (1.5f);
		Gameplay_Script_Handler.gsh.level_complete_dailoug ();


		GetComponent<bl_MiniMapItem>().DestroyItem(true);
        Destroy(this.gameObject);
    }
}
