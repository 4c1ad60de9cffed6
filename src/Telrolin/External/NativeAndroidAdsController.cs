/*
 * Implements IAdsController on Android. Initialize, show banner, show interstitial, test suite and
 * more apps each call a fixed-named Java method through the shared NativeAndroidBridge. Fetch,
 * hide and awarded-video calls do nothing, and nothing in this class raises its events.
 */
using System;
using UnityEngine;

namespace Telrolin.External
{
    public class NativeAndroidAdsController : IAdsController
    {
        public event Action OnIncentivizedComplete;
        public event Action OnIncentivizedIncomplete;
        public event Action OnIncentivizedNotFetched;
        public event Action OnVideoEndedEvent;
        public event Action OnVideoStartedEvent;

        public void FetchVideoAd()
        {
        }

        public void HideAwardedVideo()
        {
        }

        public void HideBannerAd()
        {
        }

        public void HideInterstatialAd()
        {
        }

        public void InitializeSdk()
        {
            Debug.Log("CALLED: InitializeSdk");
            NativeAndroidBridge.Instance.Call("AdsSdkInitialize");
        }

        public void OpenTestSuit()
        {
            Debug.Log("CALLED: OpenTestSuit");
            NativeAndroidBridge.Instance.Call("AdsSdkOpenTestSuit");
        }

        public void ShowAwardedVideo()
        {
        }

	    /// <summary>
	    /// The bottom argument is not passed on, and the Java call takes no parameters.
	    /// </summary>
	    public void ShowBannerAd(bool bottom = true)
        {
            Debug.Log("CALLED: ShowBannerAd");
            NativeAndroidBridge.Instance.Call("AdsSdkShowBannerAd");
        }

        public void ShowInterstatialAd()
        {
            Debug.Log("CALLED: ShowInterstatialAd");
            NativeAndroidBridge.Instance.Call("AdsSdkShowInterstatial");
        }

	    public void OpenMoreApps()
	    {
            Debug.Log("CALLED: OpenMoreApps");
            NativeAndroidBridge.Instance.Call("OpenMoreApps");
	    }
    }
}
