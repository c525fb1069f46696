/*
 * Sets the rigidbody's velocity every frame to 50 units per second along negative z.
 */
using UnityEngine;
[System.Serializable]
public class buildngmove : MonoBehaviour {
 public void Update () {
 	rigidbody.velocity = new Vector3(0,0,-50*1);
 	}
}
