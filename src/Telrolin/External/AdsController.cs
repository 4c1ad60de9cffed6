/*
 * Provides one persistent ad facade. The first instance renames itself "AdsControllerOriginal",
 * survives scene loads and creates a NativeAndroidAdsController that receives every ad call. Later
 * copies destroy themselves in Awake. Showing a banner and showing or hiding an interstitial are
 * skipped when the "free" preference is 0, and a missing key counts as free. Incentivized events
 * from the inner controller are raised again on this object's own events, and its video start and
 * end events set videoAdIsLoaded.
 */
using System;
using UnityEngine;


namespace Telrolin.External {
	/// <summary>
	/// Controls AD loading for different platforms
	/// </summary>
	public class AdsController : MonoBehaviour, IAdsController {

        public event Action OnVideoStartedEvent;
        public event Action OnVideoEndedEvent;
        public event Action OnIncentivizedComplete;
        public event Action OnIncentivizedIncomplete;
        public event Action OnIncentivizedNotFetched;

        private IAdsController adController;
        private bool bannerAdIsLoaded;
        private bool videoAdIsLoaded;
        private string lastPlaceAwardCalled = string.Empty;
        private bool isFree = true;

		void Awake ()
		{
			// Any object already carrying this name means a persistent copy exists, so this one is
			// discarded and skips all setup.
			GameObject go = GameObject.Find("AdsControllerOriginal");
			if (go) {
				Destroy(gameObject);
			} else {
				adController = new NativeAndroidAdsController();


				InitializeSdk();
				DontDestroyOnLoad(gameObject);
				gameObject.name = "AdsControllerOriginal";
				// The default of 1 makes the ad-free mode depend only on an explicit 0.
				isFree = PlayerPrefs.GetInt("free", 1) == 1;
                // Must come after adController is assigned, since the handlers attach to its
                // events.
                SubscribeForEvents();
			}
		}

        private void SubscribeForEvents()
        {
            adController.OnIncentivizedIncomplete += AdController_OnIncentivizedIncomplete;
            adController.OnIncentivizedNotFetched += AdController_OnIncentivizedNotFetched;
            adController.OnIncentivizedComplete += AdController_OnIncentivizedComplete;
            adController.OnVideoStartedEvent += AdController_OnVideoStartedEvent;
            adController.OnVideoEndedEvent += AdController_OnVideoEndedEvent;
        }

        private void AdController_OnVideoEndedEvent()
        {
            videoAdIsLoaded = false;
        }

        private void AdController_OnVideoStartedEvent()
        {
            videoAdIsLoaded = true;
        }

        private void AdController_OnIncentivizedComplete()
        {
            // Raising an event that has no subscribers would throw a NullReferenceException, hence
            // the null check.
            if (null != OnIncentivizedComplete)
            {
                OnIncentivizedComplete();
            }
            Debug.Log("Award Video: Done");
        }

        private void AdController_OnIncentivizedIncomplete()
        {
            if (null != OnIncentivizedIncomplete)
            {
                OnIncentivizedIncomplete();
            }
            Debug.Log("Award Video: Canceled");
        }

        private void AdController_OnIncentivizedNotFetched()
        {
            if (null != OnIncentivizedNotFetched)
            {
                OnIncentivizedNotFetched();
            }
        }

        public void InitializeSdk()
        {
            Debug.Log("Called: InitializeSdk");
            adController.InitializeSdk();
        }

        public void ShowBannerAd(bool bottom = true)
        {
            // Showing a banner is skipped when not free, but HideBannerAd still forwards.
            if (!isFree) return;
            Debug.Log("Called: ShowBannerAd");
            adController.ShowBannerAd(bottom);
        }

        public void HideBannerAd()
        {
            Debug.Log("Called: HideBannerAd");
            adController.HideBannerAd();
        }

        public void FetchVideoAd()
        {
            Debug.Log("Called: FetchVideoAd");
            adController.FetchVideoAd();
        }

        public void ShowInterstatialAd()
        {
            Debug.Log("hre");
            if (!isFree) return;
            Debug.Log("Called: ShowInterstatialAd");
            adController.ShowInterstatialAd();
        }

        /// <summary>
        /// Ignores its argument. Only ShowAwardedVideo(string) keeps its value, in
        /// lastPlaceAwardCalled.
        /// </summary>
        public void ShowInterstatialAd(string value)
        {
            ShowInterstatialAd();
        }

        public void HideInterstatialAd()
        {
            if (!isFree) return;
            Debug.Log("Called: HideInterstatialAd");
            adController.HideInterstatialAd();
        }

        public void ShowAwardedVideo()
        {
            Debug.Log("Called: ShowAwardedVideo");
            adController.ShowAwardedVideo();
        }

        public void ShowAwardedVideo(string value)
        {
            lastPlaceAwardCalled = value;
            ShowAwardedVideo();
        }

        public void HideAwardedVideo()
        {
            Debug.Log("Called: HideAwardedVideo");
            adController.HideAwardedVideo();
        }

        public void OpenTestSuit()
        {
            Debug.Log("Called: OpenTestSuit");
            adController.OpenTestSuit();
        }

        public void OpenTestSuit(string value)
        {
            Debug.Log("Called: OpenTestSuit");
            adController.OpenTestSuit();
        }

        public bool BannerAdIsLoaded()
        {
            return bannerAdIsLoaded;
        }

        /// <summary>
        /// Only this callback sets the flag that BannerAdIsLoaded returns, and nothing here clears
        /// it.
        /// </summary>
        public void BannerAdLoadedCallback(string value)
        {
            bannerAdIsLoaded = true;
        }

        void OnApplicationQuit()
        {
            // Deleted on quit, so this count starts fresh at each launch.
            PlayerPrefs.DeleteKey("gamescount");
        }

	    public void OpenMoreApps()
	    {
	        adController.OpenMoreApps();
	    }
	}
}
