/*
 * Unit tests drive the ad manager, the analytics helper, the stored game values and the blue piece
 * scripts through the engine and ad classes, and check what they print or store. Output captures
 * the console for a block of steps, while Lines and Count read that text. Launch clears
 * PlayerPrefs and the static ad manager so each ad test starts with a first copy. Ad loads are
 * answered with Ad.AnswerLoads and ads on screen are closed with Ad.CloseShown, both from the test
 * itself. Parallel runs are turned off because all of this is static and would mix across tests.
 */
using System;
using System.IO;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The scripts share static state (instances, PlayerPrefs, the console).
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {

	// Runs the steps and returns what the scripts and stand-ins printed.
	static string Output (Action steps) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		// Every Console.WriteLine in the steps, including Debug.Log, now goes to the StringWriter.
		Console.SetOut (output);
		try {
			steps ();
		} finally {
			// The console is put back in finally, so a step that throws does not leave later tests
			// writing into this writer.
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	static string[] Lines (string output) {
		// Dropping empty entries removes the piece after the last newline, so "a\nb\n" gives two
		// lines, not three.
		return output.Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	static int Count (string output, string text) {
		// Splitting on the text yields one more piece than matches: "x A y A" split on "A" gives
		// three pieces, so two.
		return output.Split (text).Length - 1;
	}

	// A new launch of the game: the analytics tracker and the first ad manager.
	static AdmobAdManager Launch () {
		// Clearing the stored values and the static instance means coins, counters and the kept
		// copy from an earlier test do not carry over.
		PlayerPrefs.DeleteAll ();
		AdmobAdManager.instance = null;
		new GameObject ("GAv4").AddComponent<GoogleAnalyticsV4> ();
		return new GameObject ("AdManager").AddComponent<AdmobAdManager> ();
	}

	[Fact]
	public void AdManagerKeepsTheFirstCopyShowsNoInterstitialInTheFirstMinuteAndDestroysItOnDestroy () {
		AdmobAdManager adManager = Launch ();
		string output = Output (() => {
			// The copy is expected to be destroyed through Object.Destroy, which prints "Destroy
			// Copy".
			new GameObject ("Copy").AddComponent<AdmobAdManager> ();
			adManager.RequestInterstitial ();
			Ad.AnswerLoads (true);
			// The interstitial is loaded but still inside the first minute, so nothing is expected
			// on screen.
			adManager.ShowInterstitial ();
			adManager.gameObject.SendMessage ("OnDestroy");
		});
		Assert.Same (adManager, AdmobAdManager.instance);
		Assert.Contains ("Destroy Copy", output);
		Assert.DoesNotContain ("on screen", output);
		Assert.Contains ("InterstitialAd destroyed", output);
	}

	[Fact]
	public void BannerIsLoadedThenShownAndHidden () {
		AdmobAdManager adManager = Launch ();
		string output = Output (() => {
			adManager.RequestBanner ();
			Ad.AnswerLoads (true);
			adManager.ToggleBanner (true);
			adManager.ToggleBanner (false);
		});
		// An exact match, so the banner steps are expected to print nothing else, not even
		// analytics lines.
		Assert.Equal (new[] { "BannerView requested", "BannerView on screen", "BannerView hidden" }, Lines (output));
	}

	[Fact]
	public void InterstitialShowsOnceLoadedAndPastTheGapThatClosingAndARewardRestart () {
		AdmobAdManager rewarded = Launch ();
		// With the instance cleared, the second manager keeps itself instead of being destroyed as
		// a copy.
		AdmobAdManager.instance = null;
		AdmobAdManager adManager = new GameObject ("Second launch").AddComponent<AdmobAdManager> ();
		rewarded.RequestInterstitial ();
		Ad.AnswerLoads (true);
		// Sleeping before Output passes the 60-second gap without capturing anything.
		Thread.Sleep (61000);

		string output = Output (() => {
			// This manager has requested no interstitial yet, so nothing is expected to show.
			adManager.ShowInterstitial ();
			rewarded.RequestRewardedVideo ();
			Ad.AnswerLoads (true);
			Ad.CloseShown (true);
			// The reward just closed restarts the gap for this manager, so its loaded interstitial
			// is expected to stay hidden.
			rewarded.ShowInterstitial ();
		});
		Assert.DoesNotContain ("Ad Shown - Interstitial", output);

		output = Output (() => {
			adManager.RequestInterstitial ();
			Ad.AnswerLoads (true);
			// A second request while one is already loaded is expected to send nothing, hence a
			// count of one.
			adManager.RequestInterstitial ();
			adManager.ShowInterstitial ();
		});
		Assert.Equal (1, Count (output, "GA - Ad Request Sent - Interstitial"));
		Assert.Contains ("GA - Ad Shown - Interstitial", output);
		Assert.Contains ("InterstitialAd on screen", output);

		output = Output (() => {
			// Closing the interstitial restarts the gap, so the next load is sent and answered but
			// not shown.
			Ad.CloseShown (false);
			adManager.RequestInterstitial ();
			Ad.AnswerLoads (true);
			adManager.ShowInterstitial ();
		});
		Assert.Contains ("GA - Ad Request Sent - Interstitial", output);
		Assert.DoesNotContain ("on screen", output);
	}

	[Fact]
	public void RewardedVideoShowsWhenLoadedAndEachRewardAdds150Coins () {
		AdmobAdManager adManager = Launch ();
		string output = Output (() => {
			adManager.RequestRewardedVideo ();
			// A request while one is pending sends nothing, so four requests count as three.
			adManager.RequestRewardedVideo ();
			Ad.AnswerLoads (true);
			// Closed without a reward: the video counts as shown but adds no coins.
			Ad.CloseShown (false);
			adManager.RequestRewardedVideo ();
			Ad.AnswerLoads (true);
			Ad.CloseShown (true);
			adManager.RequestRewardedVideo ();
			Ad.AnswerLoads (true);
			Ad.CloseShown (true);
		});
		Assert.Equal (3, Count (output, "GA - Ad Request Sent - Video"));
		Assert.Equal (3, Count (output, "GA - Ad Shown  - Video"));
		// Two rewarded closes at 150 coins each give 300.
		Assert.Equal (300, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void AFailedLoadShowsNothingAndLetsTheNextRequestRetry () {
		AdmobAdManager adManager = Launch ();
		string output = Output (() => {
			adManager.RequestInterstitial ();
			// The duplicate before the answer is expected to send nothing; after the failure, the
			// next request of each kind is sent again.
			adManager.RequestInterstitial ();
			adManager.RequestRewardedVideo ();
			Ad.AnswerLoads (false);
			adManager.RequestInterstitial ();
			adManager.RequestRewardedVideo ();
			Ad.AnswerLoads (false);
		});
		Assert.Equal (2, Count (output, "GA - Ad Request Sent - Interstitial"));
		Assert.Equal (2, Count (output, "GA - Ad Request Sent - Video"));
		Assert.DoesNotContain ("on screen", output);
	}

	[Fact]
	public void AnalyticsSendsTheFieldsGivenAndEchoesEventsOnly () {
		// Only the tracker is created here; GAHelper needs GoogleAnalyticsV4.instance, not an ad
		// manager.
		new GameObject ("GAv4").AddComponent<GoogleAnalyticsV4> ();
		string output = Output (() => {
			GAHelper.StartSession ();
			GAHelper.LogEvent ("Menu");
			GAHelper.LogEvent ("Menu", "Play");
			GAHelper.LogEvent ("Menu", "Play", "Level 2");
			GAHelper.LogEvent ("Score", 42);
			GAHelper.LogTiming ("Load", 1200, "Board", "Level 2");
		});
		// Missing action or label fields are sent as a single space, while the echo line lists
		// only the parts given; a timing hit has no echo line.
		Assert.Equal (new[] {
			"GA hit session control=\"start\"",
			"GA hit event category=\"Menu\" action=\" \"",
			"GA - Menu",
			"GA hit event category=\"Menu\" action=\"Play\"",
			"GA - Menu - Play",
			"GA hit event category=\"Menu\" action=\"Play\" label=\"Level 2\"",
			"GA - Menu - Play - Level 2",
			"GA hit event category=\"Score\" action=\" \" label=\" \" value=\"42\"",
			"GA - Score - 42",
			"GA hit timing category=\"Load\" time=\"1200\" name=\"Board\" label=\"Level 2\"",
		}, Lines (output));
	}

	[Fact]
	public void GameValuesAreStoredUnderTheirOwnKeys () {
		PlayerPrefs.DeleteAll ();
		// After clearing, RateUsCounter reads 1 while the other two read 0.
		Assert.Equal (new[] { 0, 0, 1 }, new[] { GameConstants.TotalGamePlayCount, GameConstants.GameRated, GameConstants.RateUsCounter });
		GameConstants.TotalGamePlayCount++;
		GameConstants.GameRated = 2;
		GameConstants.RateUsCounter = 3;
		Assert.Equal (new[] { 1, 2, 3 }, new[] { PlayerPrefs.GetInt ("TotalGamePlayCount"), PlayerPrefs.GetInt ("GameRated"), PlayerPrefs.GetInt ("RateUsCounter") });
	}

	[Fact]
	public void RateUsCounterCountsOnlyPastTheStoredDate () {
		PlayerPrefs.DeleteAll ();
		// With no date stored, the counter goes from 1 to 2.
		GameConstants.IncrementRateUsCounter ();
		Assert.Equal (2, GameConstants.RateUsCounter);

		DateTime today = DateTime.Now;
		GameConstants.YearRatePopupShown = today.Year;
		GameConstants.MonthRatePopupShown = today.Month;
		GameConstants.DateRatePopupShown = today.DayOfYear;
		// A stored date of today, a later month or a later year each leave the counter at 2.
		GameConstants.IncrementRateUsCounter ();
		GameConstants.DateRatePopupShown = 0;
		GameConstants.MonthRatePopupShown = today.Month + 1;
		GameConstants.IncrementRateUsCounter ();
		GameConstants.MonthRatePopupShown = today.Month;
		GameConstants.YearRatePopupShown = today.Year + 1;
		GameConstants.IncrementRateUsCounter ();
		Assert.Equal (2, GameConstants.RateUsCounter);

		GameConstants.YearRatePopupShown = today.Year;
		// The year and month are today's and the stored day is 0, which is before today's day of
		// year, so the counter goes to 3.
		GameConstants.IncrementRateUsCounter ();
		Assert.Equal (3, GameConstants.RateUsCounter);
	}

	[Fact]
	public void BluePiecesStoreTheBlocksTheyEnterAndPlayTheSafeHouseSound () {
		GameObject soundManager = new GameObject ("SoundManager");
		soundManager.AddComponent<SoundManagerScript> ();
		soundManager.AddComponent<AudioSource> ();
		// Start must run first so the static AudioSource the pieces play is set.
		soundManager.SendMessage ("Start");
		GameObject pieces = new GameObject ("Blue pieces");
		// All four scripts sit on one object, so each SendMessage reaches every script.
		pieces.AddComponent<BluePlayerI_Script> ();
		pieces.AddComponent<BluePlayerII_Script> ();
		pieces.AddComponent<BluePlayerIII_Script> ();
		pieces.AddComponent<BluePlayerIV_Script> ();
		pieces.SendMessage ("Start");
		Func<string[]> names = () => new[] { BluePlayerI_Script.bluePlayerI_ColName, BluePlayerII_Script.bluePlayerII_ColName,
			BluePlayerIII_Script.bluePlayerIII_ColName, BluePlayerIV_Script.bluePlayerIV_ColName };

		// An untagged Safe House is ignored: the names stay "none" and no sound plays.
		string output = Output (() => pieces.SendMessage ("OnTriggerEnter2D", new GameObject ("Safe House").AddComponent<Collider2D> ()));
		Assert.Equal (new[] { "none", "none", "none", "none" }, names ());
		output += Output (() => pieces.SendMessage ("OnTriggerEnter2D", new GameObject ("Block 12", "blocks").AddComponent<Collider2D> ()));
		Assert.Equal (new[] { "Block 12", "Block 12", "Block 12", "Block 12" }, names ());
		Assert.Equal ("", output);

		output = Output (() => pieces.SendMessage ("OnTriggerEnter2D", new GameObject ("Safe House", "blocks").AddComponent<Collider2D> ()));
		Assert.Equal (new[] { "Safe House", "Safe House", "Safe House", "Safe House" }, names ());
		// A Safe House tagged "blocks" is stored and plays the sound once per script, four times.
		Assert.Equal (4, Count (output, "Sound played on SoundManager"));
	}
}
