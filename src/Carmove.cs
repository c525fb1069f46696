/*
 * Drives a car along z with its rigidbody. Each frame it casts two 15-unit rays, one forward and
 * one back. What they hit decides whether the car sets or eases its velocity.
 */
using UnityEngine;

[System.Serializable]
public class Carmove : MonoBehaviour {
		public float speedMax = -25;
		public float speedMin = -20;
		public object Range;
		public Transform sparks;

		public virtual void  Start (){
			// Holds a boxed float between -20 and -25 with the defaults. It is unboxed as the
			// cruising z speed.
			Range = Random.Range (speedMin, speedMax);
		}

		public virtual void  LateUpdate (){
			var hitAhead = new RaycastHit();
			var hitBehind = new RaycastHit();
			if (Physics.Raycast (transform.position, Vector3.forward, out hitAhead, 15))
			{
				if (hitAhead.collider.CompareTag ("Car"))
					rigidbody.velocity = new Vector3(0, 0, speedMax);
				if (hitAhead.collider.CompareTag ("Health"))
					rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, rigidbody.velocity*1 , 0.1f * Time.deltaTime);
				
		}
			// The else branch belongs to this rear check. With nothing within 15 units behind, the
			// car eases toward its cruising speed.
			if (Physics.Raycast (transform.position, Vector3.back, out hitBehind, 15))
			{
				if (hitBehind.collider.CompareTag ("Health"))
					rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, rigidbody.velocity*-1 , 0.1f * Time.deltaTime);	
			}
			else{
				rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, new Vector3(0, 0, (float)Range), Time.deltaTime);
			}
	}
}
