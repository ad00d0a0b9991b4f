/*
 * Writes "Version " plus the tracked bundle version into this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionText : MonoBehaviour {
	
	void Start () {
		TrackedBundleVersionInfo vi = new TrackedBundleVersion().current;
		GetComponent<Text>().text = "Version " + vi.version;
	}
}
