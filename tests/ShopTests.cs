/*
 * Drives the menu's shop through clicks and frames and checks prices, purchases, coin balances, ad
 * fallbacks, panel tabs and the click sound, reading results from PlayerPrefs, labels, object
 * visibility and the captured console. SceneTest gives each test a clean start by resetting the
 * static state the scripts and engine share, then building a new menu.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a freshly laid-out menu with PlayerPrefs cleared and its log captured.</summary>
public abstract class SceneTest {
	/// <summary>
	/// Debug.Log writes to the console, so redirecting it here lets tests count ad and analytics
	/// log lines.
	/// </summary>
	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest () {
		// PlayerPrefs and these static fields outlive LoadLevel and earlier tests, so each is
		// reset before the menu is built.
		PlayerPrefs.DeleteAll ();
		WeaponCaches.IsHealth = false;
		MainMenu_Script.AdsCounter = 0;
		Application.quitRequested = false;
		// Closes any StartApp ad an earlier test left shown; the result is not needed.
		StartApp.StartAppWrapper.onBackPressed ("");
		Console.SetOut (log);
		Scenes.Menu ();
	}

	protected static void Click (string button) => Host.Click (Scenes.Find (button));
	protected static GameObject Object (string name) => Host.Objects.First (o => o.name == name);
	protected static string Text (string name) => Object (name).GetComponent<Text> ().text;
	protected static bool Shown (string name) => Object (name).activeSelf;
	protected static int Pref (string key) => PlayerPrefs.GetInt (key);
	/// <summary>
	/// Counts lines that contain the text anywhere, so a prefix such as AdMob: interstitial matches
	/// whatever unit id follows.
	/// </summary>
	protected int Logged (string line) => log.ToString ().Split ('\n').Count (l => l.Contains (line));
}

public class ShopTests : SceneTest {

	[Fact]
	public void ShopShowsPricesAndOwnedItemsAndSendsTheProgressionEvent () {
		PlayerPrefs.SetInt ("isWeapon2Purchased", 1);
		PlayerPrefs.SetInt ("isHealth1Purchased", 1);
		Scenes.Menu ();
		Assert.Equal ("Free", Text ("WeaponPrice0"));
		Assert.Equal ("500", Text ("WeaponPrice1"));
		Assert.Equal ("Purchased", Text ("WeaponPrice2"));
		Assert.Equal ("300", Text ("HealthPrice0"));
		Assert.Equal ("Purchased", Text ("HealthPrice1"));
		// Two because both menus built in this test, the constructor's and the one above, logged
		// the event to the same writer.
		Assert.Equal (2, Logged ("GameAnalytics: progression Start Level:WeaponSelection"));
	}

	[Fact]
	public void BuyingAWeaponChargesItsPriceAndDisablesItsButton () {
		PlayerPrefs.SetInt ("TotalCoins", 1500);
		Click ("Weapon1");
		// 1500 less the 500 price of Weapon1 leaves 1000, which then buys Weapon2 exactly.
		Assert.Equal (1000, Pref ("TotalCoins"));
		Assert.Equal (1, Pref ("isWeapon1Purchased"));
		Assert.Equal (1, Pref ("Gun"));
		Assert.Equal ("Purchased", Text ("WeaponPrice1"));
		Assert.False (Object ("Weapon1").GetComponent<Button> ().enabled);
		Assert.Equal ("Buy Successfully!", Text ("BuyAlert"));

		Click ("Weapon2");
		Assert.Equal (0, Pref ("TotalCoins"));
		Assert.Equal (2, Pref ("Gun"));
		Host.Wait (1.1f);
		Assert.Equal ("", Text ("BuyAlert"));

		PlayerPrefs.SetInt ("TotalCoins", 5000);
		Scenes.Menu ();
		// Weapon1 was bought before the rebuild, so this click charges nothing and Gun stays 2.
		Click ("Weapon1");
		Assert.Equal (5000, Pref ("TotalCoins"));
		Assert.Equal (2, Pref ("Gun"));
	}

	[Fact]
	public void HealthTiersAddTheirBonusInAnyOrder () {
		PlayerPrefs.SetInt ("TotalCoins", 1800);
		Click ("Health1");
		// Tier 1 adds 30, tier 0 adds 10 and tier 2 adds 50, whatever the order; 300, 600 and 900
		// use up all 1800 coins.
		Assert.Equal (30, Pref ("Health"));
		Click ("Health0");
		Assert.Equal (40, Pref ("Health"));
		Click ("Health2");
		Assert.Equal (90, Pref ("Health"));
		Assert.Equal (0, Pref ("TotalCoins"));
		Assert.Equal ("Purchased", Text ("HealthPrice2"));
	}

	[Fact]
	public void TooFewCoinsAlertsUntilAnAdIsReadyThenTheAdGrantsTheItem () {
		Click ("Weapon3");
		Assert.Equal ("Not Enough Cash!", Text ("BuyAlert"));
		Assert.Equal (0, Pref ("isWeapon3Purchased"));

		// Five seconds let the Unity ad become ready; 100 coins still fall short of 1500, so the
		// ad plays and grants the gun free.
		Host.Wait (5);
		PlayerPrefs.SetInt ("TotalCoins", 100);
		Click ("Weapon3");
		Assert.Equal (1, Logged ("Unity Ads: rewardedVideo played"));
		Assert.Equal (1, Pref ("isWeapon3Purchased"));
		Assert.Equal (3, Pref ("Gun"));
		Assert.Equal (100, Pref ("TotalCoins"));
		Assert.Equal ("Purchased", Text ("WeaponPrice3"));

		// The ad for a health tier adds that tier's bonus to what was bought before.
		PlayerPrefs.SetInt ("TotalCoins", 600);
		Click ("Health1");
		// The wait readies another Unity ad, which adds tier 2's 50 to tier 1's 30.
		Host.Wait (5);
		Click ("Health2");
		Assert.Equal (80, Pref ("Health"));
		Assert.Equal (1, Pref ("isHealth2Purchased"));
	}

	[Fact]
	public void WatchVideoTriesUnityAdsThenAdMobElseSaysNoVideo () {
		// Before five seconds pass neither ad is ready, so the not-available panel opens.
		Click ("WatchVideo");
		Assert.True (Shown ("VideoNotAvailable"));
		Click ("VideoNotAvailableClose");
		Assert.False (Shown ("VideoNotAvailable"));

		// The Unity ad adds the button's coins.
		Host.Wait (5);
		Click ("WatchVideo");
		Assert.Equal (1, Logged ("Unity Ads: rewardedVideo played"));
		Assert.Equal (100, Pref ("TotalCoins"));

		// The Unity ad is not ready again yet, so the AdMob video shows and another is requested.
		Click ("Health2");
		Click ("WatchVideo");
		Assert.Equal (1, Logged ("AdMob: rewarded video shown"));
		Assert.Equal (0, Pref ("isHealth2Purchased"));

		// It adds coins, and not the item last tried.
		Host.Wait (5);
		Click ("WatchVideo");
		Assert.Equal (200, Pref ("TotalCoins"));
		Assert.Equal (0, Pref ("isHealth2Purchased"));
		Assert.True (GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded ());
	}

	[Fact]
	public void TabsFlipThePanelAndBackShowsTheMenu () {
		Click ("Health");
		Assert.True (Shown ("HealthSystem"));
		Assert.False (Shown ("WeaponSystem"));
		Click ("Weapon");
		Assert.False (Shown ("HealthSystem"));
		Assert.True (Shown ("WeaponSystem"));

		Click ("Back");
		Assert.Equal (1, Logged ("AdMob: interstitial"));
		Assert.True (Shown ("Menu"));
		Assert.False (Shown ("WeaponSelection"));
		Assert.False (Shown ("SceneSelection"));
	}

	[Fact]
	public void NextLoadsSceneSelectionWithAStartAppAdEveryOtherPress () {
		Click ("Next");
		Assert.True (Shown ("Loading"));
		Assert.False (Shown ("WeaponSelection"));
		Host.Wait (1);
		Assert.False (Shown ("Loading"));
		Assert.True (Shown ("SceneSelection"));
		Assert.Equal (1, Logged ("StartApp: ad shown"));

		Click ("Next");
		Host.Wait (1);
		Click ("Next");
		Host.Wait (1);
		Assert.Equal (2, Logged ("StartApp: ad shown"));
		// Each Next press counts, three in all, while ads showed on the first and third.
		Assert.Equal (3, MainMenu_Script.AdsCounter);
	}

	[Fact]
	public void DialogsOpenAndCloseAndClicksSoundOnlyWithSoundOn () {
		AudioSource click = Object ("ClickSound").GetComponent<AudioSource> ();
		Click ("Congratulations");
		Assert.True (Shown ("Congratulations"));
		Click ("CloseDialogue");
		Assert.False (Shown ("Congratulations"));
		Assert.True (click.isPlaying);

		// Stopped so a new Play would show; with sound off, closing the dialog plays nothing.
		click.Stop ();
		Host.Click (Object ("Sound"));
		Assert.Equal (0, Pref ("sound"));
		Click ("CloseDialogue");
		Assert.False (click.isPlaying);
	}
}
