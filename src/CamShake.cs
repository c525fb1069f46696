/*
 * Each LateUpdate moves the object by a random x and y offset of up to 0.1. The offsets build on
 * the previous position.
 */
using UnityEngine;

[System.Serializable]
public class CamShake : MonoBehaviour {


	public virtual void  LateUpdate (){
		var x = Random.Range (0.1f, -0.1f);
		var y = Random.Range (0.1f, -0.1f);

		transform.position = new Vector3 (transform.position.x + x,
		                                  transform.position.y + y,
		                                  transform.position.z);
	}
}
