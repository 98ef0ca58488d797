namespace SingleSceneTemplate {
	// Each name is the scene's name, loaded through ToString ().
	public enum SceneNameEnum {
		GameScene, LoadingScene, GamePlayScene
	}
}
