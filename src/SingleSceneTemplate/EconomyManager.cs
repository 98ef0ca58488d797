/*
 * Holds per-level static data that loadGameEconomy fills. The two arrays share an index, so entry
 * i of each belongs to the same level, and both stay null until that call.
 */
namespace SingleSceneTemplate {
	public class EconomyManager {
		public static string[] _objectiveTxts;
		public static int[] _killCountArr;

		// One entry per level; _killCountArr is the number of valid kills that completes it.
		public static void loadGameEconomy () {
			_objectiveTxts = new string[] {
				"Kill the target in the red jacket.",
				"Kill the man waiting at the bus stop.",
				"Kill both guards at the gate.",
				"Kill the man on the rooftop.",
				"Kill the two thieves before they escape.",
				"Kill all three gang members.",
				"Kill the man who takes the briefcase.",
				"Kill the two snipers on the building.",
				"Kill the boss and his two bodyguards.",
				"Kill all three hitmen in the park."
			};
			// Ten counts match the ten texts; for example, index 2, the gate guards, needs 2
			// kills.
			_killCountArr = new int[] { 1, 1, 2, 1, 2, 3, 1, 2, 3, 3 };
		}
	}
}
