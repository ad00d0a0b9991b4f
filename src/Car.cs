/*
 * Drives a 2D car body. Per-frame input can trigger a reset. Each physics step sets the engine
 * pitch, damps or forces spin, and times how long the body stays tilted. After two seconds tilted,
 * CarFlipped is sent upward once, and CarReset and GameOver re-arm that check through InitFlip.
 */
using UnityEngine;

public class Car : MonoBehaviour {

/// <summary>
/// A Z rotation in degrees (0 to 360) strictly between the min and max counts as flipped.
/// </summary>
private const float flipMaxAngle = 250f;
private const float flipMinAngle = 80f;

private Transform transform;
private Rigidbody2D rigidbody2D;
private AudioSource audioSource;
public WheelJoint2D motorJoint;

private Tire tireComponent;
private Rigidbody2D [] allBodies;

	private float flipTimer = 0f;
	private bool flipped = false;
	private bool carResetEnabled = true;

	private float pitchLevel = 0.5f;

	public AnimationCurve angVeloCurve;

	private float flipHelpLimit = 2f;

void Awake() {
	transform = GetComponent<Transform>();
	rigidbody2D = GetComponent<Rigidbody2D>();
	allBodies = transform.gameObject.GetComponentsInChildren<Rigidbody2D>();
	audioSource = GetComponent<AudioSource>();
	tireComponent = GetComponent<Tire>();

}

public void PlayerUpdate() {

	if(Input.GetButtonDown("Jump")) {
		CarReset();
	}

	tireComponent.TireUpdate();
}


public void PlayerFixedUpdate() {
	float sqrSpeed = rigidbody2D.velocity.sqrMagnitude;


	float speedPitch = sqrSpeed/7f;
	float pedalPitch = 3f*Pedal.value;
	// For example, speed 7 gives 49/7=7 and full pedal adds 3, so pitch is 10*0.5=5; at rest the
	// pitch never drops below 0.5.
	audioSource.pitch = Mathf.Max(1f,speedPitch + pedalPitch) * pitchLevel;

	if(rigidbody2D.velocity.x < 0f) {
		rigidbody2D.angularVelocity = -30f;
	} else if(rigidbody2D.angularVelocity > 10f && sqrSpeed < 9f) {
		
		// Speed below 3 (sqrSpeed<9) maps to t=sqrSpeed/10, so speed 2 gives t=0.4.
		float t = Mathf.Min(sqrSpeed*0.1f,1f);

		float avel = angVeloCurve.Evaluate(t);

		rigidbody2D.angularVelocity *= avel;
	} else if (rigidbody2D.angularVelocity > 50f) {
		//デッドロック防止
		rigidbody2D.angularVelocity *= Mathf.Lerp(0f,0.7f,Pedal.value);
	}

	if(!flipped) {

		if(transform.rotation.eulerAngles.z > flipMinAngle && transform.rotation.eulerAngles.z < flipMaxAngle) {

			//角度が駄目ぽ
			flipTimer += Time.fixedDeltaTime;
				
			if(flipTimer >= flipHelpLimit)
			{
				Synelio.Log("FLIP");
				flipTimer = 0f;
				flipped = true;
				
				SendMessageUpwards("CarFlipped");
			}
			// Returning here stops the timer from being cleared below while the car is still
			// tilted.
			return;
		}
	}
	
	if(flipTimer != 0f) {
		
			flipTimer = 0f;

	}
	
}

// リセットの再有効化
void EnableReset(){
	carResetEnabled = true;
}

// リセット機能
// リスポーン後、0.2秒間はリセットできなくする
void CarReset(){

	//ポーズ中はリセット不可能にしておく
	if(Time.timeScale == 0f) {
		return;
	}
	
	if(carResetEnabled) {
		
		carResetEnabled = false;
		// Further resets are refused for 0.2 s, and the string must match the EnableReset method
		// name.
		Invoke("EnableReset",0.2f);
		
		SendMessageUpwards("PlayerReseted");
		
		Vector2 newPos = new Vector2(transform.position.x, transform.position.y + 0.3f);
		transform.position = newPos;
		transform.rotation = Quaternion.identity;

		foreach(Rigidbody2D body in allBodies) {
			body.velocity = Vector3.zero;
			body.angularVelocity = 0;
		}

		// All bodies, the root included, are zeroed first, and then the root alone gets a small
		// forward push.
		Vector2 newVelo = new Vector2(2f,0f);
		rigidbody2D.velocity = newVelo;
		rigidbody2D.angularVelocity = 0;
		
		BroadcastMessage("ResetVelocity");


		InitFlip();
	}
	

}

void InitFlip() {
		flipped = false;
		flipTimer = 0f;
}

public void GameOver() {
	// A fresh motor has zero speed and zero max torque, so the wheel joint stops driving.
	JointMotor2D m = new JointMotor2D();
	 
	m.motorSpeed = 0f;
	motorJoint.motor = m;

	InitFlip();
}

}
