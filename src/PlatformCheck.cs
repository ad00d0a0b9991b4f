/*
 * Removes its GameObject as soon as it wakes, so that object and its children never appear.
 */
using UnityEngine;

public class PlatformCheck : MonoBehaviour {
	void Awake () {
		Destroy (gameObject);
	}
}
