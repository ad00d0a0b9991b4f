/*
 * Turns the object's z rotation from 0 to 45 degrees with the pedal value; Lerp clamps, so reverse
 * input shows 0 and 0.5 shows 22.5.
 */
using UnityEngine;

public class Pointer : MonoBehaviour {

	Transform _transform;
	
	void Awake () {
		_transform = GetComponent<Transform>();
	}
	
	
	
	void Update () {
		Quaternion tempRotation = _transform.localRotation;
		Vector3 rotationVector = tempRotation.eulerAngles;
		rotationVector.z = Mathf.Lerp(0,45f,Pedal.value);
		tempRotation.eulerAngles = rotationVector;
		_transform.localRotation = tempRotation;
	}
}
