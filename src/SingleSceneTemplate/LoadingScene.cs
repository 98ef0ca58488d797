using UnityEngine;
using UnityEngine.SceneManagement;

namespace SingleSceneTemplate {
	public class LoadingScene : MonoBehaviour {
		// Opens the scene chosen before this one was loaded.
		void Start () {
			// A level's end buttons can be pressed while paused, with time stopped.
			Time.timeScale = 1;
			SceneManager.LoadScene (SessionManager.loadingSceneIndex.ToString ());
		}
	}
}
