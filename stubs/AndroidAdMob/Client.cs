// Stand-in for the AndroidAdMob plug-in (an ad service): no network and no ads. It keeps each
// banner's shown state and counts the interstitials shown.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidAdMob
{
    public enum GoogleGender { Unknown, Male, Female }
    public enum AndroidMonth { January, February, March, April, May, June, July, August, September, October, November, December }
    public enum GADBannerSize { Banner, SmartBannerPortrait }

    public class GoogleMobileAdBanner
    {
        public int id;
        public bool shown;
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Refresh() { }
    }

    public static class Client
    {
        public static int interstitialsShown;
        public static Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
        static int lastId;

        public static void Init(string adUnitId) { }
        public static void SetInterstisialsUnitID(string adUnitId) { }
        public static void SetGender(GoogleGender gender) { }
        public static void AddKeyword(string keyword) { }
        public static void SetBirthday(int year, AndroidMonth month, int day) { }
        public static void TagForChildDirectedTreatment(bool value) { }
        public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
        {
            GoogleMobileAdBanner banner = new GoogleMobileAdBanner { id = ++lastId };
            banners[banner.id] = banner;
            return banner;
        }
        public static void StartInterstitialAd() { interstitialsShown++; }
        public static void DestroyBanner(int id) { banners.Remove(id); }
    }
}
