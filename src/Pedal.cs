/*
 * Holds the shared throttle, read from the horizontal axis each frame. While the HUD press counter
 * is above 0, the value is held at 0. Releasing all horizontal input clears the counter, so an
 * unmatched press cannot block the pedal indefinitely.
 */
using UnityEngine;

public class Pedal : MonoBehaviour {
	public static float value = 0; // pedal value
	public static int referenceCounter = 0; // disable reference counter
	
	void Update () {
		if (referenceCounter!= 0 && !Input.GetButton("Horizontal")) {
			Synelio.Log("Pedal: no input horizontal, set referenceCounter to 0");
			referenceCounter = 0;
		}
		if (referenceCounter <= 0) {
			value = Input.GetAxis("Horizontal");
			referenceCounter = 0;
		} else {
			if (value!=0) value =0;
		}
	}
	
	private void DisablePedal()
	{
		referenceCounter++;
		Synelio.Log("Pedal: referenceCounter++ "+referenceCounter);
	}
	private void EnablePedal()
	{
		referenceCounter--;
		Input.ResetInputAxes();
		Synelio.Log("Pedal: referenceCounter-- "+referenceCounter);
	}
	
}
