/*
 * A projectile that reacts to triggers by tag, keeping one flag that records whether a sword has
 * reflected it. Sword reflection reverses its horizontal velocity and adds a point to the score. A
 * wall hit destroys it. Once reflected, it damages and knocks back an Enemy. If it has not been
 * reflected, it does the same to a Player. Score and damage go out as SendMessageUpwards calls
 * with DontRequireReceiver, so objects without a matching method ignore them.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour {

	public float damage = 10;
	public Transform sparks;
	public AudioClip LaserDeflectSFX;	
	
	private bool deflected;
	
	public virtual void  Start (){
		deflected = false;
		Instantiate (sparks, transform.position, transform.rotation);
	}

	public virtual void OnTriggerEnter ( Collider hit ) {

		if (hit.tag == "Sword"){
			audio.PlayOneShot(LaserDeflectSFX);
			deflected = true;
			// x and z are negated and nudged by the integer overload of Random.Range, which yields
			// -2, -1, 0 or 1. y is zeroed so the reflected shot stays level.
			rigidbody.velocity = new Vector3 (
				-rigidbody.velocity.x + Random.Range (-2,2), 0,
				-rigidbody.velocity.z + Random.Range (-2,2)
			);
			Instantiate (sparks, transform.position, transform.rotation);
			// Points are sent to whatever scene object is named "_Bike", starting from that
			// object.
			GameObject bike = GameObject.Find("_Bike");
			bike.SendMessageUpwards("Score", 1, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.tag == "Wall") {
			audio.PlayOneShot(LaserDeflectSFX);
			Instantiate (sparks, transform.position, transform.rotation);
			DestroyObject (gameObject);
		}
		// Only reflected bullets hurt enemies, and they deal 5 more than damage; with the default
		// 10 that is 15.
		if (deflected == true) {
			if (hit.tag == "Enemy") {
				Instantiate (sparks, transform.position, transform.rotation);
				var bhit = hit.transform.position.x - transform.position.x;
				var bhitz = hit.transform.position.z - transform.position.z;
				// The push is the x and z offset between the two centres, with x negated, scaled
				// by 2000 and applied at the target's centre.
				hit.rigidbody.AddForceAtPosition (new Vector3 (-bhit, 0, bhitz)*2000, hit.transform.position);
				hit.collider.SendMessageUpwards ("ApplyDamage", damage+5, SendMessageOptions.DontRequireReceiver);
				GameObject bike = GameObject.Find("_Bike");
				bike.SendMessageUpwards("Score", 1, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
				deflected = false;
			}
		}
		// Unreflected bullets hurt the player for plain damage.
		if (deflected == false) {
			if (hit.tag == "Player") {
				Instantiate (sparks, transform.position, transform.rotation);
				var bhit = hit.transform.position.x - transform.position.x;
				var bhitz = transform.position.z - hit.transform.position.z;
				hit.rigidbody.AddForceAtPosition (new Vector3 (-bhit, 0, bhitz)*2000, hit.transform.position);
				hit.collider.SendMessageUpwards ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
		}
		
	}
}
