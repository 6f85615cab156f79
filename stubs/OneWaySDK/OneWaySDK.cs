/*
 * Stands in for the OneWay ad SDK: no ads are fetched or shown. A rewarded ad is ready once
 * initRewardedAd has run, and showing one logs its tag.
 */
using UnityEngine;

public static class OneWaySDK
{
	static bool rewardedReady;

	public static void configure(string publishId, string key)
	{
		Debug.Log("OneWaySDK configured: " + publishId);
	}

	public static void initRewardedAd() { rewardedReady = true; }

	public static void initInterstitialAd() { }

	public static bool isRewardedAdReady() { return rewardedReady; }

	public static void showRewardedAd(string tag)
	{
		Debug.Log("OneWaySDK rewarded ad shown: " + tag);
	}
}
