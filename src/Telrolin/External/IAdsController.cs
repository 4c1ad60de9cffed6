using System;

namespace Telrolin.External
{
    /// <summary>
    /// An ad backend: AdsController picks one for the platform, calls it through this and passes
    /// its events on.
    /// </summary>
    public interface IAdsController
    {
        event Action OnVideoStartedEvent;
        event Action OnVideoEndedEvent;
        event Action OnIncentivizedComplete;
        event Action OnIncentivizedIncomplete;
        event Action OnIncentivizedNotFetched;

        void InitializeSdk();
        void ShowBannerAd(bool bottom = true);
        void HideBannerAd();
        void FetchVideoAd();
        void ShowInterstatialAd();
        void HideInterstatialAd();
        void ShowAwardedVideo();
        void HideAwardedVideo();
        void OpenTestSuit();
        void OpenMoreApps();
    }
}
