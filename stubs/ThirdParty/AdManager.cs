// Stand-in for the ad service the game wraps (AdManager, NativeAdManager): it shows no ad. It keeps
// what was asked (banner on or off, ...), and a native ad load calls back at once, as when an ad
// fails to load, so the game goes on.
using System;
using System.Collections.Generic;

public class AdManager
{
    public enum BANNER_POS { TOP, BOTTOM }

    static AdManager instance;
    public static AdManager Instance { get { return instance ?? (instance = new AdManager()); } }

    public bool bannerShown;
    public bool rectangleShown;
    public readonly List<string> requests = new List<string>();

    public void ShowBanner(BANNER_POS pos, bool show) { bannerShown = show; requests.Add("banner " + pos + " " + show); }
    public void ShowRectangle(bool show) { rectangleShown = show; requests.Add("rectangle " + show); }
    public void ShowInterstitial(int id) { requests.Add("interstitial " + id); }
    public void ShowReviewDialog() { requests.Add("review"); }
    public void ShowNativeAd(int id, bool show) { requests.Add("native " + id + " " + show); }
    public void RefreshNativeAd(int id) { requests.Add("refresh " + id); }
    public void NativeLoadStart(Action onLoaded) { requests.Add("native load"); onLoaded(); }
}

public class NativeAdManager
{
    public static bool mIsReservation;
}
