/*
 * Leaves its GameObject in place; Awake does nothing.
 */
using UnityEngine;

public class PlatformCheckWeb : MonoBehaviour {
	void Awake () {
	}
}
