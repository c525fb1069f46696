using UnityEngine;

[System.Serializable]
public class TrailFakeMove : MonoBehaviour {
public float force=0;
// Use this for initialization
void Start () {
}

// Update is called once per frame
void Update () {
	// Moves back force units every frame, so speed depends on frame rate.
	Vector3 position = transform.position;
	position.z = transform.position.z - force;
	transform.position = position;
}
}
