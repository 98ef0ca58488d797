/*
 * Holds the end-of-level panel. showLevelComplete hides the fail heading, retry button and hint,
 * while showLevelFail shows the fail heading, hint, retry and home and hides the complete heading
 * and next. Each button click is passed on through OnLevelEndBtnEvent with the pressed Button,
 * which GamePlayManager tells apart by tag.
 */
using UnityEngine;
using UnityEngine.UI;
using SingleSceneTemplate;

public class LevelCompleteFail : MonoBehaviour {
	#region Level end event
	public delegate void LevelEndButtonEvent (Button btn);
	public static event LevelEndButtonEvent OnLevelEndBtnEvent;
	#endregion

	public Text txt_levelComplete_H;
	public Text txt_levelFail_H;
	public Text txt_cash_V;
	public Text txt_coins_V;
	public Text txt_failHint;

	public Button btn_home;
	public Button btn_next;
	public Button btn_retry;





	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Only hides elements; anything else keeps whatever state it has in the scene.
	/// </summary>
	public void showLevelComplete () {
		txt_levelFail_H.gameObject.SetActive (false);
		btn_retry.gameObject.SetActive (false);
		txt_failHint.gameObject.SetActive (false);

	}

	public void showLevelFail () {
		txt_levelComplete_H.gameObject.SetActive (false);
		txt_levelFail_H.gameObject.SetActive (true);
		txt_failHint.gameObject.SetActive (true);

		btn_retry.gameObject.SetActive (true);
		btn_home.gameObject.SetActive (true);
		btn_next.gameObject.SetActive (false);
	}


		
	public void LevelCompleteFail_ButtonAction (Button btn) {
		if (OnLevelEndBtnEvent != null) {
			OnLevelEndBtnEvent (btn);
		}
	}
}
