/*
 * Carries the objective text that ObjectiveScreen puts into its label when enabled.
 */
namespace SingleSceneTemplate {
	public class ObjectiveScreenModel {
		public string objectiveTxt;
	}
}
