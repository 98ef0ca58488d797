/*
 * Static state that outlives scene loads; LoadingScene reads loadingSceneIndex to choose the scene
 * it opens.
 */
namespace SingleSceneTemplate {
	public class SessionManager {
		public static int currentLevelNumber;
		public static int currentSelectedGunIndex;
		public static SceneNameEnum loadingSceneIndex;
	}
}
