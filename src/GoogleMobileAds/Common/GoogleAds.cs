/*
 * Defines the client contracts behind banner and interstitial ads, the listener callbacks they
 * report through, and two public enums. A banner is created with a unit ID, size and position,
 * then loaded with a request, and can be shown, hidden or destroyed. An interstitial is created
 * and loaded, can be checked with IsLoaded, and is then shown or destroyed.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize,
          AdPosition position);
        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(AdRequest request);

        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}

namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}

namespace GoogleMobileAds.Api
{
    public enum Gender {Unknown, Male, Female}
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
