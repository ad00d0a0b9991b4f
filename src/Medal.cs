/*
 * A medal display takes one or more of three roles, score, best and next, by its flags. Each
 * setter acts only when its role's flag is set, so callers can send the same message to every
 * medal and only the matching ones change. The text setters skip medals with no Text assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Medal : MonoBehaviour {
	public bool isScoreMedal;
	public bool isBestMedal;
	public bool isNextMedal;

	public Text medalMultiplierText;
	public Image medalImage;

	/// <summary>
	/// The object shown or hidden by the active setters, which may differ from this one.
	/// </summary>
	public GameObject goToSetActive; // for score disable/enable

	
	public void SetScoreMedalActive(bool activate) {
		if (isScoreMedal) goToSetActive.SetActive(activate);
	}
	public void SetBestMedalActive(bool activate) {
		if (isBestMedal) goToSetActive.SetActive(activate);
	}
	public void SetNextMedalActive(bool activate) {
		if (isNextMedal) goToSetActive.SetActive(activate);
	}

	public void SetScoreMedalSprite(Sprite medalSprite) {
		if (isScoreMedal) medalImage.GetComponent<Image>().sprite = medalSprite;
	}
	public void SetBestMedalSprite(Sprite medalSprite) {
		if (isBestMedal) medalImage.GetComponent<Image>().sprite = medalSprite;
	}
	public void SetNextMedalSprite(Sprite medalSprite) {
		if (isNextMedal) medalImage.GetComponent<Image>().sprite = medalSprite;
	}

	public void SetScoreMedalText(string medalText) {
		if (isScoreMedal && medalMultiplierText)  medalMultiplierText.text = medalText;
	}
	public void SetBestMedalText(string medalText) {
		if (isBestMedal && medalMultiplierText)  medalMultiplierText.text = medalText;
	}
	public void SetNextMedalText(string medalText) {
		if (isNextMedal && medalMultiplierText) medalMultiplierText.text = medalText;
	}
}
