/*
 * Turns UI button presses into static events (down, up and pause) for GamePlayManager to handle,
 * and writes the HUD text. UpdateText picks the label by its key, "Health" or "Ammo", and any
 * other key changes nothing. updateRemainingBullets writes remaining over clip size, so 3 and 5
 * give "3/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour {

	#region Event stuff
	public delegate void ButtonDownEvent (GameObject obj);
	public static event ButtonDownEvent OnButtonDown;

	public delegate void ButtonUpEvent (GameObject obj);
	public static event ButtonUpEvent OnButtonUp;

	public delegate void PauseButtonEvent ();
	public static event PauseButtonEvent OnPauseBtnEvent;
	#endregion

	public Text healthText;
	public Text clipText;

	public void ButtonDown(GameObject obj) {
			if (OnButtonDown != null) {
			OnButtonDown (obj);
			}
	}

	public void ButtonUp(GameObject obj) {
		if (OnButtonUp != null) {
			OnButtonUp (obj);
		}
	}

	public void pauseButtonAction () {
		if (OnPauseBtnEvent != null) {
			OnPauseBtnEvent ();
		}
	}

	public void UpdateText (string str, string value) {
		switch (str) {
			case "Health":
				healthText.text = value;
				break;

			case "Ammo":
				clipText.text = value;
				break;
		}

	}

	public void updateRemainingBullets (int clipSize, int remainingBullets) {
		clipText.text = remainingBullets + "/" + clipSize;
	}
}
