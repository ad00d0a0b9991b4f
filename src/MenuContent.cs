using UnityEngine;

public class MenuContent : MonoBehaviour {
	public Transform[] slots;
	public Transform[] buttons;

	void Start () {
		int sloti = 0;
		for (int i = 0; i < buttons.Length; i++) {
			Transform button = buttons[i];
			// Buttons tagged Android are removed and take no slot, so the rest fill slots without
			// gaps.
			if (button.tag.Equals("Android")) {
				Destroy(button.gameObject);
				continue;
			}
			// Needs at least as many slots as buttons that are kept.
			button.SetParent(slots[sloti], true);
			button.localPosition = Vector3.zero;
			sloti++;
		}
	}
}
