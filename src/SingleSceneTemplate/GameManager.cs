/*
 * Runs a single-scene menu by keeping one screen GameObject active at a time and reacting to
 * static button events from the menu, level selection, store, about and gameplay components.
 * Handlers are attached in OnEnable and removed in OnDisable, so events reach this object only
 * while it is enabled. Start loads the game economy and shows the main menu. Back buttons return
 * to prevScreen, which switchScreen keeps only one step deep. Level play and every gameplay event
 * load the loading scene; play first records the target scene in SessionManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SingleSceneTemplate
{
	public class GameManager : MonoBehaviour
	{
				/// <summary>
				/// Example: from the main menu to the store, prevScreen is the main menu; Back
				/// shows it again and prevScreen becomes the store.
				/// </summary>
				private GameObject currentScreen;
				private GameObject prevScreen;
				
				private GameObject _currentGPObj;
				public MainMenu _mainMenuObj;
				public LevelSelection _levelSelectionObj;
				public Store _storeObj; 
				public AboutUS _aboutUS; 
				public GamePlayManager _gamePlayManagerObj; 

				void OnEnable ()
				{
								MainMenu.onMMbuttonclick += new MainMenu.MMButtonClick (MainMenu_onMMbuttonclick);
								LevelSelection.onLSbuttonclick += new LevelSelection.LSButtonClick (LevelSelection_onLSbuttonclick);
								Store.onSTbuttonclick += new Store.STButtonClick (Store_onSTbuttonclick);
								AboutUS.onAUbuttonclick += new AboutUS.AUButtonClick (AboutUS_onAUbuttonclick);
								GamePlayManager.OnGamePlayBtnEvent += new GamePlayManager.GamePlayBtnEvent (GamePlayManager_OnGamePlayBtnEvent);
								GamePlayManager.OnRestartEvent += new GamePlayManager.RestartEvent (GamePlayManager_OnRestartEvent);
								GamePlayManager.OnHomeBtnEvent += new GamePlayManager.HomeBtnEvent (GamePlayManager_OnHomeBtnEvent);
				}

				void OnDisable ()
				{
								// Removing a new delegate instance works because delegates compare
								// equal by target and method.
								MainMenu.onMMbuttonclick -= new MainMenu.MMButtonClick (MainMenu_onMMbuttonclick);
								LevelSelection.onLSbuttonclick -= new LevelSelection.LSButtonClick (LevelSelection_onLSbuttonclick);
								Store.onSTbuttonclick -= new Store.STButtonClick (Store_onSTbuttonclick);
								AboutUS.onAUbuttonclick -= new AboutUS.AUButtonClick (AboutUS_onAUbuttonclick);
								GamePlayManager.OnGamePlayBtnEvent -= new GamePlayManager.GamePlayBtnEvent (GamePlayManager_OnGamePlayBtnEvent);
								GamePlayManager.OnRestartEvent -= new GamePlayManager.RestartEvent (GamePlayManager_OnRestartEvent);
								GamePlayManager.OnHomeBtnEvent -= new GamePlayManager.HomeBtnEvent (GamePlayManager_OnHomeBtnEvent);
				}

				void Start ()
				{
								EconomyManager.loadGameEconomy ();
								// switchScreen needs currentScreen set, so both start as the main
								// menu and the first call hides and re-shows it.
								prevScreen = _mainMenuObj.gameObject;
								currentScreen = _mainMenuObj.gameObject;
								switchScreen (_mainMenuObj.gameObject);
								SessionManager.currentSelectedGunIndex = 1;
				}
				
				// Update is called once per frame
				void Update ()
				{
				}

				private void MainMenu_onMMbuttonclick (Button btn)
				{
								// Buttons are told apart by tag; a tag matching no constant is
								// ignored.
								if (btn.tag.Equals (Constants.TAG_BTN_MMPLAY)) {
												switchScreen (_levelSelectionObj.gameObject);
								} else if (btn.tag.Equals (Constants.TAG_BTN_MMSTORE)) {
												switchScreen (_storeObj.gameObject);
								} else if (btn.tag.Equals (Constants.TAG_BTN_MMABOUTUS)) {
												switchScreen (_aboutUS.gameObject);
								}
				}

				private void LevelSelection_onLSbuttonclick (Button btn)
				{
								if (btn.tag.Equals (Constants.TAG_BTN_LSBACK)) {
												switchScreen (prevScreen.gameObject);
								} else if (btn.tag.Equals (Constants.TAG_BTN_LSPlAY)) {
												// The target scene is recorded before the loading
												// scene is loaded.
												SessionManager.loadingSceneIndex = SceneNameEnum.GamePlayScene;
												SceneManager.LoadScene (SceneNameEnum.LoadingScene.ToString ());
								}
				}

				private void Store_onSTbuttonclick (Button btn)
				{
								if (btn.tag.Equals (Constants.TAG_BTN_STBACK)) {
												switchScreen (prevScreen.gameObject);
								}
				}

				private void AboutUS_onAUbuttonclick (Button btn)
				{
								if (btn.tag.Equals (Constants.TAG_BTN_ABOUTUS_BACK)) {
												switchScreen (prevScreen.gameObject);
								}
				}

				public void switchScreen (GameObject upcomingScreen)
				{
								// The order matters: hide the current screen, remember it as
								// previous, then show the new one; switching to the current screen
								// leaves it active and makes it its own previous.
								currentScreen.SetActive (false);
								prevScreen = currentScreen;
								currentScreen = upcomingScreen;
								currentScreen.SetActive (true);
				}

				private void GamePlayManager_OnGamePlayBtnEvent (Button btn)
				{
								// Retry, home and next all load the same loading scene
								// asynchronously; none of them changes
								// SessionManager.loadingSceneIndex here.
								if (btn.CompareTag (Constants.TAG_BTN_LVLEND_RETRY)) {

												SceneManager.LoadSceneAsync (SceneNameEnum.LoadingScene.ToString ());

								} else if (btn.CompareTag (Constants.TAG_BTN_LVLEND_HOME)) {

												SceneManager.LoadSceneAsync (SceneNameEnum.LoadingScene.ToString ());

								} else if (btn.CompareTag (Constants.TAG_BTN_LVLEND_NEXT)) {

												SceneManager.LoadSceneAsync (SceneNameEnum.LoadingScene.ToString ());
								}
				}

				/// <summary>
				/// Restart and home events load the loading scene the same way as the level-end
				/// buttons.
				/// </summary>
				private void GamePlayManager_OnRestartEvent ()
				{
								SceneManager.LoadSceneAsync (SceneNameEnum.LoadingScene.ToString ());
				}

				private void GamePlayManager_OnHomeBtnEvent ()
				{
								SceneManager.LoadSceneAsync (SceneNameEnum.LoadingScene.ToString ());
				}
}
}
