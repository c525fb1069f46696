/*
 * Loops a road piece: once its z reaches NearPoint, it jumps back to the z of Spoint, keeping x
 * and y.
 */
using UnityEngine;

[System.Serializable]
public class RoadMover : MonoBehaviour
{
	public float NearPoint = -1;
	public Transform Spoint;
	
    public virtual void Update ()
    {
	if (transform.position.z <= NearPoint){
		Vector3 pos = transform.position;
		pos.z = Spoint.position.z;
		transform.position = pos;
	}	
	}

}
