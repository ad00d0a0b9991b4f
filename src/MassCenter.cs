using UnityEngine;

public class MassCenter : MonoBehaviour {
    void Start () {
		// The child's local x and y become the parent's 2D center of mass.
		transform.parent.rigidbody2D.centerOfMass = new Vector2 (transform.localPosition.x, transform.localPosition.y);
	}
}
