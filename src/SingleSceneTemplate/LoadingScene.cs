using UnityEngine;
using UnityEngine.SceneManagement;

namespace SingleSceneTemplate {
	public class LoadingScene : MonoBehaviour {
		// Opens the scene chosen before this one was loaded.
		void Start () {
			// Pause leaves time stopped.
			Time.timeScale = 1;
			SceneManager.LoadScene (SessionManager.loadingSceneIndex.ToString ());
		}
	}
}
