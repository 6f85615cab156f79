/*
 * Configures OneWaySDK and prepares rewarded and interstitial ads on Start. OnClick shows a
 * rewarded ad tagged "tag" only when one is ready.
 */
using UnityEngine;

public class testoneway : MonoBehaviour {

	void Start () {
        OneWaySDK.configure("PublishID_iOS", "YOUR_ONEWAY_KEY");
        OneWaySDK.initRewardedAd();
        OneWaySDK.initInterstitialAd();

    }
	
    public void OnClick()
    {
        if (OneWaySDK.isRewardedAdReady())
        {
            OneWaySDK.showRewardedAd("tag");
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
