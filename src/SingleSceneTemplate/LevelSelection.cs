/*
 * Forwards level-selection button clicks as a static event and stores the chosen index in
 * SessionManager.currentLevelNumber. The gameplay scene later uses that index to pick the spawn
 * point, level object and objective.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace SingleSceneTemplate {
	public class LevelSelection : MonoBehaviour {
		#region Event stuff
		public delegate void LSButtonClick (Button btn);
		public static event LSButtonClick onLSbuttonclick;
		#endregion

		// Use this for initialization
		void Start () {

		}

		public void buttonClick (Button btn) {
			if (onLSbuttonclick != null) {
				onLSbuttonclick (btn);
			}
		}

		public void onSelectedLevelButtonClick (int index) {
			Debug.Log ("Btn Index  " + index);
			SessionManager.currentLevelNumber = index;
		}
	}
}
