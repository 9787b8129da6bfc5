/*
 * Sets up Android AdMob ads on start: unit IDs, targeting, and a portrait smart banner at the
 * bottom centre. It keeps one instance across scene loads. ShowFullBanner starts an interstitial
 * and removes the banner.
 */
using UnityEngine;
using AndroidAdMob;

public class AdmobControl : MonoBehaviour {

	private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/1111111111";
	private GoogleMobileAdBanner banner2;
	public static AdmobControl load;
	void Start () {
		AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
		AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
		AndroidAdMob.Client.SetGender(GoogleGender.Male);
		AndroidAdMob.Client.AddKeyword("game");
		AndroidAdMob.Client.SetBirthday(1988, AndroidMonth.May, 9);
		AndroidAdMob.Client.TagForChildDirectedTreatment(false);
		banner2 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.SmartBannerPortrait);
		banner2.Show();

		// The first instance survives scene changes and is stored in load; any later copy destroys
		// its own banner and object.
		if(load == null)
		{
			//next if dont destroy only one time
			DontDestroyOnLoad(gameObject);
			//Now we make the instance of loader is equal to this script
			load = this;
		}
		else if(load != this)
		{
			B2Destrouy ();
			Destroy(gameObject);
		}
	}


	public void ShowFullBanner(){
		AndroidAdMob.Client.StartInterstitialAd ();
		if (banner2 != null)
			B2Destrouy ();
	}
	public void ReshowBanner(){
		if (banner2 == null)
			banner2 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.SmartBannerPortrait);
		banner2.Show ();
	}
	private void B2Hide() {
		banner2.Hide();
	}
	private void B2Show() {
		banner2.Show();
	}
	private void B2Refresh() {
		banner2.Refresh();
	}
	/// <summary>
	/// Clears banner2 after destroying it by id, so the banner helpers need a new banner first.
	/// </summary>
	private void B2Destrouy() {
		AndroidAdMob.Client.DestroyBanner(banner2.id);
		banner2 = null;
	}

}
