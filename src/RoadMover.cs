using UnityEngine;

/// <summary>
/// Wraps a road piece back to the spawn point's z once it scrolls past NearPoint.
/// </summary>
[System.Serializable]
public class RoadMover : MonoBehaviour
{
	public float NearPoint = -1;
	public Transform Spoint;
	
    public virtual void Update ()
    {
	if (transform.position.z <= NearPoint){
		float distance = Spoint.position.z;
		Vector3 pos = transform.position;
		float tempVar = distance;
		pos.z = tempVar;
		Vector3 tempVar1 = pos;
		transform.position = tempVar1;
	}	
	}

}
