/*
 * Eases this object's x and y toward the target each frame with SmoothDamp and leaves z unchanged;
 * smoothTime is roughly how long catching up takes.
 */
using UnityEngine;
[System.Serializable]
public class SmoothFollow2D : MonoBehaviour {
public Transform target;
public float smoothTime=0.3f;

private Transform thisTransform;
/// <summary>
/// Carries each axis's current speed from one frame to the next through SmoothDamp's ref argument.
/// </summary>
private Vector2 velocity;


void Start () {
	thisTransform = transform;
}
void Update () {
	float xPos = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
    Vector3 position = thisTransform.position;
    position.x = xPos;
    thisTransform.position = position;

    float yPos = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
    position = thisTransform.position;
    position.y = yPos;
    thisTransform.position = position;
}
}
