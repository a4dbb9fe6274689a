using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource on this object. It sits in the game scene and is
/// kept across scene loads; the copy a reloaded scene brings destroys itself. Mute is saved.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	const string muteKey = "SoundMuted";

	public AudioClip soundTick;
	public AudioClip soundPowerUpTaken;
	public AudioClip soundPlayerOnDirectionChange;
	public AudioClip soundButton;
	public AudioClip soundTapperCurrency;
	public AudioClip soundPlayerDeath;
	public AudioClip soundLevelUnlocked;
	public AudioClip soundGameOverStrip;
	public AudioClip soundGameOver;
	public AudioClip soundCurrency;

	AudioSource audioSource;

	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
		audioSource = GetComponent<AudioSource> ();
		if (audioSource == null) {
			audioSource = gameObject.AddComponent<AudioSource> ();
		}
		audioSource.mute = IsMuted ();
	}

	/// <summary>
	/// oneShot plays the clip over whatever is sounding; otherwise it replaces the source's clip.
	/// Nothing plays while muted or without a clip.
	/// </summary>
	public void PlaySound (AudioClip clip, bool oneShot, float volume = 1f) {
		if (clip == null || IsMuted ()) {
			return;
		}
		if (oneShot) {
			audioSource.PlayOneShot (clip, volume);
		} else {
			audioSource.clip = clip;
			audioSource.volume = volume;
			audioSource.Play ();
		}
	}

	public void ToggleMute () {
		PlayerPrefs.SetInt (muteKey, IsMuted () ? 0 : 1);
		audioSource.mute = IsMuted ();
	}

	public bool IsMuted () {
		return PlayerPrefs.GetInt (muteKey) == 1;
	}
}
