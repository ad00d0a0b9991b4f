/*
 * Mutes or restores the global listener volume, saves the choice under the "Audio" preference and
 * broadcasts it to descendant icons; a saved 0 mutes again on Start.
 */
using UnityEngine;

public class AudioSwitcher : MonoBehaviour {
	private float initVolume;
	private bool audioOn = true;
	
	void Start () {
		Synelio.Log("AudioSwitcher start. HasKey: "+PlayerPrefs.HasKey("Audio"));
		initVolume = AudioListener.volume;
		if (PlayerPrefs.HasKey("Audio") && PlayerPrefs.GetInt("Audio")==0) SetAudio(false);			
	}

	public void SetAudio(bool audioStatus) {
		Synelio.Log("Set audio: "+audioStatus);
		// Unmuting restores the volume captured in Start rather than 1, so a level set before
		// Start is kept.
		if (audioStatus) {
			AudioListener.volume = initVolume;
			PlayerPrefs.SetInt("Audio",1);
			audioOn = true;
			BroadcastMessage("SetAudioIcon",true);
		} else {
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("Audio",0);
			audioOn = false;
			BroadcastMessage("SetAudioIcon",false);
		}
	}

	public void SwitchAudio() {
		SetAudio(!audioOn);
	}

	// gets message from AudioButton OnEnable and sets start audio button icon
	void GetAudioStatus() {
		BroadcastMessage("SetAudioIcon",audioOn);
	}
}
