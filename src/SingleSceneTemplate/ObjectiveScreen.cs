/*
 * Copies the objective text from _dataModel into its label each time the screen is enabled, and
 * forwards button presses to the static onOBJbuttonclick handlers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate {
	public class ObjectiveScreen : MonoBehaviour {
		#region Event stuff
		public delegate void OBJButtonClick (Button btn);
		public static event OBJButtonClick onOBJbuttonclick;
		#endregion

		public ObjectiveScreenModel _dataModel;
		public Text txt_objective;

		// GamePlayManager sets _dataModel before it activates this screen.
		void OnEnable () {
			// This is read on every enable, so a model changed while the screen is inactive shows
			// on its next activation.
			txt_objective.text = _dataModel.objectiveTxt;
		}

		public void buttonClick (Button btn) {
			if (onOBJbuttonclick != null) {
				onOBJbuttonclick (btn);
			}
		}
	}
}
