// The start: does the host's part that Unity's scenes and input do. It lays out in code what the menu
// and game scenes hold, wires their buttons as a scene's OnClick would, runs frames, and reads a
// user's clicks and keys, one command a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Each new GameObject adds itself to Host's list, so objects are framed and shown in the order
	/// made here; an inactive one gets no Awake, Start or Update until shown.
	/// </summary>
	static GameObject Add (string name, bool active = true) {
		GameObject go = new GameObject (name);
		go.SetActive (active);
		return go;
	}

	static Text Label (string name) => Add (name).AddComponent<Text> ();

	static void Button (string name, Action onClick) => Add (name).AddComponent<Button> ().onClick.AddListener (onClick);

	static WeaponBehavior Gun (string name) => Add (name).AddComponent<WeaponBehavior> ();

	/// <summary>Level 0: the main menu with its sound settings and the gun shop; then its first frame.</summary>
	public static void Menu () {
		// LoadLevel drops every object, pending Invoke and coroutine, so each call builds the
		// scene anew, while PlayerPrefs keep purchases and sound choices.
		Application.LoadLevel (0);
		Add ("GoogleMobileAds").AddComponent<GoogleMobileAdsDemoScript> ();
		Add ("StartAppBack").AddComponent<StartAppBackPlugin> ();
		SoundController sound = Add ("SoundController").AddComponent<SoundController> ();
		sound.music = Add ("Music").AddComponent<Toggle> ();
		sound.sound = Add ("Sound").AddComponent<Toggle> ();
		sound.Musix = Add ("MusicSource").AddComponent<AudioSource> ();
		// Toggle fires onValueChanged only when isOn actually changes, so setting a toggle to the
		// value it already has calls neither method.
		sound.music.onValueChanged.AddListener (on => sound.ToggleMusic ());
		sound.sound.onValueChanged.AddListener (on => sound.ToggleSound ());

		WeaponCaches shop = Add ("WeaponCaches").AddComponent<WeaponCaches> ();
		// Only WeaponSystem and WeaponSelection start shown; the shop's buttons show and hide the
		// rest.
		shop.gos_Menu = Add ("Menu", false);
		shop.gos_WeaponSystem = Add ("WeaponSystem");
		shop.gos_HealthSystem = Add ("HealthSystem", false);
		shop.SceneSelection = Add ("SceneSelection", false);
		shop.WeapoSelection = Add ("WeaponSelection");
		shop.Loading = Add ("Loading", false);
		shop.gos_Cong = Add ("Congratulations", false);
		shop.gos_VideoNotAvaiable = Add ("VideoNotAvailable", false);
		shop.buyAlert = Label ("BuyAlert");
		shop.TotalCoins = Label ("TotalCoins");
		shop.WeaponText = Enumerable.Range (0, 7).Select (i => Label ("WeaponPrice" + i)).ToArray ();
		shop.HealthText = Enumerable.Range (0, 3).Select (i => Label ("HealthPrice" + i)).ToArray ();
		shop.WeaponPrice = new[] { 0, 500, 1000, 1500, 2000, 2500, 3000 };
		shop.HealthPrice = new[] { 300, 600, 900 };
		shop.btnSound = Add ("ClickSound").AddComponent<AudioSource> ();
		for (int i = 0; i < shop.WeaponText.Length; i++) {
			// A copy made inside the loop gives each lambda its own index; capturing i itself
			// would hand every button the value i has after the loop, 7.
			string index = i.ToString ();
			Button ("Weapon" + index, () => shop.PurchaseWeapons (index));
			// HealthText has three labels, so this makes Health0 to Health2 beside Weapon0 to
			// Weapon6.
			if (i < shop.HealthText.Length)
				Button ("Health" + index, () => shop.PurchaseHealths (index));
		}
		foreach (string tab in new[] { "Health", "Weapon", "Back" })
			Button (tab, () => shop.Btn_Controller (tab));
		Button ("Next", shop.BtnNext);
		// 100 is the coin reward; the tests see TotalCoins rise by it after a finished ad.
		Button ("WatchVideo", () => shop.WatchVideo (100));
		Button ("VideoNotAvailableClose", shop.VideoNotShowClose);
		Button ("Congratulations", shop.Congratulaion);
		Button ("CloseDialogue", shop.CloseDialogue);
		// The first frame is where the new scene's scripts get Awake, OnEnable, Start and Update,
		// in that order across all active objects.
		Host.Frame ();
	}

	/// <summary>Level 1: play, with the guns owned and the default AK47; then its first frame.</summary>
	public static void Game () {
		Application.LoadLevel (1);
		Add ("SoundController").AddComponent<SoundController> ().Musix = Add ("MusicSource").AddComponent<AudioSource> ();
		SelectGun guns = Add ("SelectGun").AddComponent<SelectGun> ();
		guns.ak47defaultbehavious = Gun ("AK47Default");
		guns.ak47defaultbehavious.haveWeapon = true;
		guns.ak47behavious = Gun ("AK47");
		guns.mp5behavious = Gun ("MP5");
		guns.m4behavious = Gun ("M4");
		guns.shotgunbehavious = Gun ("Shotgun");
		guns.sniperbehavious = Gun ("Sniper");
		Add ("StartAppBack").AddComponent<StartAppBackPlugin> ();
		Add ("StartAppBanner").AddComponent<StartAppBannerPlugin> ();
		Host.Frame ();
	}

	/// <summary>The button of that name; a panel may share its name.</summary>
	public static GameObject Find (string name) => Host.Objects.First (o => o.name == name && o.GetComponent<Button> () != null);
}

public static class Program {

	public static void Main () {
		Scenes.Menu ();
		// Input ends the loop at end of file, or once a command's frames have called
		// Application.Quit.
		for (string line; !Application.quitRequested && (line = Console.ReadLine ()) != null;) {
			Console.WriteLine ("> " + line);
			// The extra empty word keeps words[1] in range: a blank line reaches default, and wait
			// alone fails to parse and is reported.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).Append ("").ToArray ();
			// As Unity's player does, an error in a command or a script is logged and the game goes on.
			try {
				switch (words[0]) {
				case "click": Host.Click (Scenes.Find (words[1])); break;
				// GameObject.Find returns only active objects and gives null otherwise, as in the
				// game scene, where Host.Click then throws on the null target.
				case "toggle": Host.Click (GameObject.Find (words[1] == "music" ? "Music" : "Sound")); break;
				case "key": Host.ReleaseKey (Enum.Parse<KeyCode> (words[1])); break;
				// Wait runs 0.1-second frames until the time has passed, so wait 1 runs about ten
				// frames.
				case "wait": Host.Wait (float.Parse (words[1], CultureInfo.InvariantCulture)); break;
				case "coins": PlayerPrefs.SetInt ("TotalCoins", int.Parse (words[1])); break;
				case "menu": Scenes.Menu (); break;
				case "game": Scenes.Game (); break;
				case "show": Show (); break;
				default: Console.WriteLine ("commands: click NAME, toggle music|sound, key Escape, wait SECONDS, coins N, menu, game, show"); break;
				}
			} catch (Exception e) {
				// MonoBehaviour.Call invokes scripts by reflection, which wraps their exceptions,
				// so the inner one carries the script's own message.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
		if (Application.quitRequested)
			Console.WriteLine ("The game quit.");
	}

	static void Show () {
		Console.WriteLine (string.Join (", ", new[] { "TotalCoins", "Gun", "Health", "music", "sound" }.Select (key => key + " " + PlayerPrefs.GetInt (key))));
		foreach (GameObject o in Host.Objects) {
			string line = "  " + o.name + ": " + (o.activeSelf ? "shown" : "hidden");
			if (o.GetComponent<Text> () is Text text)
				line += " \"" + text.text + "\"";
			if (o.GetComponent<Toggle> () is Toggle toggle)
				line += toggle.isOn ? " on" : " off";
			if (o.GetComponent<Button> () is Button button)
				line += button.enabled ? " enabled" : " disabled";
			if (o.GetComponent<AudioSource> () is AudioSource source)
				line += source.isPlaying ? " playing" : " stopped";
			if (o.GetComponent<WeaponBehavior> () is WeaponBehavior gun)
				line += gun.haveWeapon ? " owned" : " locked";
			Console.WriteLine (line);
		}
	}
}
