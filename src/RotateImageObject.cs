using UnityEngine;

public class RotateImageObject : MonoBehaviour {
	Transform transform;
	private float speed = 200f;
	void Awake () {
		transform = GetComponent<Transform>();
	}

	// Update is called once per frame
	void Update () {
		// Spins 200 degrees per second around z.
		transform.Rotate(Vector3.forward * Time.deltaTime * speed);
	}
}
