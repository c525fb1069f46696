using UnityEngine;

/// <summary>
/// Hides a sign post and moves it to z Spoint once it passes NearPoint; it stays inactive until
/// something reactivates it.
/// </summary>
[System.Serializable]
public class SignPostMover : MonoBehaviour
{
	public float NearPoint = -1;
	public float Spoint;
	
   public virtual void LateUpdate ()
    {
	if (transform.position.z <= NearPoint){
		transform.gameObject.SetActive(false);
			float distance = Spoint;
			Vector3 pos = transform.position;
			float tempVar = distance;
			pos.z = tempVar;
			Vector3 tempVar1 = pos;
			transform.position = tempVar1;
	}	
	}
}
