/*
 * Orbits this object around the world origin while keeping it aimed there.
 */
using UnityEngine;

public class rotateCamera : MonoBehaviour {

	void FixedUpdate () {
		// Turns 8 degrees per second about the vertical axis.
		transform.RotateAround (Vector3.zero, Vector3.up, 8 * Time.fixedDeltaTime);
		transform.LookAt (Vector3.zero);
	}
}
