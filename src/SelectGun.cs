/*
 * Unlocks weapons from saved purchase flags: a value of 1 under "isWeapon1Purchased" through
 * "isWeapon5Purchased" sets haveWeapon on the matching WeaponBehavior. Start checks once at load,
 * and Update repeats the check every frame so that a purchase saved during the scene takes effect.
 */
using UnityEngine;

public class SelectGun : MonoBehaviour 
{
	public WeaponBehavior mp5behavious,m4behavious, ak47behavious,  ak47defaultbehavious, shotgunbehavious, sniperbehavious;


	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.GetInt ("isWeapon" + 1 + "Purchased") == 1) {
			// Buying weapon 1 swaps the default AK-47 for the purchased one. Update does not
			// repeat this step, so the default is only removed at Start.
			ak47defaultbehavious.haveWeapon = false;
			ak47behavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 2 + "Purchased") == 1) {
			mp5behavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 3 + "Purchased") == 1) {
			m4behavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 4 + "Purchased") == 1) {
			shotgunbehavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 5 + "Purchased") == 1) {
			sniperbehavious.haveWeapon = true;
		}
	}
	void Update() 
	{
		// Update only ever sets flags to true, so any flag cleared elsewhere is turned back on the
		// next frame while its key is still 1.
		if (PlayerPrefs.GetInt ("isWeapon" + 1 + "Purchased") == 1) {
			ak47behavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 2 + "Purchased") == 1) {
			mp5behavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 3 + "Purchased") == 1) {
			m4behavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 4 + "Purchased") == 1) {
			shotgunbehavious.haveWeapon = true;
		}
		if (PlayerPrefs.GetInt ("isWeapon" + 5 + "Purchased") == 1) {
			sniperbehavious.haveWeapon = true;
		}
	}



}
