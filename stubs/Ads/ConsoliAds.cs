// Stand-in for the ad network SDK: the ads object kept across scenes and the static ad calls, printed instead of shown.
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;
	public Menus_Script_Handler menuHandler;
	public string rateUsURL;
	public string moreFunURL;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public string RateUsURL ()
	{
		return rateUsURL;
	}

	public string MoreFunURL ()
	{
		return moreFunURL;
	}

	public void LogScreen (string text)
	{
		ConsoliGSSUtills.logScreen (text);
	}
}

public static class ConsoliGSSUtills
{
	static bool Removed ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") != 1)
			return false;
		Debug.Log ("ad: removed, not shown");
		return true;
	}

	public static void showAd (int place)
	{
		if (!Removed ())
			Debug.Log ("ad: interstitial shown at place " + place);
	}

	public static void showBanner ()
	{
		if (!Removed ())
			Debug.Log ("ad: banner shown");
	}

	public static void hideBanner ()
	{
		Debug.Log ("ad: banner hidden");
	}

	public static void showExitAd ()
	{
		if (!Removed ())
			Debug.Log ("ad: exit ad shown");
	}

	// Rewarded videos stay after removeAds; the video plays to its end and the reward is given.
	public static void showRewardedVideo ()
	{
		Debug.Log ("ad: rewarded video shown");
		Debug.Log ("ad: rewarded video finished");
		ConsoliAds.Instance.menuHandler.VideoAdShown ();
	}

	public static void removeAds ()
	{
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Debug.Log ("ad: ads removed");
	}

	public static void logScreen (string text)
	{
		Debug.Log ("ad: log screen: " + text);
	}
}
