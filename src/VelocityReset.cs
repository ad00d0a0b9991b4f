/*
 * Stops the attached 2D rigidbody by zeroing its linear and angular velocity.
 */
using UnityEngine;

public class VelocityReset : MonoBehaviour {
	
	void ResetVelocity() {
		rigidbody2D.velocity = Vector3.zero;
		rigidbody2D.angularVelocity = 0f;
	}
}
