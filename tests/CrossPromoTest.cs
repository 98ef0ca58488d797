/*
 * Runs the main menu's cross-promotion first with nothing listening on the proxy port, expecting
 * an error and no sprite, then against a PromoServer process on that port. The server's output
 * lines reach a locked list from another thread, and WaitFor polls that list for the listening
 * line and the logged stats requests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// CustomCrossPromo keeps its sprites in static lists for the whole process: the failing fetch is
// checked first, while none are loaded.
public class CrossPromoTest : SceneTest
{
	/// <summary>
	/// Polls 100 times at 100 ms, about 10 s, and gives false if done never holds.
	/// </summary>
	static bool WaitFor (List<string> lines, Func<List<string>, bool> done)
	{
		for (int i = 0; i < 100; i++) {
			lock (lines)
				if (done (lines))
					return true;
			Thread.Sleep (100);
		}
		return false;
	}

	[Fact]
	public void X1_promotes_the_other_games_from_the_server_and_halts_without_it ()
	{
		// Port 0 gets a free port from the system; it is released at once so the promo server can
		// bind it later.
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		Host.proxy = new WebProxy ("http://127.0.0.1:" + port);

		Host.LoadScene ("MainMenu");
		Run ("wait 4");
		Assert.True (Printed ("Error .. "));
		Assert.False (Printed ("verifyTextures"));
		Assert.Null (Find ("CrossPromo").GetComponent<Image> ().sprite);

		List<string> served = new List<string> ();
		// Swaps tests/bin for stubs/PromoServer/bin in the output path, so both builds must share
		// the same configuration folders.
		string server = AppContext.BaseDirectory.Replace (Path.Combine ("tests", "bin"), Path.Combine ("stubs", "PromoServer", "bin")) + "PromoServer.dll";
		using (Process process = Process.Start (new ProcessStartInfo ("dotnet", server + " " + port) { RedirectStandardOutput = true, UseShellExecute = false })) {
			process.OutputDataReceived += (sender, e) => {
				lock (served)
					served.Add (e.Data ?? "");
			};
			process.BeginOutputReadLine ();
			try {
				Assert.True (WaitFor (served, l => l.Contains ("listening on 127.0.0.1:" + port)));
				Host.LoadScene ("MainMenu");
				Image image = Find ("CrossPromo").GetComponent<Image> ();
				List<Sprite> shown = new List<Sprite> ();
				Run ("wait 0.5");
				for (int i = 0; i < 4; i++) {
					Run ("wait 3");
					shown.Add (image.sprite);
				}
				Assert.True (Printed ("Promotions3"));
				// Samples fall at 3.5, 6.5, 9.5 and 12.5 s: the first three differ and the fourth
				// repeats the first, so the rotation wraps after three.
				Assert.Equal (3, shown.Take (3).Where (s => s != null).Distinct ().Count ());
				Assert.Same (shown [0], shown [3]);
				Assert.True (WaitFor (served, l => l.Count (s => s.Contains ("impression=1")) == 3));
				Run ("click CrossPromo");
				Assert.True (Printed ("url opened: http://play.google.com/store/apps/details?id=com.example.cityrescue"));
				Assert.True (WaitFor (served, l => l.Contains ("stats: package_id=com.example.cityrescue click=1 impression=0")));
				lock (served)
					Assert.Equal (new[] { "cityrescue", "sniperstrike", "firetruck" }.Select (p => "stats: package_id=com.example." + p + " click=0 impression=1"),
						served.Where (s => s.Contains ("impression=1")));
				Assert.Empty (Host.Errors);
			} finally {
				// Killed in finally so a failed assertion leaves no server holding the port.
				process.Kill ();
			}
		}
	}
}
