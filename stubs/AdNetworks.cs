// Stand-in for the ad networks (Unity Ads, Chartboost, AppLovin): no ad is fetched or shown, each is
// printed. A rewarded video is ready, and watched to its end, unless a test says otherwise.
using System;

public static class AdNetworks
{
    public static bool RewardedVideoReady = true;

    public static void ShowInterstitial(string network) => Console.WriteLine("Ad: " + network + " interstitial");

    public static void ShowRewardedVideo(Action finished)
    {
        Console.WriteLine("Ad: rewarded video watched to its end");
        finished();
    }
}
