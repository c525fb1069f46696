/*
 * Once the sign's z reaches NearPoint, it is deactivated and moved back to z Spoint, keeping x and
 * y.
 */
using UnityEngine;

[System.Serializable]
public class SignPostMover : MonoBehaviour
{
	public float NearPoint = -1;
	public float Spoint;
	
   public virtual void LateUpdate ()
    {
	if (transform.position.z <= NearPoint){
		transform.gameObject.SetActive(false);
			Vector3 pos = transform.position;
			pos.z = Spoint;
			transform.position = pos;
	}	
	}
}
