/*
 * After Activate, waits timeOut seconds, then deactivates the object and parks it at z -500
 * instead of destroying it.
 */
using UnityEngine;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour {
public float timeOut = 1.0f;
public void Activate () {
	Invoke ("CountDown", timeOut);
}
void CountDown() {
	gameObject.SetActive(false);
	gameObject.transform.position = new Vector3(0, 0, -500);
}
}
