using UnityEngine;

/// <summary>
/// Keeps the main camera on the car while enabled; GameController turns it off for the score
/// screen and StartPosition puts the camera back where it stood at the start.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform target;
	private Vector3 startPosition;

	void Awake () {
		startPosition = transform.position;
	}

	void LateUpdate () {
		transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
	}

	public void StartPosition() {
		transform.position = startPosition;
	}
}
