/*
 * Checks behaviour that spans the menu and game scenes: sound choices kept through PlayerPrefs
 * into a rebuilt menu, shop purchases arming guns in the game scene, and the back key closing an
 * ad before it quits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest {

	[Fact]
	public void FirstRunPlaysMusicAndTheMusicChoiceIsKept () {
		Assert.Equal (1, Pref ("music"));
		Assert.Equal (1, Pref ("sound"));
		Assert.True (Object ("MusicSource").GetComponent<AudioSource> ().isPlaying);

		Host.Click (Object ("Music"));
		Assert.Equal (0, Pref ("music"));
		Assert.False (Object ("MusicSource").GetComponent<AudioSource> ().isPlaying);

		Scenes.Menu ();
		Assert.False (Object ("Music").GetComponent<Toggle> ().isOn);
		Assert.True (Object ("Sound").GetComponent<Toggle> ().isOn);
		Assert.False (Object ("MusicSource").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void SelectGunGivesBoughtGunsAndSwapsOutTheDefaultAK47 () {
		PlayerPrefs.SetInt ("TotalCoins", 2000);
		Click ("Weapon1");
		Click ("Weapon3");
		Scenes.Game ();
		Assert.False (Owned ("AK47Default"));
		Assert.True (Owned ("AK47"));
		Assert.True (Owned ("M4"));
		Assert.False (Owned ("MP5"));

		PlayerPrefs.SetInt ("isWeapon2Purchased", 1);
		// The frame shows that SelectGun picks up a purchase made after the scene loaded.
		Host.Frame ();
		Assert.True (Owned ("MP5"));
	}

	[Fact]
	public void EscapeClosesAShownStartAppAdElseQuits () {
		Click ("Next");
		// After a second the Next press's loading has finished and shown a StartApp ad, so the
		// first Escape only closes it.
		Host.Wait (1);
		Host.ReleaseKey (KeyCode.Escape);
		Assert.False (Application.quitRequested);
		Host.ReleaseKey (KeyCode.Escape);
		Assert.True (Application.quitRequested);
	}

	static bool Owned (string gun) => Object (gun).GetComponent<WeaponBehavior> ().haveWeapon;
}
