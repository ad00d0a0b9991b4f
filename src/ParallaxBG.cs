/*
 * Remembers its starting local position and restores it when Init broadcasts ResetParallax.
 */
using UnityEngine;

public class ParallaxBG : MonoBehaviour {
	private Vector3 startPos;
    void Start () {
		startPos = transform.localPosition;
	}

	private void ResetParallax()
	{
		transform.localPosition = startPos;
	}
}
