/*
 * Treats the second click since the object was enabled as a double click and asks ancestors to
 * open the menu.
 */
using UnityEngine;

public class CurtainDoubleClick : MonoBehaviour {
	private bool firstClick;

	void OnEnable() {
		firstClick = false;
	}

	public void OnCurtainClick() {
		if (firstClick) {	// second click
			Synelio.Log("curtain double clicked");
			SendMessageUpwards("InvokeOpenMenuButton");
		} else {			// first click
			firstClick = true;
		}

	}
}
