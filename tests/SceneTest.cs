// Each test starts the player afresh, with the example's scenes registered, and drives it with the
// example's own commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest ()
	{
		Host.Reset ();
		Host.Output = line => { };
		// The promotion's requests go to this machine, where nothing listens unless a test starts the promo server.
		Host.proxy = new System.Net.WebProxy ("http://127.0.0.1:1");
		Scenes.Register ();
	}

	protected static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Commands.Run (command);
	}

	protected static GameObject Find (string name)
	{
		return Host.Find (name);
	}

	protected static bool Active (string name)
	{
		return Find (name).activeInHierarchy;
	}

	protected static string Text (string name)
	{
		return Find (name).GetComponent<UnityEngine.UI.Text> ().text;
	}

	protected static int Count (string line)
	{
		return Host.Lines.Count (l => l == line);
	}

	protected static bool Printed (string text)
	{
		return Host.Lines.Any (line => line.Contains (text));
	}
}
