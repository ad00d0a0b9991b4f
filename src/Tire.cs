/*
 * Drives one wheel through its WheelJoint2D motor. TireUpdate turns the motor off on each call and
 * keeps it off while the wheel falls faster than 0.8 downward while moving right. Otherwise it
 * enables the motor only for a positive pedal, at a negated speed scaled to 4000. Example: pedal
 * 0.25 gives motor speed -1000.
 */
using UnityEngine;

public class Tire : MonoBehaviour {
	private new Rigidbody2D rigidbody2D;
	
	void Awake() {
		rigidbody2D = GetComponent<Rigidbody2D> ();
	}
	
	public WheelJoint2D wheelJoint;
	private JointMotor2D tempMotor;
	private float thresholdToDive = -0.8f;

	private float maxTorque = 14f;
	private float maxMotorSpeed = 4000f;

	void Start() {
		tempMotor = new JointMotor2D ();
		tempMotor.maxMotorTorque = maxTorque;
	}

	public void TireUpdate() {
		wheelJoint.useMotor = false;
		if (rigidbody2D.velocity.y < thresholdToDive && rigidbody2D.velocity.x > 0) { //falls while going right
			wheelJoint.useMotor = false;
			tempMotor.motorSpeed = 0;
		} else {
			if (Pedal.value>0) {
				tempMotor.motorSpeed = DoNewMotorspeed(Pedal.value)*(-1);
				tempMotor.maxMotorTorque = maxTorque;
				wheelJoint.motor = tempMotor;
				wheelJoint.useMotor = true;
			}
		}
	}
	private float DoNewMotorspeed(float acceleration) {
		return Mathf.Lerp(0, maxMotorSpeed, acceleration);
	}
}
