/*
 * Before each cull, replaces the camera's near clip plane with a plane through the plane
 * transform's position that faces world down, so geometry on one side of it is clipped.
 */
using UnityEngine;

[System.Serializable]
public class ObliqueNear : MonoBehaviour {
public Transform plane;
public Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane)
{
	// q is the frustum corner opposite the clip plane in camera space; scaling the plane by 2 over
	// dot(plane, q) keeps that corner on the far plane.
	Vector4 q = projection.inverse * new Vector4 (Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
	Vector4 c = clipPlane * (2.0F / (Vector4.Dot(clipPlane, q)));
	// third row = clip plane - fourth row
	projection[2] = c.x - projection[3];
	projection[6] = c.y - projection[7];
	projection[10] = c.z - projection[11];
	projection[14] = c.w - projection[15];
	return projection;
}
public void OnPreCull () {
	Matrix4x4 mat = GetComponent<Camera>().projectionMatrix;
	Matrix4x4 worldM = GetComponent<Camera>().worldToCameraMatrix;
	Vector3 camPosition = worldM.MultiplyPoint (plane.position);
	Vector3 camNormal = worldM.MultiplyVector (-Vector3.up);
	camNormal.Normalize();
	Vector4 clipPlane =  camNormal;
	clipPlane.w = -Vector3.Dot (camNormal, camPosition);
	GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix (mat, clipPlane);
}
}
