using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;
	AudioSource source;

	void Awake () {
		// Set in Awake so other scripts can play sounds from their Start.
		Instance = this;
		source = GetComponent<AudioSource>();
	}

	public void Play (AudioClip clip) {
		source.PlayOneShot (clip);
	}
}
