/*
 * Holds fixed values that other scripts read: a debug switch, the tag strings for every button,
 * and the text for each level-fail hint.
 */
namespace SingleSceneTemplate {
	public class Constants {
		/// <summary>
		/// Being const, this value is compiled into the code that reads it, so changing it takes a
		/// rebuild of that code.
		/// </summary>
		public const bool ISDEBUGMODE = false;

		// Button tags: each screen's handler tells its buttons apart by these.
		public const string TAG_BTN_MMPLAY = "BtnMMPlay";
		public const string TAG_BTN_MMSTORE = "BtnMMStore";
		public const string TAG_BTN_MMABOUTUS = "BtnMMAboutUs";
		public const string TAG_BTN_LSBACK = "BtnLSBack";
		public const string TAG_BTN_LSPlAY = "BtnLSPlay";
		public const string TAG_BTN_STBACK = "BtnSTBack";
		public const string TAG_BTN_ABOUTUS_BACK = "BtnAboutUsBack";
		public const string TAG_BTN_OBJECTIVE_START = "BtnObjectiveStart";
		public const string TAG_BTN_PAUSE_RESUME = "BtnPauseResume";
		public const string TAG_BTN_PAUSE_HOME = "BtnPauseHome";
		public const string TAG_BTN_PAUSE_RESTART = "BtnPauseRestart";
		public const string TAG_BTN_LVLEND_RETRY = "BtnLvlEndRetry";
		public const string TAG_BTN_LVLEND_HOME = "BtnLvlEndHome";
		public const string TAG_BTN_LVLEND_NEXT = "BtnLvlEndNext";

		/// <summary>
		/// Only HEADSHOT has its own case; INNOCENTKILL and any value added to the enum later fall
		/// to the default text, so a new hint needs its own case here.
		/// </summary>
		public static string LevelFailHintTexts (LevelFailHintEnum hint) {
			switch (hint) {
			case LevelFailHintEnum.HEADSHOT:
				return "This target needs a headshot.";
			default:
				return "You have killed an innocent.";
			}
		}
	}
}
