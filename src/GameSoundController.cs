/*
 * Plays one of three clips on a single AudioSource, so a new clip replaces whatever was playing.
 * The last woken instance is kept in a static field.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour {

	public static GameSoundController instance;

	public AudioSource source;
	public AudioClip button;
	public AudioClip startWave;
	public AudioClip death;

	void Awake () {
		instance = this;
	}

	public void PlayButton () {
		Play(button);
	}

	public void PlayStartWave () {
		Play(startWave);
	}

	public void PlayDeath () {
		Play(death);
	}

	private void Play (AudioClip clip) {
		source.clip = clip;
		source.Play();
	}
}
