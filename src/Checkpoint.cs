/*
 * On any trigger entry, sends Checkpoint upward with this object's position.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	void OnTriggerEnter2D() {

		SendMessageUpwards("Checkpoint",transform.position);	
	}

}
