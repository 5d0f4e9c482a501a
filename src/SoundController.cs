/*
 * Keeps music and sound settings in PlayerPrefs and mirrors them on UI toggles. Awake seeds both
 * settings to on at first launch, syncs the toggles in scene 0, and then starts or stops the music
 * source. ToggleMusic and ToggleSound are toggle handlers that write each toggle's state back to
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class SoundController : MonoBehaviour {

	public Toggle music;
	public AudioSource Musix;
	public Toggle sound;
	public AudioSource btnSound;

	// Use this for initialization
	void Start () {
		 
	}

	void Awake() {
		// GetInt returns 0 for a missing key, so this runs only until the marker is saved,
		// defaulting music to on.
		if (PlayerPrefs.GetInt ("music_first") == 0) {
			PlayerPrefs.SetInt ("music", 1);
			PlayerPrefs.SetInt ("music_first", 1);
		}
		if (PlayerPrefs.GetInt ("sound_first") == 0) {
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("sound_first", 1);
		}

		// Only the toggle is synced here, because no audio is started for the "sound" setting.
		CheckSoundToggle ();

		if(PlayerPrefs.GetInt("music") == 1)
		{
			// The toggles are only updated in scene 0, the first screen.
			if (Application.loadedLevel == 0) {
				music.isOn = true;
			}

			Musix.Play();
		}
		else
		{
			if (Application.loadedLevel == 0) {
				music.isOn = false;
			}

			Musix.Stop ();
		}
	}

	private void CheckSoundToggle()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			if (Application.loadedLevel == 0) {
				sound.isOn = true;
			}
		}
		else
		{
			if (Application.loadedLevel == 0) {
				sound.isOn = false;
			}
		}
	}

	public void ToggleMusic()
	{
		if(music.isOn)
		{
			PlayerPrefs.SetInt("music", 1);
			Musix.Play();
		}
		else
		{
			PlayerPrefs.SetInt("music", 0);
			// Pause rather than Stop means switching music back on resumes from the same point,
			// while Awake stops the track when music is off at load.
			Musix.Pause();
		}
	}

	public void ToggleSound()
	{
		if(sound.isOn)
		{
			PlayerPrefs.SetInt("sound", 1);
		}
		else
		{
			PlayerPrefs.SetInt("sound", 0);
		}
	}
}
