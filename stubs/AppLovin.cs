// Stand-in for the AppLovin SDK, an ad service: nothing is fetched or shown; it counts the interstitials.
using UnityEngine;

public static class AppLovin {
	public static int interstitialsShown { get; private set; }

	public static void ShowInterstitial () {
		interstitialsShown++;
		Debug.Log("AppLovin interstitial shown");
	}

	internal static void reset () {
		interstitialsShown = 0;
	}
}
