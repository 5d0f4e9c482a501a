/*
 * Runs a shop panel where the player buys weapons and health upgrades with coins kept in
 * PlayerPrefs, or earns items and coins by watching rewarded videos. Start writes each label from
 * stored purchase flags, Update picks the weapon or health list from the static IsHealth, and the
 * purchase methods charge coins or, when the player is short, fall back to a Unity Ads video.
 * WeaponIndex, HealthIndex, cashAdded and the two click flags record the last request, so that
 * HandleShowResult and adReward know what to grant once a video finishes. BtnNext shows a loading
 * panel, on even AdsCounter values a StartApp ad on Android, then scene selection.
 */
using UnityEngine;
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class WeaponCaches : MonoBehaviour {

	public GameObject gos_Menu,gos_WeaponSystem,gos_HealthSystem,AttachmentSystem,SceneSelection,WeapoSelection,Loading,gos_Cong,gos_VideoNotAvaiable;
	public Text buyAlert;

	/// <summary>
	/// Static, so every instance shares it and it survives scene loads while the app runs; Update
	/// reads it each frame.
	/// </summary>
	public static bool IsHealth;
	/// <summary>
	/// Set by PurchaseWeapons from the button's argument and read later by adReward, so it must not
	/// change between a purchase attempt and its video result.
	/// </summary>
	public int WeaponIndex;
	public int HealthIndex;
	/// <summary>
	/// Start indexes each price array with every index of its text array, so each price array needs
	/// at least as many entries.
	/// </summary>
	public Text[] HealthText,WeaponText;
	public Text TotalCoins;
	public int[] WeaponPrice,HealthPrice;
	public AudioSource btnSound;
	/// <summary>
	/// Coins to grant when a WatchVideo video finishes; kept in a field because the result arrives
	/// later in a callback.
	/// </summary>
	int cashAdded;
	/// <summary>
	/// Say which purchase a rewarded video pays for: weapon, health, or neither for a plain coin
	/// video. Each purchase method and WatchVideo sets both flags.
	/// </summary>
	bool healthclick=false,weaponclick=false;

	private RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// Unity Ads placement used for every video shown from this panel.
	/// </summary>
	private string zoneId = "rewardedVideo";

	void Start () 
	{

		healthclick = false;
		weaponclick = false;

		// Cached for WatchVideo, which uses it when Unity Ads has no video ready.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo ();

		for (int i = 0; i < WeaponText.Length; i++) 
		{
			// Weapon 0 is always labelled Free without checking a flag; PurchaseWeapons does
			// nothing for index 0.
			if(i==0)
			WeaponText [i].text = "Free";
			else
			{
				// PlayerPrefs.GetInt returns 0 for a missing key, so a weapon never bought shows
				// its price.
				if (PlayerPrefs.GetInt ("isWeapon" + i + "Purchased") == 1) 
				{
					WeaponText [i].text = "Purchased";
				}
				else
				{
					WeaponText [i].text = WeaponPrice [i].ToString ();
				}
			}
		}

		// Health tiers have no free entry; tier 0 is bought and labelled like the others.
		for (int i = 0; i < HealthText.Length; i++) {
			if (PlayerPrefs.GetInt ("isHealth" + i + "Purchased") == 1) 
			{
				HealthText [i].text = "Purchased";
			}
			else
			{
				HealthText[i].text = HealthPrice[i].ToString();
			}
		}
	}

	void OnEnable()
	{
		// Fires on every enable of this component, not only the first, so returning to the panel
		// reports another start.
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"Level","WeaponSelection");
	}
	void Update () {

		// Panel visibility is applied again every frame, so a toggle by Btn_Controller shows on
		// the next frame.
		if (IsHealth) {
			gos_WeaponSystem.SetActive (false);
			gos_HealthSystem.SetActive (true);
		} else {
			gos_WeaponSystem.SetActive (true);
			gos_HealthSystem.SetActive (false);		
		}

	
	}

	public void BtnNext(){
		ButtonClick ();
		// Run as a coroutine so its waits don't stall the frame.
		StartCoroutine(showAds ());
	}

	IEnumerator showAds()
	{



		WeapoSelection.SetActive (false);
		Loading.SetActive (true);


		// The counter is shared and read before it is raised, so with AdsCounter at 0 an ad shows,
		// at 1 none, at 2 again.
		if(MainMenu_Script.AdsCounter%2==0)
		{

			yield return new WaitForSeconds (0.5f);

			// Outside Android this branch only waits and logs.
			if (Application.platform == RuntimePlatform.Android) {
				StartApp.StartAppWrapper.showAd ();
				StartApp.StartAppWrapper.loadAd ();
			}

			Debug.Log("AdsCounter weapon Startapp:"+MainMenu_Script.AdsCounter);
		}

		// Raised on every pass, whether or not an ad was shown.
		MainMenu_Script.AdsCounter = MainMenu_Script.AdsCounter+1;



		// Keeps the loading panel up briefly; on odd counts this is the only wait, about half a
		// second instead of one.
		yield return new WaitForSeconds (0.5f);

		Loading.SetActive (false);
		SceneSelection.SetActive (true);
	}

	public void Btn_Controller(string btnName)
	{

		// Health and Weapon both flip IsHealth rather than set it, so pressing the same button
		// twice goes back to the first list.
		if (btnName == "Health") {
			ButtonClick ();
			IsHealth = !IsHealth;
		}

		if (btnName == "Weapon") {
			ButtonClick ();
			IsHealth = !IsHealth;
		}

		// Back hides both shop panels and shows the menu after asking the shared ad script for an
		// interstitial. Any other name does nothing.
		if (btnName == "Back") {
			ButtonClick ();
			GoogleMobileAdsDemoScript.instance.RequestInterstitial ();
			SceneSelection.SetActive (false);
			WeapoSelection.SetActive (false);
			gos_Menu.gameObject.SetActive (true);
		}

	}

	public void PurchaseWeapons(string btnWeaponIndex)
	{
		// Taken first: the UI object that raised this call, which FindButtonClickedName disables
		// after a paid purchase.
		GameObject go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
		// Marks a weapon attempt so a video shown below grants the weapon through adReward.
		healthclick = false;
		weaponclick = true;
		// int.Parse throws on text that is not a whole number, so each button must pass a plain
		// index.
		WeaponIndex = int.Parse(btnWeaponIndex);
		Debug.Log("Weapon Index:"+WeaponIndex);
		// Cases 1 to 6 repeat the same steps in slightly different order; index 0 and any other
		// value do nothing, though WeaponIndex and the flags stay set.
		switch (WeaponIndex) 
		{
		case 0:

			break;

		case 1:

			// A weapon already bought is skipped without any message.
			if (PlayerPrefs.GetInt ("isWeapon" + WeaponIndex + "Purchased") == 0)
			{
				// Example: 500 coins with a price of 300 leaves 200; with 250 coins the else
				// branch runs instead.
				if (PlayerPrefs.GetInt ("TotalCoins") >= WeaponPrice [WeaponIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - WeaponPrice [WeaponIndex]);
					buyAlert.text = "Buy Successfully!";
					PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
					// Gun is overwritten with the index of each weapon bought, including by
					// adReward.
					PlayerPrefs.SetInt ("Gun", WeaponIndex);
					WeaponText [WeaponIndex].text = "Purchased";
					// Invoke by name calls HideAlert after one second to clear the message.
					Invoke ("HideAlert", 1f);
					FindButtonClickedName (go);
				} 
				else 
				{
					// Short of coins: a ready Unity Ads video is offered, and finishing it grants
					// this weapon free through HandleShowResult.
					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						// With no video ready the player only sees the message; no coins change.
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);
					}
				}
			}
			break;

		case 2:

			if (PlayerPrefs.GetInt ("isWeapon" + WeaponIndex + "Purchased") == 0)
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= WeaponPrice [WeaponIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - WeaponPrice [WeaponIndex]);
					buyAlert.text = "Buy Successfully!";
					PlayerPrefs.SetInt ("Gun", WeaponIndex);
					PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
					WeaponText [WeaponIndex].text = "Purchased";
					Invoke ("HideAlert", 1f);
					FindButtonClickedName (go);

				} 
				else 
				{
					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{

						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);
					}
				}
			}
			break;

		case 3:

			if (PlayerPrefs.GetInt ("isWeapon" + WeaponIndex + "Purchased") == 0)
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= WeaponPrice [WeaponIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - WeaponPrice [WeaponIndex]);
					buyAlert.text = "Buy Successfully!";

					PlayerPrefs.SetInt ("Gun", WeaponIndex);
					PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
					WeaponText [WeaponIndex].text = "Purchased";
					FindButtonClickedName (go);
					Invoke ("HideAlert", 1f);
				} 
				else 
				{
					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;

		case 4:

			if (PlayerPrefs.GetInt ("isWeapon" + WeaponIndex + "Purchased") == 0) 
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= WeaponPrice [WeaponIndex])
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - WeaponPrice [WeaponIndex]);
					buyAlert.text = "Buy Successfully!";

					PlayerPrefs.SetInt ("Gun", WeaponIndex);
					PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
					WeaponText [WeaponIndex].text = "Purchased";
					FindButtonClickedName (go);
					Invoke ("HideAlert", 1f);
				} 
				else 
				{
					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;

		case 5:

			if (PlayerPrefs.GetInt ("isWeapon" + WeaponIndex + "Purchased") == 0) 
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= WeaponPrice [WeaponIndex])
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - WeaponPrice [WeaponIndex]);
					buyAlert.text = "Buy Successfully!";
					PlayerPrefs.SetInt ("Gun", WeaponIndex);
					PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
					WeaponText [WeaponIndex].text = "Purchased";
					FindButtonClickedName (go);
					Invoke ("HideAlert", 1f);
				} 
				else 
				{

					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;

		case 6:

			if (PlayerPrefs.GetInt ("isWeapon" + WeaponIndex + "Purchased") == 0) 
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= WeaponPrice [WeaponIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - WeaponPrice [WeaponIndex]);
					buyAlert.text = "Buy Successfully!";
					PlayerPrefs.SetInt ("Gun", WeaponIndex);
					PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
					WeaponText [WeaponIndex].text = "Purchased";
					FindButtonClickedName (go);
					Invoke ("HideAlert", 1f);
				} 
				else {

					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;
		}
	}

	public void PurchaseHealths(string btnHealthIndex)
	{
		// The UI object that raised the call, disabled after a paid purchase.
		GameObject go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
		HealthIndex = int.Parse (btnHealthIndex);
		Debug.Log ("Health Index:" + HealthIndex);
		// Marks a health attempt so a finished video grants this tier through adReward.
		healthclick = true;
		weaponclick = false;

		// Cases 0 to 2 match the three tiers; any other index does nothing.
		switch (HealthIndex) 
		{
		case 0:

			// Each tier can be bought once; Start labels it Purchased from then on.
			if (PlayerPrefs.GetInt ("isHealth" + HealthIndex + "Purchased") == 0)
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= HealthPrice [HealthIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - HealthPrice [HealthIndex]);
					buyAlert.text = "Buy Successfully!";

					PlayerPrefs.SetInt ("isHealth" + HealthIndex + "Purchased", 1);
					// Tiers 0, 1 and 2 add 10, 30 and 50, so buying all three in any order gives 90.
					PlayerPrefs.SetInt ("Health", PlayerPrefs.GetInt ("Health") + 10);
					HealthText [HealthIndex].text = "Purchased";
					Invoke ("HideAlert", 1f);
					FindButtonClickedName (go);
				} 
				else 
				{
					// Same video fallback as weapons, granting the tier and its Health bonus when
					// the video finishes.
					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;

		case 1:

			if (PlayerPrefs.GetInt ("isHealth" + HealthIndex + "Purchased") == 0)
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= HealthPrice [HealthIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - HealthPrice [HealthIndex]);
					buyAlert.text = "Buy Successfully!";

					PlayerPrefs.SetInt ("isHealth" + HealthIndex + "Purchased", 1);
					PlayerPrefs.SetInt ("Health", PlayerPrefs.GetInt ("Health") + 30);
					HealthText [HealthIndex].text = "Purchased";
					Invoke ("HideAlert", 1f);
					FindButtonClickedName (go);
				} 
				else 
				{
					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;

		case 2:

			if (PlayerPrefs.GetInt ("isHealth" + HealthIndex + "Purchased") == 0)
			{
				if (PlayerPrefs.GetInt ("TotalCoins") >= HealthPrice [HealthIndex]) 
				{
					PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - HealthPrice [HealthIndex]);
					buyAlert.text = "Buy Successfully!";

					// Here Health is raised before the flag is set; both writes finish before the
					// label changes.
					PlayerPrefs.SetInt ("Health", PlayerPrefs.GetInt ("Health") + 50);
					PlayerPrefs.SetInt ("isHealth" + HealthIndex + "Purchased", 1);
					HealthText [HealthIndex].text = "Purchased";
					Invoke ("HideAlert", 1f);
					FindButtonClickedName (go);
				} 
				else 
				{

					if(Advertisement.IsReady(zoneId))
					{
						Advertisement.Show(zoneId, new ShowOptions {
							resultCallback = HandleShowResult
						});
					}
					else
					{
						buyAlert.text = "Not Enough Cash!";
						Invoke ("HideAlert", 1f);

					}
				}
			}
			break;
		}
	}

	void HideAlert()
	{
		// Clears whatever message is showing when it runs, so a later message can be cut short by
		// an earlier pending call.
		buyAlert.text = string.Empty;
	}

	void FindButtonClickedName(GameObject go)
	{
		// currentSelectedGameObject can be null; then only a log is written and the button stays
		// enabled.
		if (go != null)
		{
			// GameObject.Find returns the first active object with that name, so button names
			// should be unique; disabling the Button component stops further clicks.
			GameObject.Find (go.name).GetComponent<Button>().enabled = false;
			Debug.Log ("Clicked on : " + go.name);
		}
		else
		{
			Debug.Log ("currentSelectedGameObject is null");
		}
	}

	/// <summary>
	/// Unity Ads is tried first, then the AdMob rewarded video, else the "video not available"
	/// panel. Only the Unity path reports to HandleShowResult, which then adds cashAdd coins.
	/// </summary>
	public void WatchVideo(int cashAdd)
	{
		ButtonClick ();
		// Kept for adReward, which runs only after the video result comes back.
		cashAdded=cashAdd;
		// Clearing both flags sends adReward to its coin branch.
		healthclick = false;
		weaponclick = false;

		if (Advertisement.IsReady (zoneId))
		{
			Advertisement.Show (zoneId, new ShowOptions {
				resultCallback = HandleShowResult
			});
		} 
		else if(rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show ();
			// Asks for the next rewarded video right after showing this one.
			GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo ();
		}
		else
		{
			// Neither network had a video, so the "video not available" panel opens.
			VideoNotShow ();
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		// Only Finished grants anything; Skipped and Failed leave coins, flags and prefs as they
		// were.
		switch (result) {
		case ShowResult.Finished:
			adReward();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}

	/// <summary>
	/// Grants the last attempted item without charging coins, with the health tier's bonus as a
	/// purchase gives it. When neither flag is set, the video came from WatchVideo and adds its coins.
	/// </summary>
	public void adReward(){

		// The purchase methods set one flag and clear the other, so at most one branch applies;
		// weapon is checked first.
		if (weaponclick) 
		{
			buyAlert.text = "Buy Successfully!";
			PlayerPrefs.SetInt ("isWeapon" + WeaponIndex + "Purchased", 1);
			PlayerPrefs.SetInt ("Gun", WeaponIndex);
			// Unlike a paid purchase, the clicked button is not disabled here.
			WeaponText [WeaponIndex].text = "Purchased";
			Invoke ("HideAlert", 1f);
		} 
		else if (healthclick) 
		{
			buyAlert.text = "Buy Successfully!";
			PlayerPrefs.SetInt ("isHealth" + HealthIndex + "Purchased", 1);
			// The array maps tiers 0, 1 and 2 to the same amounts the purchase cases add; with
			// HealthIndex 1 it adds 30.
			PlayerPrefs.SetInt ("Health", PlayerPrefs.GetInt ("Health") + new int[] { 10, 30, 50 } [HealthIndex]);
			HealthText [HealthIndex].text = "Purchased";
			Invoke ("HideAlert", 1f);
		}
		else
		{
			// Example: cashAdded 100 with 250 coins stored leaves 350.
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + cashAdded);
		}

	}

	public void VideoNotShow()
	{
		// Stays open until VideoNotShowClose hides it.
		gos_VideoNotAvaiable.SetActive (true);
	}

	public void VideoNotShowClose()
	{
		ButtonClick ();
		gos_VideoNotAvaiable.SetActive (false);
	}

	public void Congratulaion()
	{
		// Shows the congratulation panel until CloseDialogue hides it.
		gos_Cong.SetActive (true);
	}

	public void CloseDialogue()
	{
		ButtonClick ();
		gos_Cong.SetActive (false);
	}


	public void ButtonClick()
	{
		// Plays only when the sound pref is exactly 1; a missing key reads as 0, so clicks are
		// silent until it is set.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			btnSound.Play ();
		}
	}

}
