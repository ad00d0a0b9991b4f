/*
 * Shows the on or off audio sprite, and on enable asks ancestors for the current state so the icon
 * matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour {
	public Sprite onSprite;
	public Sprite offSprite;

	public void SetAudioIcon(bool audioStatus) {
		if (audioStatus) {
			GetComponent<Image>().sprite = onSprite;
		} else {
			GetComponent<Image>().sprite = offSprite;
		}
	}

	void OnEnable() {
		SendMessageUpwards("GetAudioStatus");
	}
}
