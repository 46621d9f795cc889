// Stand-in for the Google Mobile Ads plug-in: no ad network is reached and nothing is drawn. A load
// is answered later, as the plug-in does on a later frame, when whoever plays the network calls
// Ad.AnswerLoads; whoever plays the player closes the ad on screen with Ad.CloseShown.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {

	public class AdRequest {

		public class Builder {

			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {

		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition {
		Top
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class Reward : EventArgs {
	}

	public abstract class Ad {

		private static readonly List<Ad> pending = new List<Ad> ();
		private static Ad shown;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request) {
			Console.WriteLine (GetType ().Name + " requested");
			pending.Add (this);
		}

		public void Show () {
			Console.WriteLine (GetType ().Name + " on screen");
			shown = this;
		}

		/// <summary>
		/// The network answers every pending load, filled or failed.
		/// </summary>
		public static void AnswerLoads (bool filled) {
			List<Ad> answered = new List<Ad> (pending);
			pending.Clear ();
			foreach (Ad ad in answered) {
				if (filled) {
					ad.OnAdLoaded?.Invoke (ad, EventArgs.Empty);
				} else {
					ad.OnAdFailedToLoad?.Invoke (ad, new AdFailedToLoadEventArgs ());
				}
			}
		}

		/// <summary>
		/// The player closes the ad on screen, after earning the reward if rewarded.
		/// </summary>
		public static void CloseShown (bool rewarded) {
			Ad ad = shown;
			shown = null;
			if (rewarded) {
				ad.OnAdRewarded?.Invoke (ad, new Reward ());
			}
			ad.OnAdClosed?.Invoke (ad, EventArgs.Empty);
		}
	}

	public class BannerView : Ad {

		public BannerView (string adUnitId, AdSize size, AdPosition position) {
		}

		public void Hide () {
			Console.WriteLine ("BannerView hidden");
		}
	}

	public class InterstitialAd : Ad {

		public InterstitialAd (string adUnitId) {
		}

		public void Destroy () {
			Console.WriteLine ("InterstitialAd destroyed");
		}
	}

	public class RewardBasedVideoAd : Ad {

		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();

		public void LoadAd (AdRequest request, string adUnitId) {
			LoadAd (request);
		}
	}
}
