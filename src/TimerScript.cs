using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's countdown. Starts disabled; Gameplay_Script_Handler enables it when the objective is
/// dismissed and sets timerStop while paused. At zero it fails the level once.
/// </summary>
public class TimerScript : MonoBehaviour {
	public float levelTime = 120;
	public Text timerText;
	public bool timerStop;

	void Update () {
		if (timerStop || levelTime <= 0)
			return;
		levelTime -= Time.deltaTime;
		if (levelTime <= 0) {
			levelTime = 0;
			Gameplay_Script_Handler.gsh.level_fail_dailoug ("Time is up, Better luck next time.");
		}
		int seconds = Mathf.CeilToInt (levelTime);
		timerText.text = seconds / 60 + ":" + (seconds % 60).ToString ("00");
	}
}
