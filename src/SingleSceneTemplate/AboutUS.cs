/*
 * Passes the pressed Button to each handler of the static onAUbuttonclick event; with no handler
 * subscribed, the press does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate {
	public class AboutUS : MonoBehaviour {
		#region Event stuff
		public delegate void AUButtonClick (Button btn);
		public static event AUButtonClick onAUbuttonclick;
		#endregion

		public void buttonClick (Button btn) {
			if (onAUbuttonclick != null) {
				onAUbuttonclick (btn);
			}
		}
	}
}
