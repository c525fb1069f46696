/*
 * Once the object reaches NearPoint on z, hides it and moves it back to Spoint's z while keeping
 * its x and y.
 */
using UnityEngine;
[System.Serializable]
public class TunnelMover : MonoBehaviour {
public float NearPoint = -1;
public Transform Spoint;
// Update is called once per frame
void Update () {
	if (transform.position.z <= NearPoint) {
		gameObject.SetActive(false);
		Vector3 position = transform.position;
		position.z = Spoint.position.z;
		transform.position = position;
	}
}
}
