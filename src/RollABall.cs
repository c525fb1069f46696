/*
 * Pushes the ball with device tilt, then spins it by how far it moved, so it looks like it rolls
 * without slipping.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class RollABall : MonoBehaviour {
public Vector3 tilt=Vector3.zero;
public float speed;
float circ;

Vector3 previousPosition;
void Start () {
	circ = 2*Mathf.PI*collider.bounds.extents.x;
	previousPosition = transform.position;
}
void Update () {
	tilt.x = -Input.acceleration.y;
	tilt.z = Input.acceleration.x;
	rigidbody.AddForce (tilt * speed * Time.deltaTime);
}
void LateUpdate() {
	Vector3 delta = transform.position - previousPosition;
	delta = new Vector3 (delta.z,0,-delta.x);
	// The angle is distance over circumference times 360: with radius 0.5, moving 1 unit along x
	// gives about -115 degrees about z.
	transform.Rotate(delta/circ*360,Space.World);
	previousPosition = transform.position;

}
}
