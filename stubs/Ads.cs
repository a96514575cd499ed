// Stand-ins for the ad SDKs: Unity Ads, Heyzap, StartApp, and the two GoogleMobileAds.Api classes
// that the banner interface names. No ad network is here: no ad is ever ready, a shown ad only
// prints, and StartApp shows no back ad.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool isReady()
        {
            return false;
        }

        public static void Show()
        {
            Console.WriteLine("ad: Unity Ads");
        }
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options)
    {
    }
}

public static class HZInterstitialAd
{
    public static void show(string tag)
    {
        Console.WriteLine("ad: Heyzap interstitial " + tag);
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init()
        {
        }

        public static void loadAd()
        {
        }

        public static void showAd()
        {
            Console.WriteLine("ad: StartApp interstitial");
        }

        public static bool onBackPressed(string gameObjectName)
        {
            return false;
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
