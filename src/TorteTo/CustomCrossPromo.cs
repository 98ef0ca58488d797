/*
 * Rotates promotional app icons on this object's Image and opens the store page of the icon shown
 * when clicked. Start downloads a list of package names, then makeTextures downloads one icon per
 * package, skipping this app's own package, into a static list shared by every instance. Once the
 * list is built, verifyTextures runs every 3 s to show the next icon and report one impression per
 * package, and onClick reports a click. A later instance that finds icons already loaded skips the
 * downloads and starts rotating at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace TorteTo
{
	public class CustomCrossPromo : MonoBehaviour
	{
		private static string platform;

		private string url;

		private int currentPromotionIndex = -1;

		private static List<string> packages;

		private static List<CustomSprite> promotionalSprites;

		private static bool haltEverything = false;
		public string ApplicationPackage;

		private List<string> packageCheck;

		IEnumerator makeTextures ()
		{ 
			for (int i=0; i<packages.Count; i++) {
				url = "http://promo.example/game/CrossPromotion/"+platform+"/icons/" + packages [i] + ".png";
				log (url);
				Texture2D tex = new Texture2D (4, 4, TextureFormat.Alpha8, false);
				using (WWW www = new WWW (url)) {
					yield return www;
					// A failed icon download is logged and skipped, and the loop goes on with the
					// next package.
					if (www.error != null) {
						Debug.Log ("Error .. " + www.error);
						haltEverything = true;
					} else {
						log ("Done.." + tex.texelSize);
						if (tex != null) {
							// LoadImageIntoTexture replaces the 4x4 texture's size and pixels with
							// the downloaded image.
							www.LoadImageIntoTexture (tex);
							if (!ApplicationPackage.Equals (packages [i])) {
								promotionalSprites.Add (new CustomSprite (tex, packages [i]));
							}
						}
					}
				}
			}

			Debug.Log ("Promotions" + promotionalSprites.Count);
			log ("Packages::" + packages.Count);
			// Rotation starts only after every package has been tried, whether or not any icon
			// loaded.
			InvokeRepeating ("verifyTextures", 3f, 3f);

		}

		IEnumerator Start ()
		{
			platform = "Android";
			if (promotionalSprites == null) {
				promotionalSprites = new List<CustomSprite> ();
			}
			packageCheck = new List<string> ();
			if (promotionalSprites.Count == 0) {
				string URL = "http://promo.example/game/CrossPromotion/" + platform + "/Settings/crossPromo.txt";
				WWW w = new WWW (URL);
				yield return w;
				if (w.error != null) {
					Debug.Log ("Error .. " + w.error);
					haltEverything = true;
				} else {
					// Each non-empty line of the settings file is one package name; both \r and \n
					// act as separators, so Windows and Unix line endings give the same list.
					packages = new List<string> (w.text.Split (new string[] { "\r","\n" }, StringSplitOptions.RemoveEmptyEntries));
					if (packages.Count > 0) {
						StartCoroutine (makeTextures ());
					}

				}
				w.Dispose ();
			} else {
				InvokeRepeating ("verifyTextures", 3f, 3f);
			}
		}

		private void verifyTextures ()
		{
			try{
			// Wraps the index: with 3 icons it goes 0, 1, 2, 0; with none, the list access throws
			// and the outer catch logs it.
			if (currentPromotionIndex >= promotionalSprites.Count - 1) {
				currentPromotionIndex = -1;
			}
			currentPromotionIndex++;
			GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			GetComponent<Image> ().sprite = promotionalSprites [currentPromotionIndex]._sprite;
			log ("verifyTextures " + currentPromotionIndex+" SIZE"+promotionalSprites.Count);
				try{
				StartCoroutine(updateImpressionsCounter());
				}catch(Exception){
					
				}
			}catch(Exception ex){
				Debug.Log("Error in verifyTextures:"+ex);
			}
		}

		private void log (string msg)
		{
			Debug.Log (msg);
		}

		public void onClick ()
		{
			// Nothing is shown before the first rotation tick, nor when no icon loaded.
			if (currentPromotionIndex < 0 || currentPromotionIndex >= promotionalSprites.Count)
				return;
			try{
				StartCoroutine(updateClickCounter());
			}catch(Exception){
				
			}
			Application.OpenURL ("http://play.google.com/store/apps/details?id=" + promotionalSprites [currentPromotionIndex]._package);
			try{
				ConsoliGSSUtills.logScreen("CustomCrossPromotionClicked");
				}catch(Exception){
					
				}
		}

		IEnumerator updateClickCounter(){
			string s="http://promo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites [currentPromotionIndex]._package+"&click=1&impression=0";
			log(s);
			using (WWW www = new WWW (s)) {
				yield return www;
			}
		}

		IEnumerator updateImpressionsCounter()
		{
			// packageCheck belongs to the instance, so each icon's impression is sent at most once
			// per instance; the package is recorded before the request finishes, so the next tick
			// does not resend it.
			if(!packageCheck.Contains(promotionalSprites [currentPromotionIndex]._package)){
				string s="http://promo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites [currentPromotionIndex]._package+"&click=0&impression=1";
				log(s);
				using (WWW www = new WWW (s)) {
					packageCheck.Add(promotionalSprites [currentPromotionIndex]._package);
					yield return www;
				}
			}
		}
	}
}
