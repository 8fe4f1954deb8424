/*
 * Manages a Google Mobile Ads banner and two interstitial slots. Start creates a bottom smart
 * banner, attaches its events, loads it and shows it. Each interstitial is created and loaded only
 * when its Request method is called. Its Show method displays it only once it is loaded and
 * otherwise prints a notice. Every handler just prints, and both interstitials share the same
 * handlers.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleMobileAdsManager : MonoBehaviour {
	private BannerView bannerView;
	/// <summary>
	/// Assigned only by RequestInterstitial, so ShowInterstitial needs that call first.
	/// </summary>
	private InterstitialAd interstitial;
	/// <summary>
	/// Assigned only by RequestInterstitial_cat, which must run before ShowInterstitial_cat or
	/// DestroyInterstitial_cat.
	/// </summary>
	private InterstitialAd interstitial_cat;

	void Start () {
		RequestBanner();
		Debug.Log ("Admob___Requesting Banner in googlemobileadsmanaer");
		ShowBanner();
		Debug.Log ("Admob___Showing Banner in googlemobileadsmanaer");
	}

	private void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// Handlers are attached before LoadAd, so a load or failure event is caught once it fires.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		bannerView.LoadAd(createAdRequest());
	}

	public void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		// Each call replaces the field with a new ad object and starts a fresh load.
		interstitial = new InterstitialAd(adUnitId);
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		interstitial.LoadAd(createAdRequest());
	}

	public void RequestInterstitial_cat()
	{
		string adUnitId = "YOUR_CATEGORY_INTERSTITIAL_AD_UNIT_ID";
		interstitial_cat = new InterstitialAd(adUnitId);
		interstitial_cat.AdLoaded += HandleInterstitialLoaded;
		interstitial_cat.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial_cat.AdOpened += HandleInterstitialOpened;
		interstitial_cat.AdClosing += HandleInterstitialClosing;
		interstitial_cat.AdClosed += HandleInterstitialClosed;
		interstitial_cat.AdLeftApplication += HandleInterstitialLeftApplication;
		interstitial_cat.LoadAd(createAdRequest());
	}

	private AdRequest createAdRequest()
	{
		// Builds a default request with no targeting or extra settings.
		return new AdRequest.Builder().Build();
	}

	public void ShowBanner()
	{
		bannerView.Show();
	}

	public void HideBanner()
	{
		bannerView.Hide();
	}

	public void DestroyInterstitial_cat()
	{
		interstitial_cat.Destroy();
	}

	public void ShowInterstitial()
	{
		// A request that is still loading or has failed only prints here and shows nothing.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}

	public void ShowInterstitial_cat()
	{
		if (interstitial_cat.IsLoaded())
		{
			interstitial_cat.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

	/// <summary>
	/// args.Message carries the failure reason from the ads SDK.
	/// </summary>
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
}
