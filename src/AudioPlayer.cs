/*
 * Plays the button sound effect through the assigned AudioSource whenever PlayButtonAudio is
 * called.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {

	public AudioSource buttonAudioSource;

	public void PlayButtonAudio() {
		// ボタンSE
		buttonAudioSource.Play();
	}
}
