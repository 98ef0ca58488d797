// The typed commands of the start, each a line: what a player, the physics or another part of the
// game would do to the scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Splits on spaces and drops empty entries, so "  key   Space " gives ["key", "Space"], and a
	/// blank line does nothing. A missing word, a number or key name that will not parse, or a null
	/// object turns into the usage message with the line echoed. Other exception types are not
	/// caught here.
	/// </summary>
	public static void Run (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try {
			Do (w);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException) {
			Host.Print ("usage: see README.md (" + line + ")");
		}
	}

	static void Do (string[] w)
	{
		// This first switch holds the commands that act at once and return. Every other word falls
		// through to the target-based switch below.
		switch (w [0]) {
		case "wait":
			Host.Run (Number (w [1]));
			return;
		case "key":
			Host.Press ((KeyCode)Enum.Parse (typeof(KeyCode), w [1]));
			return;
		case "stay":
			Host.TriggerStay (Object (w [1]), Object (w [2]), Number (w [3]));
			return;
		case "aim":
			// A bare "aim" clears the aim. With a name that is not found, aimed also becomes null,
			// after the "no object" message.
			Host.aimed = w.Length > 1 ? Object (w [1]) : null;
			return;
		case "move":
			Object (w [1]).GetComponent<Rigidbody> ().velocity = Vector3.forward * Number (w [2]);
			return;
		case "show":
			// With a name, only that object's tree is printed; without one, every root is printed.
			foreach (GameObject g in w.Length > 1 ? new[] { Object (w [1]) } : Host.Roots.ToArray ())
				Show (g, "");
			return;
		case "prefs":
			foreach (string entry in PlayerPrefs.Entries)
				Host.Print (entry);
			return;
		}
		// The target in w[1] is resolved before the command word is checked. A missing target
		// prints "no object" and ends the command.
		GameObject target = Object (w [1]);
		if (target == null)
			return;
		// Each case builds an action instead of acting, and the one action is handed to Host.Frame
		// at the end. "send" refuses the two purchase replies before any action is built.
		Action act;
		switch (w [0]) {
		case "click":
			act = () => {
				Button button = target.GetComponent<Button> ();
				if (button == null || !button.isActiveAndEnabled || !button.interactable)
					Host.Print ("not clickable: " + w [1]);
				else
					button.onClick.Invoke ();
			};
			break;
		case "press":
			act = () => {
				// Uses the first GamePlayUIManager found on any object, then calls ButtonDown and
				// ButtonUp on it so the target gets a whole press.
				GamePlayUIManager ui = Host.AllObjects ().Select (g => g.GetComponent<GamePlayUIManager> ()).First (u => u != null);
				ui.ButtonDown (target);
				ui.ButtonUp (target);
			};
			break;
		case "enter":
			act = () => Host.TriggerEnter (target, Object (w [2]));
			break;
		case "exit":
			act = () => Host.TriggerExit (target, Object (w [2]));
			break;
		case "hit":
			act = () => Host.CollisionEnter (target, Object (w [2]));
			break;
		case "drag":
			act = () => Host.Drag (target, new Vector2 (Number (w [2]), Number (w [3])), new Vector2 (Number (w [4]), Number (w [5])));
			break;
		case "send":
			if (w [2] == "PurchaseSuccessful" || w [2] == "PurchaseCanceled") {
				Host.Print ("refused: only the store answers a purchase");
				return;
			}
			act = () => target.SendMessage (w [2], w.Length > 3 ? w [3] : null);
			break;
		default:
			Host.Print ("unknown command: " + w [0]);
			return;
		}
		Host.Frame (act);
	}

	static float Number (string s)
	{
		// Invariant culture, so "1.5" parses the same whatever the machine's locale.
		return float.Parse (s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static GameObject Object (string name)
	{
		// Prints the miss but still returns null. Callers either check it or let the
		// NullReferenceException reach Run's catch.
		GameObject g = Host.Find (name);
		if (g == null)
			Host.Print ("no object: " + name);
		return g;
	}

	static void Show (GameObject g, string indent)
	{
		// An inactive object hides its whole subtree. Each level of depth adds two spaces, and a
		// Text component's string follows the name.
		if (!g.activeInHierarchy)
			return;
		Text text = g.GetComponent<Text> ();
		Host.Print (indent + g.name + (text != null ? ": " + text.text : ""));
		foreach (Transform child in g.transform)
			Show (child.gameObject, indent + "  ");
	}
}
