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
	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest () {
		PlayerPrefs.DeleteAll ();
		WeaponCaches.IsHealth = false;
		MainMenu_Script.AdsCounter = 0;
		Application.quitRequested = false;
		StartApp.StartAppWrapper.onBackPressed ("");
		Console.SetOut (log);
		Scenes.Menu ();
	}

	protected static void Click (string button) => Host.Click (Scenes.Find (button));
	protected static GameObject Object (string name) => Host.Objects.First (o => o.name == name);
	protected static string Text (string name) => Object (name).GetComponent<Text> ().text;
	protected static bool Shown (string name) => Object (name).activeSelf;
	protected static int Pref (string key) => PlayerPrefs.GetInt (key);
}

public class ShopTests : SceneTest {

	[Fact]
	public void BuyingAWeaponChargesItsPriceAndDisablesItsButton () {
		PlayerPrefs.SetInt ("TotalCoins", 1500);
		Click ("Weapon1");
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
		Click ("Weapon1");
		Assert.Equal (5000, Pref ("TotalCoins"));
		Assert.Equal (2, Pref ("Gun"));
	}
}
