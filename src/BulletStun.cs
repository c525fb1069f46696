/*
 * A stun shot that sends "Stun" instead of damage. A sword reverses it and sets a flag, so a later
 * Enemy hit stuns that enemy. A wall destroys it.
 */
using UnityEngine;

[System.Serializable]
public class BulletStun : MonoBehaviour {

	public float damage = 10;
	public Transform sparks;
	public AudioClip LaserDeflectSFX;	
	
	private Vector3 oldVelocity;
	private Vector3 reflectedVelocity;
	private bool deflected;

	public virtual void  Start (){
		deflected = false;
		Instantiate (sparks, transform.position, transform.rotation);
	}

	public virtual void  LateUpdate (){
		// Keeps the velocity from the end of each frame.
		oldVelocity = rigidbody.velocity;
	}

	public virtual void OnTriggerEnter ( Collider hit ) {
		
		// No flag check here, so a Player is stunned whether or not the shot was reflected.
		if (hit.tag == "Player") {
				Instantiate (sparks, transform.position, transform.rotation);
				hit.collider.SendMessageUpwards ("Stun", 1, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
		
		if (hit.tag == "Sword") {
				deflected = true;
					// All three velocity components are reversed, and only z gets the integer
					// jitter of -2 to 1.
					rigidbody.velocity= new Vector3 (
					-rigidbody.velocity.x, 
					-rigidbody.velocity.y, 
					-rigidbody.velocity.z+ Random.Range (-2,2)
				);
				audio.PlayOneShot(LaserDeflectSFX);
				Instantiate (sparks, transform.position, transform.rotation);
			}
		
		// Enemies are stunned only by a reflected shot, which then removes itself.
		if (deflected == true) {
			if (hit.tag == "Enemy") {
				Instantiate (sparks, transform.position, transform.rotation);
				hit.collider.SendMessageUpwards ("Stun", 1, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
				deflected = false;
			}
		}
		
			if (hit.tag == "Wall") {
				audio.PlayOneShot(LaserDeflectSFX);
				Instantiate (sparks, transform.position, transform.rotation);
				DestroyObject (gameObject);
			}
		
	}

}
