/*
 * The reason a level failed; Constants.LevelFailHintTexts gives the text for each.
 */
namespace SingleSceneTemplate {
	public enum LevelFailHintEnum {
		INNOCENTKILL, HEADSHOT
	}
}
