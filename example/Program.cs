// The start: plays the Unity engine's part for one short session of the game's scripts. It only
// creates the scene's objects, calls the scripts and prints; the scripts do the work.
using System;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;

Console.WriteLine ("== The scene is loaded");
// AddComponent runs Awake at once, and Awake sets GoogleAnalyticsV4.instance, so the analytics
// calls below have a tracker before any Start is sent.
GameObject tracker = new GameObject ("GAv4");
tracker.AddComponent<GoogleAnalyticsV4> ();
GameObject soundManager = new GameObject ("SoundManager");
soundManager.AddComponent<SoundManagerScript> ();
// SoundManagerScript's Start looks up this AudioSource, so it must be added before Start is sent
// below, or the static safe-house source stays null.
soundManager.AddComponent<AudioSource> ();
GameObject adManagerObject = new GameObject ("AdManager");
AdmobAdManager adManager = adManagerObject.AddComponent<AdmobAdManager> ();
// A second manager is created after the first; the line printed after Start shows whether the
// static instance still holds the first one.
new GameObject ("AdManager (second copy)").AddComponent<AdmobAdManager> ();
GameObject[] pieces = { new GameObject ("Blue I"), new GameObject ("Blue II"), new GameObject ("Blue III"), new GameObject ("Blue IV") };
pieces[0].AddComponent<BluePlayerI_Script> ();
pieces[1].AddComponent<BluePlayerII_Script> ();
pieces[2].AddComponent<BluePlayerIII_Script> ();
pieces[3].AddComponent<BluePlayerIV_Script> ();
// The second argument is the tag: both tiles carry "blocks", and the board edge keeps the default
// "Untagged".
GameObject safeHouse = new GameObject ("Safe House", "blocks");
GameObject block = new GameObject ("Block 12", "blocks");
GameObject untagged = new GameObject ("Board edge");
// Each tile needs a Collider2D, because the trigger messages below pass the tile's collider, found
// by GetComponent.
foreach (GameObject tile in new[] { safeHouse, block, untagged }) {
	tile.AddComponent<Collider2D> ();
}
// SendMessage calls Start, private or public, on each component that has one; components without
// it, such as AudioSource, are skipped.
foreach (GameObject gameObject in new[] { tracker, soundManager, adManagerObject, pieces[0], pieces[1], pieces[2], pieces[3] }) {
	gameObject.SendMessage ("Start");
}
Console.WriteLine ("Ad manager kept: " + (AdmobAdManager.instance == adManager));

Console.WriteLine ("== Analytics");
GAHelper.StartSession ();
GAHelper.LogEvent ("Game", "Started");

Console.WriteLine ("== The blue pieces move");
// The collider is passed as the single argument of each script's OnTriggerEnter2D.
pieces[0].SendMessage ("OnTriggerEnter2D", block.GetComponent<Collider2D> ());
pieces[1].SendMessage ("OnTriggerEnter2D", safeHouse.GetComponent<Collider2D> ());
pieces[2].SendMessage ("OnTriggerEnter2D", untagged.GetComponent<Collider2D> ());
pieces[3].SendMessage ("OnTriggerEnter2D", block.GetComponent<Collider2D> ());
// Blue IV enters two tagged tiles, so the name printed for it is the later one, Safe House.
pieces[3].SendMessage ("OnTriggerEnter2D", safeHouse.GetComponent<Collider2D> ());
Console.WriteLine ("Blue I: " + BluePlayerI_Script.bluePlayerI_ColName + ", Blue II: " + BluePlayerII_Script.bluePlayerII_ColName
	+ ", Blue III: " + BluePlayerIII_Script.bluePlayerIII_ColName + ", Blue IV: " + BluePlayerIV_Script.bluePlayerIV_ColName);

Console.WriteLine ("== The game is counted");
GameConstants.TotalGamePlayCount++;
GameConstants.IncrementRateUsCounter ();
Console.WriteLine ("TotalGamePlayCount: " + GameConstants.TotalGamePlayCount + ", RateUsCounter: " + GameConstants.RateUsCounter);

Console.WriteLine ("== Banner");
adManager.RequestBanner ();
// Fires OnAdLoaded for every pending load; until this call no ad counts as loaded.
Ad.AnswerLoads (true);
adManager.ToggleBanner (true);
adManager.ToggleBanner (false);

Console.WriteLine ("== Interstitial in the first minute");
adManager.RequestInterstitial ();
Ad.AnswerLoads (true);
// This is still within a minute of start, so the gap named in the heading applies to this call.
adManager.ShowInterstitial ();

Console.WriteLine ("== Rewarded video");
adManager.RequestRewardedVideo ();
Ad.AnswerLoads (true);
// Closing with a reward raises OnAdRewarded before OnAdClosed on whichever ad was last put on
// screen.
Ad.CloseShown (true);
Console.WriteLine ("Coins: " + PlayerPrefs.GetInt ("Coins"));

Console.WriteLine ("== Interstitial after the 60-second gap (waiting 61 s)");
// Blocks for 61 seconds so the next show falls past the 60-second gap.
Thread.Sleep (61000);
adManager.ShowInterstitial ();
Ad.CloseShown (false);

Console.WriteLine ("== The ad manager is destroyed");
// OnDestroy is sent directly rather than through Object.Destroy, so no "Destroy" line is printed
// first.
adManagerObject.SendMessage ("OnDestroy");
