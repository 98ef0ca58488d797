/*
 * Forwards the pressed Button to each handler of the static onMMbuttonclick event; with no handler
 * subscribed, the press does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate {
	public class MainMenu : MonoBehaviour {
		#region Event stuff
		public delegate void MMButtonClick (Button btn);
		public static event MMButtonClick onMMbuttonclick;
		#endregion

		public void buttonClick (Button btn) {
			if (onMMbuttonclick != null) {
				onMMbuttonclick (btn);
			}
		}
	}
}
