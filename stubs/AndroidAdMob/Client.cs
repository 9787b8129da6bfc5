// Stand-in for the AndroidAdMob plug-in (an ad service): no network and no ads. It keeps the
// settings it is given, each banner's shown state, and counts the interstitials shown.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidAdMob
{
    public enum GoogleGender { Unknown, Male, Female }
    public enum AndroidMonth { January, February, March, April, May, June, July, August, September, October, November, December }
    public enum GADBannerSize { Banner, SmartBannerPortrait, SmartBannerLandscape }

    public class GoogleMobileAdBanner
    {
        public int id;
        public TextAnchor anchor;
        public GADBannerSize size;
        public bool shown;
        public int refreshes;
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Refresh() { refreshes++; }
    }

    public static class Client
    {
        public static string bannerUnitId, interstitialUnitId;
        public static GoogleGender gender;
        public static List<string> keywords = new List<string>();
        public static bool childDirected;
        public static int interstitialsShown;
        public static Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
        static int nextId;

        public static void Init(string adUnitId) { bannerUnitId = adUnitId; }
        public static void SetInterstisialsUnitID(string adUnitId) { interstitialUnitId = adUnitId; }
        public static void SetGender(GoogleGender g) { gender = g; }
        public static void AddKeyword(string keyword) { keywords.Add(keyword); }
        public static void SetBirthday(int year, AndroidMonth month, int day) { }
        public static void TagForChildDirectedTreatment(bool value) { childDirected = value; }
        public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
        {
            GoogleMobileAdBanner banner = new GoogleMobileAdBanner { id = ++nextId, anchor = anchor, size = size };
            banners[banner.id] = banner;
            return banner;
        }
        public static void StartInterstitialAd() { interstitialsShown++; }
        public static void DestroyBanner(int id) { banners.Remove(id); }
    }
}
