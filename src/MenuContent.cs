/*
 * Moves each button, in order, to local origin in the next free slot, and destroys buttons tagged
 * "Android" without using a slot; slots needs one entry per kept button.
 */
using UnityEngine;

public class MenuContent : MonoBehaviour {
	public Transform[] slots;
	public Transform[] buttons;

	void Start () {
		int slotIndex = 0;
		for (int i = 0; i < buttons.Length; i++) {
			Transform button = buttons[i];
			if (button.tag.Equals("Android")) {
				Destroy(button.gameObject);
				continue;
			}
			button.SetParent(slots[slotIndex], true);
			button.localPosition = Vector3.zero;
			slotIndex++;
		}
	}
}
