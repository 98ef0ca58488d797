/*
 * Forwards the pressed Button to each handler of the static onPausebuttonclick event; with no
 * handler subscribed, the press is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate {
	public class PauseScrene : MonoBehaviour {
		#region Event stuff
		public delegate void PauseButtonClick (Button btn);
		public static event PauseButtonClick onPausebuttonclick;
		#endregion

		public void buttonClick (Button btn) {
			if (onPausebuttonclick != null) {
				onPausebuttonclick (btn);
			}
		}
	}
}
