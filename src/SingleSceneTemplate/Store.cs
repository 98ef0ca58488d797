/*
 * Forwards the pressed Button to each handler of the static onSTbuttonclick event; with no handler
 * subscribed, the press does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate {
	public class Store : MonoBehaviour {
		#region Event stuff
		public delegate void STButtonClick (Button btn);
		public static event STButtonClick onSTbuttonclick;
		#endregion

		public void buttonClick (Button btn) {
			if (onSTbuttonclick != null) {
				onSTbuttonclick (btn);
			}
		}
	}
}
