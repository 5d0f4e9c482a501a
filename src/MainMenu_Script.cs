using UnityEngine;

public class MainMenu_Script : MonoBehaviour {

	// Counts the presses that may show an ad; shared by the main menu and WeaponCaches.
	public static int AdsCounter;
}
