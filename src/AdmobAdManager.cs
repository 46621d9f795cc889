/*
 * Runs banner, interstitial and rewarded-video ads through one persistent instance. Each ad type
 * goes request, load callback, show, close: request methods create the ad, attach load and fail
 * handlers and set a loading flag, and the callbacks detach those handlers and flip the loading
 * and loaded flags that gate later requests and shows. Interstitials are throttled by
 * nextInterstitialTime, which is set 60 seconds ahead at startup, after each interstitial close
 * and after each reward.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobAdManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake; later copies destroy themselves, so callers reach the surviving
	/// object through this field.
	/// </summary>
	public static AdmobAdManager instance;

	private BannerView banner;
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardedAd;

	/// <summary>
	/// RequestInterstitial acts only when both flags are false; the load callbacks clear loading,
	/// and the close callback clears loaded.
	/// </summary>
	private bool interstitialLoading = false;
	private bool interstitialLoaded = false;

	private bool videoLoading = false;
	private bool videoLoaded = false;

	/// <summary>
	/// An interstitial may show only strictly after this moment.
	/// </summary>
	private DateTime nextInterstitialTime;

	private string bannerID = "YOUR_BANNER_AD_UNIT_ID";
	private string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string rewardedVideoId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	void Awake(){
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
			// Example: starting at 12:00:00, no interstitial can show until after 12:01:00.
			nextInterstitialTime = DateTime.Now.AddSeconds (60);
		} else if(instance != this){
			Destroy(gameObject);
		}
	}


	public void RequestBanner(){
		// create a smart banner at the top of the screen
		banner = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build ();
		banner.LoadAd (request);

		banner.OnAdLoaded += OnBannerLoaded;
		banner.OnAdFailedToLoad += OnBannerFailedToLoad;
	}
		
	/// <summary>
	/// RequestBanner must have run first, since banner stays null until then.
	/// </summary>
	public void ToggleBanner(bool shouldShow){
		if (shouldShow == true) {
			banner.Show ();
		}else{
			banner.Hide ();
		}
	}

	void OnBannerLoaded(object o, EventArgs e){
		// The load handlers are one-shot: whichever outcome arrives removes both.
		banner.OnAdLoaded -= OnBannerLoaded;
		banner.OnAdFailedToLoad -= OnBannerFailedToLoad;
	}

	void OnBannerFailedToLoad(object o, AdFailedToLoadEventArgs e){
		banner.OnAdLoaded -= OnBannerLoaded;
		banner.OnAdFailedToLoad -= OnBannerFailedToLoad;
	}
		
	public void RequestInterstitial(){
		if (!interstitialLoaded && !interstitialLoading) {
			Debug.Log ("Admob  - Request interstitial");
			GAHelper.LogEvent ("Ad Request Sent - Interstitial");
			// Destroy the previous interstitial, then create a new one.
			if(interstitial != null){
				interstitial.Destroy ();
			}
			// A fresh InterstitialAd is built for every request, so its load handlers are attached
			// anew each time.
			interstitial = new InterstitialAd(interstitialId);

			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();

			// Load the interstitial with the request.
			interstitial.LoadAd(request);

			interstitial.OnAdLoaded += OnInterstitialLoaded;
			interstitial.OnAdFailedToLoad += OnInterstitialFailed;

			interstitialLoading = true;
		}
	}

	public void ShowInterstitial(){
		if (interstitialLoaded) {
			// Compare above zero means now is strictly later; if it is too early, nothing happens
			// and the ad stays loaded for a later call.
			if (DateTime.Compare(DateTime.Now, nextInterstitialTime) > 0) {
				Debug.Log ("Admob  - Show interstitial");
				GAHelper.LogEvent ("Ad Shown - Interstitial");
				interstitial.Show ();	
				// Removed first, so a second show before the close keeps exactly one subscription.
				interstitial.OnAdClosed -= OnInterstitialClosed;
				interstitial.OnAdClosed += OnInterstitialClosed;
			}
		}
	}


	void OnInterstitialLoaded(object o, EventArgs e){
		interstitialLoading = false;
		interstitialLoaded = true;

		Debug.Log ("Admob  - interstitial loaded");
		interstitial.OnAdLoaded -= OnInterstitialLoaded;
		interstitial.OnAdFailedToLoad -= OnInterstitialFailed;
	}

	void OnInterstitialFailed(object o, AdFailedToLoadEventArgs e){
		interstitialLoading = false;
		interstitialLoaded = false;

		Debug.Log ("Admob  - interstitial load fail");
		interstitial.OnAdLoaded -= OnInterstitialLoaded;
		interstitial.OnAdFailedToLoad -= OnInterstitialFailed;
	}

	void OnInterstitialClosed(object o, EventArgs e){
		interstitial.OnAdClosed -= OnInterstitialClosed;
		Debug.Log ("Admob  - interstitial closed");



		// Clearing loaded lets the next RequestInterstitial build a fresh ad.
		interstitialLoaded = false;

		nextInterstitialTime = DateTime.Now.AddSeconds (60);
	}

	public void RequestRewardedVideo(){
		if(!videoLoaded && !videoLoading){
			Debug.Log ("Admob  - Request rewarded video");
			GAHelper.LogEvent ("Ad Request Sent - Video");
			// The same shared instance comes back on every request, so its handlers must be
			// detached after each load outcome to avoid stacking.
			rewardedAd = RewardBasedVideoAd.Instance;
			AdRequest request = new AdRequest.Builder().Build();
			rewardedAd.LoadAd(request, rewardedVideoId);
			rewardedAd.OnAdLoaded += RewardedVideoLoaded;
			rewardedAd.OnAdFailedToLoad += RewardedVideoFailed;

			videoLoading = true;
		}
	}

	void RewardedVideoLoaded(object o, EventArgs e){
		videoLoading = false;
		videoLoaded = true;

		Debug.Log ("Admob  - Rewarded video loaded");
		rewardedAd.OnAdLoaded -= RewardedVideoLoaded;
		rewardedAd.OnAdFailedToLoad -= RewardedVideoFailed;

		// A rewarded video is shown as soon as it loads, with no separate call needed.
		ShowRewardedVideo ();
	}

	void RewardedVideoFailed(object o, AdFailedToLoadEventArgs e){
		videoLoading = false;
		videoLoaded = false;

		Debug.Log ("Admob  - Rewarded video load fail");
		rewardedAd.OnAdLoaded -= RewardedVideoLoaded;
		rewardedAd.OnAdFailedToLoad -= RewardedVideoFailed;
	}
		

	public void ShowRewardedVideo(){
		if(videoLoaded){
			Debug.Log ("Admob  - Rewarded video show");
			GAHelper.LogEvent ("Ad Shown  - Video");
			rewardedAd.Show ();

			// Removed first, so a second show, or a reward handler left by an early close, keeps one of each.
			rewardedAd.OnAdClosed -= RewardedVideoClosed;
			rewardedAd.OnAdRewarded -= RewardedVideoGiveReward;
			rewardedAd.OnAdClosed += RewardedVideoClosed;
			rewardedAd.OnAdRewarded += RewardedVideoGiveReward;
		}
	}
		
	void RewardedVideoClosed(object o, EventArgs e){
		rewardedAd.OnAdClosed -= RewardedVideoClosed;
		Debug.Log ("Admob  - Rewarded video closed");

		// Clearing loaded allows the next RequestRewardedVideo to load another video.
		videoLoaded = false;
	}

	void RewardedVideoGiveReward(object o, Reward r){
		rewardedAd.OnAdRewarded -= RewardedVideoGiveReward;
		Debug.Log ("Admob  - Rewarded video give reward");

		// Earning a reward also restarts the interstitial wait, so no interstitial follows within
		// 60 seconds.
		nextInterstitialTime = DateTime.Now.AddSeconds (60);

		// GetInt gives 0 for a missing key, so the first reward leaves Coins at 150.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 150);
	}

	void OnDestroy(){
		// Only the interstitial is destroyed here; banner and rewarded video are left as they are.
		if(interstitial != null){
			interstitial.Destroy ();
		}
	}
}
