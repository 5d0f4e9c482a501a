using UnityEngine;

public class WeaponBehavior : MonoBehaviour {

	// Set by SelectGun for each gun the player owns.
	public bool haveWeapon;
}
