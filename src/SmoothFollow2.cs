/*
 * Hides the cursor, then each frame moves part of the way toward the target and pins z at -15.97.
 */
using UnityEngine;

[System.Serializable]
public class SmoothFollow2 : MonoBehaviour
{
	// The target we are following
	public Transform target;
	public float smoothTime = 0.3f;
	private Transform thisTransform;
	private Vector3 velocity;

    public virtual void Start ()
    {
		Screen.showCursor = false;
		thisTransform = transform;	
	}

    public virtual void LateUpdate ()
    {	
		// The blend factor is smoothTime times frame time, so 0.3 at 60 fps closes 0.5% of the gap
		// per frame.
		transform.position = Vector3.Lerp(transform.position, target.transform.position, smoothTime * Time.deltaTime);
		
		Vector3 pos = thisTransform.position;
		pos.z = -15.97f;
		thisTransform.position = pos;
	}

}
