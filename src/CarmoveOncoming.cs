/*
 * Moves an oncoming car along z at a random constant speed set once in Start. With the defaults
 * that is 40 to 60 units per second toward negative z.
 */
using UnityEngine;

[System.Serializable]
public class CarmoveOncoming : MonoBehaviour {
	public float speedMin = -40;
	public float speedMax = -60;
	public float Range;

	public virtual void  Start (){
		Quaternion rot = transform.rotation;
		rot.y = 180;
		transform.rotation = rot;
		Range = Random.Range (speedMin, speedMax);
	}

	public virtual void  LateUpdate (){
			Vector3 pos = transform.position;
			// Changes the position directly, with no physics involved.
			pos.z = transform.position.z + Time.deltaTime * Range;
			transform.position = pos;
	}
}
