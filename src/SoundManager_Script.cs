/*
 * Sends each kind of sound to its own AudioSource: music, short effects, the level-end clip and
 * the magic clip. Stopping or pausing one kind leaves the others playing. The static _instance
 * points at the copy that is kept.
 */
using UnityEngine;

/// <summary>
/// Music and effects for every scene. The first copy is kept across loads; a later one removes
/// itself.
/// </summary>
public class SoundManager_Script : MonoBehaviour {
	public static SoundManager_Script _instance;

	public AudioClip mmSound;
	public AudioClip gpSound;
	public AudioClip levelFail;
	public AudioClip levelComplete;
	public AudioClip buttonClick;
	public AudioClip doorSound;
	public AudioClip magicSound;
	public AudioClip pickUpSound;

	public AudioSource musicSource;
	public AudioSource effectSource;
	public AudioSource levelEndSource;
	public AudioSource magicSource;

	void Awake () {
		if (_instance != null) {
			Destroy (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Setting a new clip replaces the music that was playing, and Play starts it from the
	/// beginning.
	/// </summary>
	public void playMusic_Sound (AudioClip clip) {
		musicSource.clip = clip;
		musicSource.Play ();
	}

	/// <summary>
	/// Pause keeps the playback position, so gp_Sound_Resume goes on from there instead of
	/// restarting the track.
	/// </summary>
	public void gp_Sound_Stop () {
		musicSource.Pause ();
	}

	public void gp_Sound_Resume () {
		musicSource.UnPause ();
	}

	/// <summary>
	/// PlayOneShot lets clicks, door sounds and pick-ups overlap on effectSource without cutting
	/// each other off.
	/// </summary>
	public void buttonClickSound () {
		effectSource.PlayOneShot (buttonClick);
	}

	public void DoorSoundPlay () {
		effectSource.PlayOneShot (doorSound);
	}

	public void PickUpSound () {
		effectSource.PlayOneShot (pickUpSound);
	}

	public void levelFail_Or_CompleteSound (AudioClip clip) {
		levelEndSource.clip = clip;
		levelEndSource.Play ();
	}

	/// <summary>
	/// Stop rewinds the clip, so a later Play starts it again from the beginning.
	/// </summary>
	public void Stop_levelFail_Or_CompleteSound () {
		levelEndSource.Stop ();
	}

	public void PlayMagicSound () {
		magicSource.clip = magicSound;
		magicSource.Play ();
	}

	public void StopMagicSound () {
		magicSource.Stop ();
	}
}
