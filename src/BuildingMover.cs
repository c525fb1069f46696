using UnityEngine;

[System.Serializable]
public class BuildingMover : MonoBehaviour {

	public float NearPoint = -1f;
	public float FarPoint = 893f;
	
	/// <summary>
	/// Anything at or behind NearPoint jumps to FarPoint, so a fixed set of buildings repeats
	/// endlessly.
	/// </summary>
	public virtual void  LateUpdate (){
		if (transform.position.z <= NearPoint) {
			Vector3 pos = transform.position;
			pos.z = FarPoint;
			transform.position = pos;
		}
	}
		
}
